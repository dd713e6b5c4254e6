namespace Google.Protobuf
{
    /// <summary>
    /// Classes implementing this interface declare that they support deep cloning,
    /// returning a new object with the same (deep) value as the original.
    /// </summary>
    /// <typeparam name="T">The type of object to clone. Implementations should normally declare a type parameter of
    /// T for the type they implement, for example <c>Foo : IDeepCloneable&lt;Foo&gt;</c></typeparam>
    public interface IDeepCloneable<T>
    {
        /// <summary>
        /// Returns a deep clone of this object.
        /// </summary>
        /// <returns>A new object with the same value as this one.</returns>
        T Clone();
    }
}
