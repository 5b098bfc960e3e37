// Stand-in for the parameter manager: the ids of the data types.
namespace Types
{
    /// <summary>
    /// Data-type ids, the keys of the editor dictionary.
    /// </summary>
    public static class DataTypeId
    {
        public const string Int16 = "Int16";
        public const string UInt16 = "UInt16";
        public const string Int32 = "Int32";
        public const string UInt32 = "UInt32";
        public const string Register = "Register";
        public const string Enum = "Enum";
        public const string Mixed = "Mixed";
    }
}
