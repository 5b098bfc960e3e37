// Stand-in for the parameter manager: the attribute of an enumerated parameter.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ParametersManager.Descriptors.DataTypes;
using ParametersManager.Valorizations.Mode;
using ParametersManager.Valorizations.Parameters;

namespace ParametersManager.Valorizations.Attributes.Enum
{
    /// <summary>
    /// An attribute whose values are codes with texts.
    /// </summary>
    public interface IEnumerableAttribute
    {
        /// <summary>
        /// The text of a code; a text that is not a known code is returned as it is.
        /// </summary>
        string GetDisplayedValueFromCode(string code);
    }

    /// <summary>
    /// Base of the enum attributes: the raw value is the code, shown and edited as its text.
    /// </summary>
    public abstract class AbstractEnumAttribute : ParameterAttribute, IEnumerableAttribute
    {
        protected AbstractEnumAttribute(DeviceParameter parameter, IParameterStore store, AttributeMode mode)
            : base(parameter, store, mode)
        {
        }

        /// <summary>
        /// The codes and their texts, in code order.
        /// </summary>
        protected abstract IDictionary<long, string> Entries { get; }

        public string GetDisplayedValueFromCode(string code)
        {
            long value;
            string text;
            if (long.TryParse(code, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) && Entries.TryGetValue(value, out text))
            {
                return text;
            }
            return code ?? string.Empty;
        }

        public override string RawToDisplay(string raw)
        {
            return GetDisplayedValueFromCode(raw);
        }

        public override string DisplayToRaw(string display)
        {
            return EditToRaw(display);
        }

        public override string RawToEdit(string raw)
        {
            return GetDisplayedValueFromCode(raw);
        }

        /// <summary>
        /// The code of a text (or of a known code given as number); null when unknown.
        /// </summary>
        public override string EditToRaw(string edit)
        {
            string text = edit == null ? string.Empty : edit.Trim();
            foreach (KeyValuePair<long, string> entry in Entries)
            {
                if (string.Equals(entry.Value, text, StringComparison.OrdinalIgnoreCase))
                {
                    return entry.Key.ToString(CultureInfo.InvariantCulture);
                }
            }
            long value;
            if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) && Entries.ContainsKey(value))
            {
                return text;
            }
            return null;
        }

        public override bool IsInRange(string edit)
        {
            return EditToRaw(edit) != null;
        }

        public override object[] PossibleValues()
        {
            return Entries.Values.Cast<object>().ToArray();
        }

        /// <summary>
        /// The next or previous text, stopping at the first and last.
        /// </summary>
        public override string Step(string edit, bool increment)
        {
            List<string> texts = Entries.Values.ToList();
            string raw = EditToRaw(edit);
            if (raw == null)
            {
                return edit;
            }
            int index = texts.IndexOf(RawToEdit(raw));
            index = Math.Max(0, Math.Min(texts.Count - 1, increment ? index + 1 : index - 1));
            return texts[index];
        }
    }

    /// <summary>
    /// The attribute of a parameter of an EnumType data type.
    /// </summary>
    public sealed class EnumAttribute : AbstractEnumAttribute
    {
        public EnumAttribute(DeviceParameter parameter, IParameterStore store, AttributeMode mode)
            : base(parameter, store, mode)
        {
        }

        protected override IDictionary<long, string> Entries
        {
            get { return ((INamedValuesType)DataType).NamedValues; }
        }
    }
}
