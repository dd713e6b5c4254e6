using System;
using System.Runtime;
using System.Runtime.Versioning;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
namespace MS
{
    /// <summary>
    ///    <para>Provides data for a change of the queue's first element.</para>
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public sealed class KeyedPriorityQueueHeadChangedEventArgs<T> : System.EventArgs where T : class {

        /// <summary>
        ///    <para>Initializes a new instance of the <see cref='KeyedPriorityQueueHeadChangedEventArgs{T}'/> class.</para>
        /// </summary>
        /// <param name="oldFirstElement"></param>
        /// <param name="newFirstElement"></param>
        public KeyedPriorityQueueHeadChangedEventArgs(T oldFirstElement, T newFirstElement)
        {
            // Neither argument is checked, so either element may be null. Both are set only here,
            // making the pair fixed once built, since the properties expose getters only.
            this.oldFirstElement = oldFirstElement;
            this.newFirstElement = newFirstElement;
        }

        /// <summary>
        ///    <para>Gets the new first element.</para>
        /// </summary>
        public T NewFirstElement {
            get {
                // The element at the head after the change.
                return (newFirstElement);
            }
        }

        /// <summary>
        ///    <para>Gets the previous first element.</para>
        /// </summary>
        public T OldFirstElement {
            get {
                // The element that was at the head before the change.
                return (oldFirstElement);
            }
        }

        //------------------------------------------------------
        //
        //  Private Fields
        //
        //-----------------------------------------------------     
    
        private T newFirstElement;
        private T oldFirstElement;
    }

}
