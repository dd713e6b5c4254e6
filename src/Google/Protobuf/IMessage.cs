using System;
using Google.Protobuf.Reflection;

namespace Google.Protobuf
{
    /// <summary>
    /// Interface implemented by all protocol buffer messages.
    /// This non-generic interface is useful the runtime library, but use
    /// <see cref="IMessage{T}"/> where possible in client code.
    /// </summary>
    public interface IMessage
    {
        /// <summary>
        /// Returns the message's descriptor.
        /// </summary>
        /// <value>
        /// The descriptor for this message.
        /// </value>
        MessageDescriptor Descriptor { get; }
        
        /// <summary>
        /// Merges the data from the specified coded input stream with the current message.
        /// </summary>
        /// <remarks>See the user guide for precise merge semantics</remarks>
        void MergeFrom(CodedInputStream input);

        /// <summary>
        /// Writes the data to the given coded output stream.
        /// </summary>
        /// <param name="output"></param>
        void WriteTo(CodedOutputStream output);
        
        /// <summary>
        /// Calculates the size of this message in Protocol Buffer wire format, in bytes.
        /// </summary>
        /// <returns>The number of bytes required to write this message
        /// to a coded output stream.</returns>
        int CalculateSize();
    }

    /// <summary>
    /// Generic interface implemented by all protocol buffer messages.
    /// This interface is recommended over the non-generic interface where possible,
    /// as it avoid a certain amount of boxing.
    /// </summary>
    /// <typeparam name="T">Type of this message type.</typeparam>
    public interface IMessage<T> : IMessage, IEquatable<T>, IDeepCloneable<T> where T : IMessage<T>
    {
        /// <summary>
        /// Merges the given message into this one.
        /// </summary>
        /// <remarks>See the user guide for precise merge semantics.</remarks>
        /// <param name="message">The message to merge with this one. Must not be null.</param>
        void MergeFrom(T message);
    }
}
