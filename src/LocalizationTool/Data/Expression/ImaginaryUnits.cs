using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Dranovel.Alletra.LocalizationTool.Data.Expression
{
    /// <summary>
    /// Imaginary units.
    /// </summary>
    internal class ImaginaryUnits : IList<string>, IDataElement
    {
        #region Properties

        /// <summary>
        /// Gets the values.
        /// </summary>
        private List<string> Values { get; } = new();

        /// <summary>
        /// Gets the keys to access values
        /// </summary>
        private Dictionary<string, int> Keys { get; } = new();

        /// <summary>
        /// Gets the count of the values.
        /// </summary>
        public int Count => this.Values.Count;

        /// <summary>
        /// Gets a value which indicates whether this object is read only.
        /// </summary>
        public bool IsReadOnly { get; }

        /// <summary>
        /// Gets or sets the value by the specified index.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <returns>Value.</returns>
        public string this[int index]
        {
            get => this.Values[index];
            set
            {
                // Keys drops the old unit, and Sort adds the new one and keeps the order.
                this.Keys.Remove(this.Values[index]);
                this.Values[index] = value;
                this.Sort();
            }
        }

        #endregion

        #region Methods

        #region Collection

        /// <summary>
        /// Adds the value.
        /// </summary>
        /// <param name="value">Value.</param>
        public void Add(string value)
        {
            if (string.IsNullOrEmpty(value)) return;
            if (this.Keys.ContainsKey(value)) return;
            this.Keys.Add(value, this.Values.Count);
            this.Values.Add(value);
            // Keys and Values stay in step: Keys maps each unit to its index in the sorted Values.
            this.Sort();
        }

        /// <summary>
        /// Removes the item by the index.
        /// </summary>
        /// <param name="index">Index.</param>
        public void RemoveAt(int index)
        {
            if (index > -1 && index < this.Values.Count)
            {
                // Removing by index shifts later items, so Sort rewrites their indexes in Keys.
                this.Keys.Remove(this.Values[index]);
                this.Values.RemoveAt(index);
                this.Sort();
            }
        }

        /// <summary>
        /// Gets the index of the specified item.
        /// </summary>
        /// <param name="item">Item.</param>
        /// <returns>Index.</returns>
        public int IndexOf(string item) => this.Values.IndexOf(item);

        /// <summary>
        /// Inserts the item at the specified index.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <param name="item">Item.</param>
        public void Insert(int index, string item) => this.Add(item);

        /// <summary>
        /// Resets.
        /// </summary>
        public void Clear()
        {
            this.Values.Clear();
            this.Keys.Clear();
        }

        /// <summary>
        /// Indicates whether specified items contains in this collection.
        /// </summary>
        /// <param name="item">Item.</param>
        /// <returns>Whether this collection contains the item or not.</returns>
        public bool Contains(string item)
        {
            if (item == null) return false;
            return this.Keys.ContainsKey(item);
        }

        /// <summary>
        /// Copies the array.
        /// </summary>
        /// <param name="array">Array.</param>
        /// <param name="arrayIndex">Index.</param>
        public void CopyTo(string[] array, int arrayIndex)
        {
            if (array == null) return;
            // Copies at most as many items as fit after arrayIndex; a surplus in the collection is
            // left out.
            var count = array.Length - arrayIndex;
            if (count > this.Values.Count) count = this.Values.Count;

            // Copies.
            for (int index = 0; index < count; index++)
            {
                array[arrayIndex + index] = this.Values[index];
            }
        }

        /// <summary>
        /// Removes the specified item.
        /// </summary>
        /// <param name="item">Item.</param>
        /// <returns>Whether succeeded or not.</returns>
        public bool Remove(string item)
        {
            if (item == null) return false;

            // Removes the item.
            if (this.Keys.TryGetValue(item, out var index))
            {
                this.Keys.Remove(item);
                // The index comes from Keys, so Sort rewrites the indexes of the later items.
                this.Values.RemoveAt(index);
                this.Sort();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the collection enumerator.
        /// </summary>
        /// <returns>Enumerator.</returns>
        public IEnumerator<string> GetEnumerator() => this.Values.GetEnumerator();

        /// <summary>
        /// Gets the collection enumerator.
        /// </summary>
        /// <returns>Enumerator.</returns>
        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();

        #endregion

        #region IDataElement

        /// <summary>
        /// Loads a localized name from XML.
        /// </summary>
        /// <param name="root">XML element of the localized name.</param>
        public void Load(XElement? root)
        {
            // Keys and Values are cleared together, and each unit goes through Add, so loaded units
            // are sorted and checked for duplicates as added ones are.
            this.Clear();

            // Gets imaginary unit elements.
            var element = root?.Element("imaginaryunits");
            if (element == null) return;
            foreach (var entry in element.Elements("unit"))
            {
                // Gets valid letters and addes them to imaginary units.
                var value = entry.Value;
                // Add skips empty unit elements.
                this.Add(value);
            }
        }

        /// <summary>
        /// Saves a localized name to XML.
        /// </summary>
        /// <param name="root">XML element of the localized name.</param>
        public void Save(XElement? root)
        {
            if (root == null) return;

            var element = new XElement("imaginaryunits");

            // Saves valid letters.
            for (int index = 0; index < this.Values.Count; index++)
            {
                var value = this.Values[index];
                // Empty strings set through the indexer are not written.
                if (!string.IsNullOrEmpty(value)) element.Add(new XElement("unit", value));
            }

            if (element.Elements().Any()) root.Add(element);
        }

        #endregion

        /// <summary>
        /// Sorts the values.
        /// </summary>
        private void Sort()
        {
            // Ordinal order is not used; List.Sort on strings uses the current culture's
            // comparison.
            this.Values.Sort();

            // Sorts the keys.
            for (int index = 0; index < this.Values.Count; index++)
            {
                this.Keys[this.Values[index]] = index;
            }
        }

        #endregion
    }
}
