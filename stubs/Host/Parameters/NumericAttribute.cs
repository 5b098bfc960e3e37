// Stand-in for the parameter manager: the attribute of a numeric (or bit-field) parameter.
using System;
using System.Globalization;
using ParametersManager.Valorizations.Mode;
using ParametersManager.Valorizations.Parameters;

namespace ParametersManager.Valorizations.Attributes.Numeric
{
    /// <summary>
    /// A number: shown as the formatted raw value with the unit, edited without the unit, kept within the raw range.
    /// </summary>
    public class NumericAttribute : ParameterAttribute
    {
        public NumericAttribute(DeviceParameter parameter, IParameterStore store, AttributeMode mode)
            : base(parameter, store, mode)
        {
        }

        public override string RawToDisplay(string raw)
        {
            string edit = RawToEdit(raw);
            return edit.Length == 0 ? edit : WithUnit(edit);
        }

        public override string DisplayToRaw(string display)
        {
            return EditToRaw(display);
        }

        public override string RawToEdit(string raw)
        {
            long value;
            if (!long.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                return raw ?? string.Empty;
            }
            return Parameter.Format.Format(value);
        }

        public override string EditToRaw(string edit)
        {
            long value;
            if (!Parameter.Format.TryParse(WithoutUnit(edit), out value))
            {
                return null;
            }
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public override bool IsInRange(string edit)
        {
            long value;
            return long.TryParse(EditToRaw(edit), NumberStyles.Integer, CultureInfo.InvariantCulture, out value)
                && value >= Parameter.RawMinimum && value <= Parameter.RawMaximum;
        }

        public override object[] PossibleValues()
        {
            return new object[0];
        }

        /// <summary>
        /// One raw unit up or down; an invalid text is returned as it is.
        /// </summary>
        public override string Step(string edit, bool increment)
        {
            long value;
            if (!long.TryParse(EditToRaw(edit), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                return edit;
            }
            value = increment ? value + 1 : value - 1;
            value = Math.Max(Parameter.RawMinimum, Math.Min(Parameter.RawMaximum, value));
            return RawToEdit(value.ToString(CultureInfo.InvariantCulture));
        }
    }
}
