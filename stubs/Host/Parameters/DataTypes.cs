// Stand-in for the parameter manager: the data-type descriptors of the integer parameters.
using System.Collections.Generic;
using Types;

namespace ParametersManager.Descriptors.DataTypes
{
    /// <summary>
    /// The data type of a parameter; its id selects the editor.
    /// </summary>
    public interface IDataType
    {
        string Id { get; }
    }

    /// <summary>
    /// A data type some of whose raw values have names (enums, mixed types).
    /// </summary>
    public interface INamedValuesType : IDataType
    {
        IDictionary<long, string> NamedValues { get; }
    }

    /// <summary>
    /// Base of the integer data types.
    /// </summary>
    public abstract class IntegerType : IDataType
    {
        protected IntegerType(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }
    }

    /// <summary>
    /// Signed 16-bit number.
    /// </summary>
    public sealed class Int16Type : IntegerType
    {
        public Int16Type()
            : base(DataTypeId.Int16)
        {
        }
    }

    /// <summary>
    /// Unsigned 16-bit number.
    /// </summary>
    public sealed class UInt16Type : IntegerType
    {
        public UInt16Type()
            : base(DataTypeId.UInt16)
        {
        }
    }

    /// <summary>
    /// Signed 32-bit number.
    /// </summary>
    public sealed class Int32Type : IntegerType
    {
        public Int32Type()
            : base(DataTypeId.Int32)
        {
        }
    }

    /// <summary>
    /// Unsigned 32-bit number.
    /// </summary>
    public sealed class UInt32Type : IntegerType
    {
        public UInt32Type()
            : base(DataTypeId.UInt32)
        {
        }
    }

    /// <summary>
    /// A bit field (register) held in an integer of type T.
    /// </summary>
    public sealed class RegisterDataTypeTemplate<T> : IntegerType where T : struct
    {
        public RegisterDataTypeTemplate()
            : base(DataTypeId.Register)
        {
        }
    }
}
