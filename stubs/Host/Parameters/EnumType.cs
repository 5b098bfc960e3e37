// Stand-in for the parameter manager: the enumerated data type.
using System.Collections.Generic;
using Types;

namespace ParametersManager.Descriptors.DataTypes.Enums
{
    /// <summary>
    /// An enumeration held in an integer of type T: code 0, 1, 2... named by the texts given.
    /// </summary>
    public sealed class EnumType<T> : IntegerType, INamedValuesType where T : struct
    {
        private readonly SortedDictionary<long, string> namedValues = new SortedDictionary<long, string>();

        public EnumType(params string[] texts)
            : base(DataTypeId.Enum)
        {
            for (int code = 0; code < texts.Length; code++)
            {
                namedValues.Add(code, texts[code]);
            }
        }

        public IDictionary<long, string> NamedValues
        {
            get { return namedValues; }
        }
    }
}
