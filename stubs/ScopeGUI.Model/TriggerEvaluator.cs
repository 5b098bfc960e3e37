// Stand-in for the ScopeGUI library (acquisition): decides from sampled raw values whether the conditions of a
// trigger are met — edge, window or bit pattern as each condition's type says, combined by their And/Or links.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ScopeGUI.Architecture.ScopeModel
{
    /// <summary>
    /// Evaluates the enabled conditions of a trigger on the raw values of their parameters, sample by sample.
    /// A condition counts once its event happened (an edge crossing its high level, or the value entering its window or
    /// matching its bits) and it has held for its filter time.
    /// </summary>
    public class TriggerEvaluator
    {
        private readonly List<ConditionState> conditions = new List<ConditionState>();
        private readonly Func<string, long> readRaw;

        /// <summary>
        /// The conditions (only the enabled ones with a type are used), the filter in ms for those without their own,
        /// and how to read a parameter's raw value by path.
        /// </summary>
        public TriggerEvaluator(IEnumerable<TriggerParameterInfo> parameters, double defaultFilter, Func<string, long> readRaw)
        {
            this.readRaw = readRaw;
            foreach (TriggerParameterInfo parameter in parameters)
            {
                if (parameter != null && parameter.Enabled && parameter.Type != null)
                {
                    conditions.Add(new ConditionState(parameter, parameter.Filter > 0 ? parameter.Filter : defaultFilter));
                }
            }
        }

        /// <summary>
        /// True when there is at least one condition to wait for.
        /// </summary>
        public bool HasConditions
        {
            get { return conditions.Count > 0; }
        }

        /// <summary>
        /// Samples every condition's parameter at time t (ms) and returns whether the trigger is met now.
        /// </summary>
        public bool Update(double t)
        {
            if (conditions.Count == 0)
            {
                return true;
            }
            bool result = false;
            for (int i = 0; i < conditions.Count; i++)
            {
                bool met = conditions[i].Update(t, readRaw(conditions[i].Parameter.Path));
                if (i == 0)
                {
                    result = met;
                }
                else
                {
                    EnumDataObject link = conditions[i - 1].Parameter.ConditionLinkWithNext;
                    result = link != null && link.Id == "Or" ? result || met : result && met;
                }
            }
            return result;
        }

        /// <summary>
        /// A raw level as a number: for the binary types a string of 0 and 1 (spaces allowed), else an integer.
        /// </summary>
        public static long ParseLevel(string text, bool binary)
        {
            if (string.IsNullOrEmpty(text))
            {
                return 0;
            }
            string trimmed = text.Replace(" ", string.Empty).Trim();
            if (binary && trimmed.Length > 0 && trimmed.Trim('0', '1').Length == 0)
            {
                return Convert.ToInt64(trimmed, 2);
            }
            long value;
            if (long.TryParse(trimmed, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            double number;
            if (double.TryParse(trimmed, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return (long)Math.Round(number);
            }
            return 0;
        }

        private sealed class ConditionState
        {
            private readonly string type;
            private readonly double filter;
            private readonly long low;
            private readonly long high;
            private double previous = double.NaN;
            private double armedSince = double.NaN;
            private bool risingArmed;

            public ConditionState(TriggerParameterInfo parameter, double filter)
            {
                Parameter = parameter;
                type = parameter.Type.Id;
                this.filter = filter;
                bool binary = type == "BinaryAnd" || type == "BinaryOr";
                low = ParseLevel(parameter.LowLevel, binary);
                high = ParseLevel(parameter.HighLevel, binary);
            }

            public TriggerParameterInfo Parameter { get; private set; }

            public bool Update(double t, long value)
            {
                bool happened;
                bool holds;
                Evaluate(value, out happened, out holds);
                previous = value;
                if (double.IsNaN(armedSince) && happened)
                {
                    armedSince = t;
                }
                else if (!holds)
                {
                    armedSince = double.NaN;
                }
                return !double.IsNaN(armedSince) && t - armedSince >= filter;
            }

            private void Evaluate(long value, out bool happened, out bool holds)
            {
                long lowest = Math.Min(low, high);
                long highest = Math.Max(low, high);
                bool rising = !double.IsNaN(previous) && previous < high && value >= high;
                bool falling = !double.IsNaN(previous) && previous > high && value <= high;
                switch (type)
                {
                    case "GrowingEdge":
                        happened = rising;
                        holds = value >= high;
                        break;
                    case "FallingEdge":
                        happened = falling;
                        holds = value <= high;
                        break;
                    case "FallingGrowingEdge":
                        if (rising || falling)
                        {
                            risingArmed = rising;
                        }
                        happened = rising || falling;
                        holds = risingArmed ? value >= high : value <= high;
                        break;
                    case "WindowsIn":
                        happened = holds = value >= lowest && value <= highest;
                        break;
                    case "WindowsOut":
                        happened = holds = value < lowest || value > highest;
                        break;
                    case "BinaryAnd":
                        happened = holds = (value & low) == (high & low);
                        break;
                    case "BinaryOr":
                        happened = holds = (~(value ^ high) & low) != 0;
                        break;
                    default:
                        happened = holds = false;
                        break;
                }
            }
        }
    }
}
