// Stand-in for Unity's Input System (UnityEngine.InputSystem): actions that the host performs in the device's place,
// and processors registered and looked up by name.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class InputControl { }

    public class InputAction
    {
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        /// <summary>The device's part, as on an ordinary button action: a press performs it, a release cancels it.</summary>
        public void Perform(float value)
        {
            var context = new CallbackContext(value);
            (context.ReadValueAsButton() ? performed : canceled)?.Invoke(context);
        }

        public readonly struct CallbackContext
        {
            private const float PressPoint = 0.5f;
            private readonly float _value;

            internal CallbackContext(float value) => _value = value;

            public bool ReadValueAsButton() => _value >= PressPoint;
        }
    }

    public abstract class InputProcessor<TValue> where TValue : struct
    {
        public abstract TValue Process(TValue value, InputControl control);
    }

    public static class InputSystem
    {
        private static readonly Dictionary<string, Type> Processors = new(StringComparer.OrdinalIgnoreCase);

        public static void RegisterProcessor<T>(string name = null)
        {
            var type = typeof(T);
            name ??= type.Name.EndsWith("Processor") ? type.Name.Substring(0, type.Name.Length - "Processor".Length) : type.Name;
            Processors[name] = type;
        }

        public static Type TryGetProcessor(string name) => Processors.TryGetValue(name, out var type) ? type : null;
    }
}
