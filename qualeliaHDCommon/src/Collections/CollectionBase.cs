using System;
using System.Collections.Generic;

namespace qualelia.HD.Common.Collections
{
    /// <summary>
    /// Provides a simple base class for a collection that you can enumerate
    /// using <see langword="foreach"/> or inspect for its number of elements.
    /// </summary>
    public abstract class CollectionBase<T> : ICollection<T>
    {
        /// <summary>
        /// Gets the number of elements that are contained in the collection.
        /// </summary>
        /// <value>The count of elements in the collection.</value>
        public abstract int Count { get; }

        /// <summary>
        /// Removes all items and elements from the collection.
        /// </summary>
        public abstract void Clear();

        /// <summary>
        /// Removes the specified item from the collection.
        /// </summary>
        /// <param name="item">The item to remove.</param>
        /// <returns>
        /// <see langword="True"/> if the item is removed from the collection.
        /// <see langword="False"/> if the item does not exist or was not removed.
        /// </returns>
        public abstract bool Remove(T item);

        /// <summary>
        /// Gets an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// An <see cref="IEnumerator&lt;T&gt;"/> object that can be
        /// used to iterate through the collection.
        /// </returns>
        public abstract IEnumerator<T> GetEnumerator();

        /// <summary>
        /// Adds the specified item to the collection.
        /// </summary>
        /// <param name="item">The item to add.</param>
        /// <remarks>
        /// The base implementation throws; derived classes must override it.
        /// </remarks>
        public virtual void Add(T item)
        {
            // IsReadOnly still reports false, so callers going through ICollection<T> will reach
            // this throw unless a subclass overrides Add.
            throw new NotImplementedException("This method must be overridden or re-implemented in the derived class.");
        }

        /// <summary>
        /// Determines whether the collection contains a specific value.
        /// </summary>
        /// <param name="item">The item to locate in the collection.</param>
        /// <returns>
        /// <see langword="True"/> if the item is contained in the collection;
        /// otherwise <see langword="False"/>.
        /// </returns>
        public virtual bool Contains(T item)
        {
            // This is a linear scan that stops at the first match. Default equality lets a null
            // item match a null element.
            var comparer = EqualityComparer<T>.Default;
            foreach (var element in this)
            {
                if (comparer.Equals(element, item))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// This is explicit, so it is visible only through ICollection&lt;T&gt;, and it is always
        /// false.
        /// </summary>
        bool ICollection<T>.IsReadOnly => false;

        /// <summary>
        /// Copies the elements of the collection to a specified array.
        /// </summary>
        /// <param name="array">
        /// The one-dimensional array that is the destination of the elements
        /// copied from the collection.
        /// </param>
        /// <param name="arrayIndex">
        /// The zero-based index in array at which copying begins.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="array"/> is a null reference.
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="arrayIndex"/> &lt; 0.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// The number of elements is greater than the available space from
        /// <paramref name="arrayIndex"/> to the end of the destination array.
        /// </exception>
        public void CopyTo(T[] array, int arrayIndex)
        {
            // Count is read once, and every check below uses that value. An empty collection
            // returns before any argument is checked, so even a null array passes.
            var count = Count;
            if (count == 0)
            {
                return;
            }

            if (array == null)
            {
                throw new ArgumentNullException(nameof(array));
            }

            // This rejects a negative Count reported by a derived class.
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(count), count, "The argument may not be less than zero.");
            }

            if (arrayIndex < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(arrayIndex), arrayIndex, "The argument may not be less than zero.");
            }

            // For example, with Length 5 and arrayIndex 3, a count of 2 fills slots 3 and 4, but a
            // count of 3 throws.
            if ((arrayIndex >= array.Length) || (count > (array.Length - arrayIndex)))
            {
                throw new ArgumentException("The array is too small to hold all of the items.", nameof(arrayIndex));
            }

            var j = arrayIndex;
            var c = 0;
            foreach (var element in (IEnumerable<T>)this)
            {
                // This caps writes at the checked count, in case enumeration yields more items
                // than Count reported.
                if (c >= count)
                {
                    break;
                }

                array[j++] = element;
                c++;
            }
        }

        /// <summary>
        /// The non-generic enumerator lazily wraps the generic one.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            foreach (var item in this)
            {
                yield return item;
            }
        }
    }
}
