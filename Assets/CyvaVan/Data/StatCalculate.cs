/*
 * Defines calculation kinds and StatCalculate, a value paired with a CalculateType that either
 * transforms a number directly through Apply or becomes the matching StatModifier through
 * GetModifier.
 */
using System;

namespace CyvaVan.Data
{
    public enum CalculateType
    {
        Add,
        Multiply,
        Fix
    }
}

public enum CalculateOrderType
{
    Add,
    Multiply,
    Fix
}

public enum StatModifierType
{
    Additive,
    Multiplicative,
}

public enum StatOrderType
{
    Weapon,
    Stat
}

namespace CyvaVan.Data
{
    public struct StatCalculate
    {
        public float Value;
        public CalculateType Type;

        /// <summary>
        /// Add offsets, Multiply scales and Fix replaces the input, so with Value 2, Apply(5) gives
        /// 7, 10 or 2 respectively.
        /// </summary>
        public float Apply(float value)
        {
            return Type switch
            {
                CalculateType.Add => value + Value,
                CalculateType.Multiply => value * Value,
                CalculateType.Fix => Value,
                _ => throw new InvalidOperationException()
            };
        }
        
        /// <summary>
        /// The source and order are passed on to the modifier, and order defaults to Weapon.
        /// </summary>
        public StatModifier GetModifier(object source, StatOrderType order = StatOrderType.Weapon)
        {
            return Type switch
            {
                CalculateType.Add => new StatModifierAdditive(source, Value, order),
                CalculateType.Multiply => new StatModifierMultiplicative(source, Value, order),
                CalculateType.Fix => new StatModifierFix(source, Value, order),
                _ => throw new InvalidOperationException()
            };
        }
        
        public override string ToString() => $"{Value} {Type}";
    }
}
