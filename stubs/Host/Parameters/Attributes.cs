// Stand-in for the parameter manager: the attributes of a parameter and their conversions between raw, display and edit text.
using System;
using ParametersManager.Descriptors.DataTypes;
using ParametersManager.Valorizations.Mode;
using ParametersManager.Valorizations.Parameters;

namespace ParametersManager.Valorizations.Attributes
{
    /// <summary>
    /// Handler of IAttribute.ValueChanged.
    /// </summary>
    public delegate void IAttributeValueChangedHandler(object sender, IAttribute attribute);

    /// <summary>
    /// A named value of a parameter.
    /// </summary>
    public interface IAttribute
    {
        string Name { get; }

        IDataType DataType { get; }

        /// <summary>
        /// The raw value now, as text.
        /// </summary>
        string AsString();

        /// <summary>
        /// Raised when the value was written.
        /// </summary>
        event IAttributeValueChangedHandler ValueChanged;
    }

    /// <summary>
    /// An attribute with its conversions between the raw value, the text shown (with the unit) and the text edited.
    /// </summary>
    public interface IExtendedAttribute : IAttribute
    {
        /// <summary>
        /// Records that source starts (true) or ends (false) editing the value.
        /// </summary>
        void ChangeFrom(object source, bool editing);

        string RawToDisplay(string raw);

        /// <summary>
        /// The raw value of a shown text; null if it is not valid.
        /// </summary>
        string DisplayToRaw(string display);

        string RawToEdit(string raw);

        /// <summary>
        /// The raw value of an edited text; null if it is not valid.
        /// </summary>
        string EditToRaw(string edit);

        bool IsInRange(string edit);

        /// <summary>
        /// Writes an edited text to the device; throws if it is not valid or out of range.
        /// </summary>
        void WriteEdit(string edit);

        /// <summary>
        /// The texts to choose from (enum and named values); empty for plain numbers.
        /// </summary>
        object[] PossibleValues();

        string EditValue();

        string DisplayValue();

        /// <summary>
        /// The edited text one step up or down, kept within the range.
        /// </summary>
        string Step(string edit, bool increment);
    }

    /// <summary>
    /// Base of the attributes of a DeviceParameter: reads and writes its raw value in the store.
    /// </summary>
    public abstract class ParameterAttribute : IExtendedAttribute
    {
        private readonly IParameterStore store;
        private object editingSource;

        protected ParameterAttribute(DeviceParameter parameter, IParameterStore store, AttributeMode mode)
        {
            Parameter = parameter;
            Mode = mode;
            this.store = store;
            store.ValueChanged += OnStoreValueChanged;
        }

        public event IAttributeValueChangedHandler ValueChanged;

        public string Name
        {
            get { return Mode == AttributeMode.Editing ? "editing" : "display"; }
        }

        public AttributeMode Mode { get; private set; }

        public IDataType DataType
        {
            get { return Parameter.DataType; }
        }

        protected DeviceParameter Parameter { get; private set; }

        public string AsString()
        {
            return store.ReadRaw(Parameter.Path);
        }

        /// <summary>
        /// Remembers who edits the value; the source that started editing ends it.
        /// </summary>
        public void ChangeFrom(object source, bool editing)
        {
            if (editing)
            {
                editingSource = source;
            }
            else if (editingSource == source)
            {
                editingSource = null;
            }
        }

        public string EditValue()
        {
            return RawToEdit(AsString());
        }

        public string DisplayValue()
        {
            return RawToDisplay(AsString());
        }

        public void WriteEdit(string edit)
        {
            string raw = EditToRaw(edit);
            if (raw == null)
            {
                throw new FormatException("'" + edit + "' is not a value of " + Parameter.Path + ".");
            }
            if (!IsInRange(edit))
            {
                throw new ArgumentOutOfRangeException("edit", edit, "Out of the range of " + Parameter.Path + ".");
            }
            store.WriteRaw(Parameter.Path, raw);
        }

        public abstract string RawToDisplay(string raw);

        public abstract string DisplayToRaw(string display);

        public abstract string RawToEdit(string raw);

        public abstract string EditToRaw(string edit);

        public abstract bool IsInRange(string edit);

        public abstract object[] PossibleValues();

        public abstract string Step(string edit, bool increment);

        /// <summary>
        /// The text without the parameter's unit at its end.
        /// </summary>
        protected string WithoutUnit(string text)
        {
            if (text == null)
            {
                return null;
            }
            text = text.Trim();
            string unit = Parameter.Unit;
            if (unit.Length > 0 && text.EndsWith(unit, StringComparison.Ordinal))
            {
                text = text.Substring(0, text.Length - unit.Length).Trim();
            }
            return text;
        }

        /// <summary>
        /// The text followed by the parameter's unit.
        /// </summary>
        protected string WithUnit(string text)
        {
            return Parameter.Unit.Length == 0 ? text : text + " " + Parameter.Unit;
        }

        private void OnStoreValueChanged(string path)
        {
            IAttributeValueChangedHandler handler = ValueChanged;
            if (path == Parameter.Path && handler != null)
            {
                handler(this, this);
            }
        }
    }
}
