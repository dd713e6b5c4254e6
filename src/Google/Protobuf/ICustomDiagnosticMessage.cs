namespace Google.Protobuf
{
    /// <summary>
    /// Interface for messages to provide more developer friendly diagnostic output
    /// than just the proto-formatted representation.
    /// </summary>
    public interface ICustomDiagnosticMessage : IMessage
    {
        /// <summary>
        /// Returns a string suitable for showing to developers to aid with diagnostics.
        /// </summary>
        string ToDiagnosticString();
    }
}
