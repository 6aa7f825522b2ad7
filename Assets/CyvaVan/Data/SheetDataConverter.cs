/*
 * Turns one text cell into a typed value. GetValue picks a parser by the requested Type: numbers,
 * booleans, strings, enums, lazy asset references, Unity vectors and colors, StatCalculate pairs
 * and NCalc expressions. The private parsers share no state; each takes the raw string and either
 * returns a value or throws. Any failure is logged with the type and text, then rethrown to the
 * caller.
 */
using System;
using System.Linq;
using CyvaVan.Util;
using Newtonsoft.Json;
using NCalc;
using UnityEngine;
using ZLinq;

namespace CyvaVan.Data
{
    public class SheetDataConverter
    {
        public static object GetValue(Type type, string value)
        {
            try
            {
                // An empty cell for any value type, including enums, vectors, colors and
                // StatCalculate, yields that type's default before any parser runs, so an empty
                // int cell becomes 0 rather than a parse error.
                if (string.IsNullOrEmpty(value) && type.IsValueType)
                {
                    return Activator.CreateInstance(type);
                }

                // A null result, such as a null string cell, is turned into the unsupported-type
                // exception by the trailing ??.
                return type switch
                {
                    not null when type == typeof(int) => int.Parse(value),
                    not null when type == typeof(float) => GetFloat(value),
                    not null when type == typeof(double) => double.Parse(value),
                    not null when type == typeof(bool) => bool.Parse(value),
                    not null when type == typeof(string) => value,
                    not null when type.IsEnum => GetEnum(type, value),
                    not null when type.IsGenericType &&
                                  type.GetGenericTypeDefinition() == typeof(LazyAddressable<>) =>
                        GetAddressable(type.GetGenericArguments()[0], value),
                    not null when type.IsGenericType &&
                                  type.GetGenericTypeDefinition() == typeof(LazyResource<>) =>
                        GetResource(type.GetGenericArguments()[0], value),
                    not null when type == typeof(Vector2) => GetVector2(value),
                    not null when type == typeof(Vector2[]) => value.Split(';').Select(GetVector2).ToArray(),
                    not null when type == typeof(Vector3) => GetVector3(value),
                    not null when type == typeof(Vector2Int) => GetVector2Int(value),
                    not null when type == typeof(Color) => GetColor(value),
                    not null when type == typeof(StatCalculate) => GetStatCalculate(value),
                    not null when type == typeof(Expression) => GetExpression(value),
                    _ => throw new Exception($"Not supported type {type}"),
                } ?? throw new Exception($"Not supported type {type}");
            }
            catch (Exception e)
            {
                // Logs which type and text failed, then rethrows with the original stack so
                // callers still see the exception.
                Debug.LogError($"<color=red>[Serializer]</color> {type}: {value} - {e.Message}");
                throw;
            }
        }

        private static float GetFloat(string value)
        {
            // Only the exact text "Infinity" maps to positive infinity; everything else goes
            // through float.Parse.
            return value == "Infinity" ? float.PositiveInfinity : float.Parse(value);
        }
        
        private static StatCalculate GetStatCalculate(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return default;
            }
            
            // Expects "value/letter": "1.5/m" gives Value 1.5 with Multiply, since the letter is
            // upper-cased, and text without a '/' fails on splits[1].
            var splits = value.Split("/");
            return new StatCalculate()
            {
                Value = float.Parse(splits[0]),
                Type = splits[1].ToUpper() switch
                {
                    "A" => CalculateType.Add,
                    "M" => CalculateType.Multiply,
                    "F" => CalculateType.Fix,
                    _ => throw new NotSupportedException()
                }
            };
        }

        private static Color GetColor(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return new Color(0f, 0f, 0f, 0f);
            }

            // A leading '#' is optional and the remaining length picks the format, so "#FF8000"
            // has length 6 and yields red 255, green 128, blue 0, fully opaque.
            var start = value.StartsWith("#") ? 1 : 0;
            var length = value.Length - start;
                
            switch (length)
            {
                case 6:
                {
                    //6 char format RRGGBB
                    var r = byte.Parse(value.Substring(start, 2), System.Globalization.NumberStyles.HexNumber);
                    var g = byte.Parse(value.Substring(start + 2, 2), System.Globalization.NumberStyles.HexNumber);
                    var b = byte.Parse(value.Substring(start + 4, 2), System.Globalization.NumberStyles.HexNumber);
                    
                    // The Color32 is converted to a Color on return, scaling each byte into the 0
                    // to 1 range.
                    return new Color32(r, g, b, 255);
                }
                case 8:
                {
                    //8 char format RRGGBBAA
                    var r = byte.Parse(value.Substring(start, 2), System.Globalization.NumberStyles.HexNumber);
                    var g = byte.Parse(value.Substring(start + 2, 2), System.Globalization.NumberStyles.HexNumber);
                    var b = byte.Parse(value.Substring(start + 4, 2), System.Globalization.NumberStyles.HexNumber);
                    var a = byte.Parse(value.Substring(start + 6, 2), System.Globalization.NumberStyles.HexNumber);
                    
                    return new Color32(r, g, b, a);
                }
            }
            
            // Any length other than 6 or 8 hex digits is rejected.
            throw new Exception($"Not supported color format {value}");
        }

        private static object GetEnum(Type type, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            // Without the Flags attribute the whole text goes straight to Enum.Parse.
            if (!Attribute.IsDefined(type, typeof(FlagsAttribute)))
            {
                return Enum.Parse(type, value);
            }
            
            // Flags are listed with commas, and each trimmed name is parsed and OR-ed into a long,
            // so "Fire, Ice" gives the combined bits, which ToObject turns back into the enum.
            var result = value.Split(',').Aggregate(0L, (current, v) => current | Convert.ToInt64(Enum.Parse(type, v.Trim())));
            return Enum.ToObject(type, result);
        }

        private static object GetAddressable(Type type, string value)
        {
            // Builds the closed LazyAddressable type for the element type and passes the cell text
            // as its single constructor argument.
            return Activator.CreateInstance(typeof(LazyAddressable<>).MakeGenericType(type), value);
        }

        private static object GetResource(Type type, string value)
        {
            return Activator.CreateInstance(typeof(LazyResource<>).MakeGenericType(type), value);
        }

        private static Vector2 GetVector2(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return Vector2.zero;
            }

            var splits = value.Split(',');
            // Reads the first two comma-separated floats; extra components are ignored and fewer
            // throw.
            return new Vector2(float.Parse(splits[0]), float.Parse(splits[1]));
        }

        private static Vector2Int GetVector2Int(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return Vector2Int.zero;
            }

            var splits = value.Split(',');
            return new Vector2Int(int.Parse(splits[0]), int.Parse(splits[1]));
        }

        private static Vector3 GetVector3(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return Vector3.zero;
            }

            var splits = value.Split(',');
            return new Vector3(float.Parse(splits[0]), float.Parse(splits[1]), float.Parse(splits[2]));
        }

        private static Expression GetExpression(string value)
        {
            // Logs the raw text on every call before wrapping it in an NCalc Expression.
            Debug.Log($"GetExpression: {value}");
            return new Expression(value);
        }
    }
}
