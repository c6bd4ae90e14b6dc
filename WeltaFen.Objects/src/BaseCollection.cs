using System;
using System.Collections;
using System.Collections.Generic;

namespace WeltaFen.Objects
{
    /// <summary>
    /// Typed list of BaseObject items that every record collection derives from. It is a
    /// CollectionBase (the property grid converters count it as one) and enumerates as T.
    /// </summary>
    [Serializable]
    public class BaseCollection<T> : CollectionBase, IEnumerable<T> where T : BaseObject
    {
        private PostedItemCollection _postedItems;

        /// <summary>
        /// The records that posting this collection created or updated (made on first use).
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public PostedItemCollection PostedItems
        {
            get { return _postedItems ?? (_postedItems = new PostedItemCollection()); }
            set { _postedItems = value; }
        }

        /// <summary>
        /// Set when posting an item of this collection failed.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool HasErrors { get; set; }

        public T this[int index]
        {
            get { return (T)List[index]; }
            set { List[index] = value; }
        }

        public int Add(T item)
        {
            return List.Add(item);
        }

        /// <summary>
        /// Adds the items; a null list adds nothing.
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            foreach (T item in items ?? new T[0])
            {
                List.Add(item);
            }
        }

        public void CopyTo(T[] array, int index)
        {
            InnerList.CopyTo(array, index);
        }

        public void Remove(T item)
        {
            List.Remove(item);
        }

        public new IEnumerator<T> GetEnumerator()
        {
            foreach (T item in InnerList)
            {
                yield return item;
            }
        }
    }
}
