// Stand-in for the parameter manager: the mixed data type (a number or a named value).
using System.Collections.Generic;
using Types;

namespace ParametersManager.Descriptors.DataTypes.Mixed
{
    /// <summary>
    /// A number held in an integer of type T, some of whose values have names.
    /// </summary>
    public sealed class MixedType<T> : IntegerType, INamedValuesType where T : struct
    {
        private readonly SortedDictionary<long, string> namedValues;

        public MixedType(IDictionary<long, string> namedValues)
            : base(DataTypeId.Mixed)
        {
            this.namedValues = new SortedDictionary<long, string>(namedValues);
        }

        public IDictionary<long, string> NamedValues
        {
            get { return namedValues; }
        }
    }
}
