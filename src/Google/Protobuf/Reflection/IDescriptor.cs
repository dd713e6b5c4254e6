namespace Google.Protobuf.Reflection
{
    /// <summary>
    /// Base class for more specific descriptors.
    /// </summary>
    public interface IDescriptor
    {
        /// <summary>
        /// The short name of the descriptor, such as "MessageType".
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The fully-qualified name of the descriptor, such as
        /// "Google.Protobuf.Reflection.MessageDescriptor"
        /// </summary>
        string FullName { get; }

        /// <summary>
        /// The file where this type was defined. Never null.
        /// </summary>
        FileDescriptor File { get; }
    }
}
