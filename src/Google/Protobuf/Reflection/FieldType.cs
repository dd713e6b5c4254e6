namespace Google.Protobuf.Reflection
{
    /// <summary>
    /// Enumeration of all the possible field types.
    /// </summary>
    public enum FieldType
    {
        /// <summary>
        /// Double field
        /// </summary>
        Double,
        /// <summary>
        /// Float field
        /// </summary>
        Float,
        /// <summary>
        /// Int64 field
        /// </summary>
        Int64,
        /// <summary>
        /// UInt64 field
        /// </summary>
        UInt64,
        /// <summary>
        /// Int32 field
        /// </summary>
        Int32,
        /// <summary>
        /// Fixed64 field
        /// </summary>
        Fixed64,
        /// <summary>
        /// Fixed32 field
        /// </summary>
        Fixed32,
        /// <summary>
        /// Bool field
        /// </summary>
        Bool,
        /// <summary>
        /// String field
        /// </summary>
        String,
        /// <summary>
        /// Group field
        /// </summary>
        Group,
        /// <summary>
        /// Message field
        /// </summary>
        Message,
        /// <summary>
        /// Bytes field
        /// </summary>
        Bytes,
        /// <summary>
        /// UInt32 field
        /// </summary>
        UInt32,
        /// <summary>
        /// SFixed32 field
        /// </summary>
        SFixed32,
        /// <summary>
        /// SFixed64 field
        /// </summary>
        SFixed64,
        /// <summary>
        /// SInt32 field
        /// </summary>
        SInt32,
        /// <summary>
        /// SInt64 field
        /// </summary>
        SInt64,
        /// <summary>
        /// Enum field
        /// </summary>
        Enum
    }
}
