// Stand-in for the parameter manager: the attribute of a mixed parameter (a number or a named value).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ParametersManager.Descriptors.DataTypes;
using ParametersManager.Valorizations.Attributes.Numeric;
using ParametersManager.Valorizations.Mode;
using ParametersManager.Valorizations.Parameters;

namespace ParametersManager.Valorizations.Attributes.ValueEntry
{
    /// <summary>
    /// A number entered as text, or one of the named values of the mixed data type.
    /// </summary>
    public class ValueEntryAttribute : NumericAttribute
    {
        public ValueEntryAttribute(DeviceParameter parameter, IParameterStore store, AttributeMode mode)
            : base(parameter, store, mode)
        {
        }

        private IDictionary<long, string> NamedValues
        {
            get { return ((INamedValuesType)DataType).NamedValues; }
        }

        public override string RawToDisplay(string raw)
        {
            string name = NameOf(raw);
            return name ?? base.RawToDisplay(raw);
        }

        public override string RawToEdit(string raw)
        {
            string name = NameOf(raw);
            return name ?? base.RawToEdit(raw);
        }

        public override string EditToRaw(string edit)
        {
            string text = edit == null ? null : edit.Trim();
            foreach (KeyValuePair<long, string> named in NamedValues)
            {
                if (named.Value == text)
                {
                    return named.Key.ToString(CultureInfo.InvariantCulture);
                }
            }
            return base.EditToRaw(edit);
        }

        public override bool IsInRange(string edit)
        {
            long value;
            return base.IsInRange(edit)
                || (long.TryParse(EditToRaw(edit), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) && NamedValues.ContainsKey(value));
        }

        public override object[] PossibleValues()
        {
            return NamedValues.Values.Cast<object>().ToArray();
        }

        private string NameOf(string raw)
        {
            long value;
            string name;
            if (long.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) && NamedValues.TryGetValue(value, out name))
            {
                return name;
            }
            return null;
        }
    }
}
