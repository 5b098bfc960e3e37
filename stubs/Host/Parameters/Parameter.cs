// Stand-in for the parameter manager: a device parameter and its "editing" and "display" attributes.
using ParametersManager.Descriptors.DataTypes;
using ParametersManager.Valorizations.Attributes;
using ParametersManager.Valorizations.Attributes.Numeric;
using ParametersManager.Valorizations.Attributes.ValueEntry;
using ParametersManager.Valorizations.Mode;
using ParametersManager.Valorizations.Representation;
using Types;

namespace ParametersManager.Valorizations.Parameters
{
    /// <summary>
    /// A device parameter: where it is in the tree, its data type and its attributes.
    /// </summary>
    public interface IParameter
    {
        /// <summary>
        /// Group and name, "Group/Name".
        /// </summary>
        string Path { get; }

        string Name { get; }

        string Group { get; }

        string Unit { get; }

        string Description { get; }

        IDataType DataType { get; }

        /// <summary>
        /// The attribute of that name ("editing" or "display"); null for another name.
        /// </summary>
        IExtendedAttribute GetAttribute(string name);
    }

    /// <summary>
    /// A parameter whose raw value is kept in a parameter store; numbers are shown with a format and a unit within a raw range.
    /// </summary>
    public sealed class DeviceParameter : IParameter
    {
        private readonly ParameterAttribute editing;
        private readonly ParameterAttribute display;

        public DeviceParameter(IParameterStore store, string group, string name, string description, IDataType dataType,
            NumberFormat format, string unit, long rawMinimum, long rawMaximum, bool isWritable)
        {
            Group = group;
            Name = name;
            Path = group + "/" + name;
            Description = description;
            DataType = dataType;
            Format = format;
            Unit = unit ?? string.Empty;
            RawMinimum = rawMinimum;
            RawMaximum = rawMaximum;
            IsWritable = isWritable;
            editing = CreateAttribute(store, AttributeMode.Editing);
            display = CreateAttribute(store, AttributeMode.Display);
        }

        public string Path { get; private set; }

        public string Name { get; private set; }

        public string Group { get; private set; }

        public string Unit { get; private set; }

        public string Description { get; private set; }

        public IDataType DataType { get; private set; }

        /// <summary>
        /// How the raw value is written as a number.
        /// </summary>
        public NumberFormat Format { get; private set; }

        public long RawMinimum { get; private set; }

        public long RawMaximum { get; private set; }

        public bool IsWritable { get; private set; }

        public IExtendedAttribute GetAttribute(string name)
        {
            if (name == editing.Name)
            {
                return editing;
            }
            if (name == display.Name)
            {
                return display;
            }
            return null;
        }

        private ParameterAttribute CreateAttribute(IParameterStore store, AttributeMode mode)
        {
            switch (DataType.Id)
            {
                case DataTypeId.Enum:
                    return new Attributes.Enum.EnumAttribute(this, store, mode);
                case DataTypeId.Mixed:
                    return new ValueEntryAttribute(this, store, mode);
                default:
                    return new NumericAttribute(this, store, mode);
            }
        }
    }
}
