/*
 * Stat modifiers that each map a stat value to a new one: additive ones add Value, multiplicative
 * ones multiply by it, and fixed ones replace the stat with Value outright. Source and Order are
 * only stored here, for whatever groups or sequences the modifiers.
 */
namespace CyvaVan.Data
{
    public abstract class StatModifier
    {
        public object Source { get; }
        public float Value { get; }
        public StatOrderType Order { get; }

        protected StatModifier(object source, float value, StatOrderType order)
        {
            Source = source;
            Value = value;
            Order = order;
        }

        public abstract float Apply(float stat);
    }

    public class StatModifierAdditive : StatModifier
    {
        public StatModifierAdditive(object source, float value, StatOrderType order) : base(source, value, order)
        {
        }

        public override float Apply(float stat) => stat + Value;
    }

    public class StatModifierMultiplicative : StatModifier
    {
        public StatModifierMultiplicative(object source, float value, StatOrderType order) : base(source, value, order)
        {
        }

        /// <summary>
        /// Value 1 leaves the stat as it is and 0 zeroes it; e.g. 10 with Value 1.5 gives 15.
        /// </summary>
        public override float Apply(float stat) => stat * Value;
    }

    public class StatModifierFix : StatModifier
    {
        public StatModifierFix(object source, float value, StatOrderType order) : base(source, value, order)
        {
        }

        /// <summary>
        /// Ignores the incoming stat, so modifiers applied before it have no effect; e.g. 10, then
        /// +5, then fix 3 gives 3.
        /// </summary>
        public override float Apply(float stat) => Value;
    }
}
