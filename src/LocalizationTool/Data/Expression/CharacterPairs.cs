using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Dranovel.Alletra.LocalizationTool.Data.Expression
{
    /// <summary>
    /// Character pairs.
    /// </summary>
    internal abstract class CharacterPairs : IReadOnlyList<DataSet>, IDataElement
    {
        #region Properties

        /// <summary>
        /// Gets the values.
        /// </summary>
        private List<DataSet> Values { get; } = new();

        /// <summary>
        /// Gets the keys to access values
        /// </summary>
        private Dictionary<string, int> Keys { get; } = new();

        /// <summary>
        /// Gets the element name.
        /// </summary>
        protected abstract string Name { get; }

        /// <summary>
        /// Gets the element name of the entry.
        /// </summary>
        protected abstract string Entry { get; }

        /// <summary>
        /// Gets the ID attribute name.
        /// </summary>
        protected abstract string Id { get; }

        /// <summary>
        /// Gets the number of items.
        /// </summary>
        public int Count => this.Values.Count;

        /// <summary>
        /// Gets a value.
        /// </summary>
        /// <param name="index">The index of the item.</param>
        /// <returns>The item. If failed, <see langword="null"/>.</returns>
        public DataSet? this[int index] => (index < 0 || index > this.Values.Count - 1) ? null : this.Values[index];

        #endregion

        #region Methods

        /// <summary>
        /// Tries adding a key.
        /// </summary>
        /// <param name="key">The key to add.</param>
        /// <returns>True if succeeded; otherwise false.</returns>
        public bool Add(string key)
        {
            // Checks the key.
            if (string.IsNullOrEmpty(key)) return false;

            // Checks if it already exists.
            if (this.Keys.ContainsKey(key)) return false;

            // Adds an ordered pair.
            this.Keys.Add(key, this.Values.Count);
            // The new index is only provisional; Sort below rewrites every entry in Keys to match
            // the sorted position.
            this.Values.Add(new(key));
            this.Sort();

            return true;
        }

        /// <summary>
        /// Sets the values by the specified pairs of keys and values.
        /// </summary>
        /// <param name="pairs">The pairs of the original and the localized characters.</param>
        public void Set(IReadOnlyList<KeyValuePair<string, string?>> pairs)
        {
            for (int index = 0; index < pairs.Count; index++)
            {
                var pair = pairs[index];

                // Gets the original character.
                var key = pair.Key;
                if (string.IsNullOrEmpty(key)) continue;

                // Gets the localized character.
                var value = pair.Value;
                // An empty localized value is stored as null, so it is not written back as text on
                // save.
                if (value == string.Empty) value = null;

                // If a character matches, sets the localized one.
                if (this.Keys.TryGetValue(key, out var position))
                {
                    // An existing original keeps its position; only its localized value changes.
                    this.Values[position].Value = value;
                    continue;
                }

                // If a character does not match, adds a valid one.
                this.Keys.Add(key, this.Values.Count);
                this.Values.Add(new(key) { Value = value });
            }

            // Sorts
            this.Sort();
        }

        /// <summary>
        /// Removes keys.
        /// </summary>
        /// <param name="indices">The indices.</param>
        public void Remove(IEnumerable<int> indices)
        {
            // Indices are removed from highest to lowest so earlier removals do not shift the
            // positions of those still pending; out-of-range ones are skipped.
            var target = new List<int>(indices);
            target.Sort();
            var index = target.Count;
            while (index > 0)
            {
                index--;

                var position = target[index];
                if (position < 0 || position > this.Values.Count - 1) continue;
                // Keys must lose the entry before Values, since the key is read from the item
                // being removed.
                this.Keys.Remove(this.Values[position].Title!);
                this.Values.RemoveAt(position);
            }

            // Sorts
            this.Sort();
        }

        /// <summary>
        /// Loads character ordered pairs from XML.
        /// </summary>
        /// <param name="root">XML element of character ordered pairs.</param>
        public void Load(XElement? root)
        {
            // Clears ordered pairs.
            this.Clear();

            // Sets character ordered pairs from the target element.
            if (root == null) return;
            var element = root.Element(Name);
            if (element == null) return;

            // Gets character elements from the element.
            foreach (var entry in element.Elements(Entry))
            {
                // Gets the character.
                var key = entry.Attribute(Id)?.Value;
                if (string.IsNullOrEmpty(key)) continue;

                // Gets the localized character.
                var value = entry.Value;
                // An empty element text means the original has no localized character; the entry
                // is still kept with a null value.
                if (value == string.Empty) value = null;

                // Ignores the same character and the localized one.
                if (value == key) continue;

                // If a character matches, sets the localized one.
                if (this.Keys.TryGetValue(key, out var position))
                {
                    this.Values[position].Value = value;
                    continue;
                }

                // If a character does not match, adds a valid one.
                this.Keys.Add(key, this.Values.Count);
                this.Values.Add(new(key) { Value = value });
            }

            // Sorts
            this.Sort();
        }

        /// <summary>
        /// Saves character ordered pairs to XML.
        /// </summary>
        /// <param name="root">XML element of character ordered pairs.</param>
        public void Save(XElement? root)
        {
            if (root == null) return;

            var element = new XElement(Name);

            for (int index = 0; index < this.Values.Count; index++)
            {
                var set = this.Values[index];

                // Gets the original character.
                var key = set.Title;
                if (string.IsNullOrEmpty(key)) continue;

                // Gets the localized character.
                var value = set.Value?.ToString();

                // Ignores the same character as the localized one.
                if (key == value) continue;

                var pair = new XElement(Entry);
                pair.Add(new XAttribute(Id, key));
                // A null or empty localized value writes the entry with only the id attribute, so
                // Load restores it as null.
                if (!string.IsNullOrEmpty(value)) pair.Value = value;
                element.Add(pair);
            }

            if (element.Elements().Any()) root.Add(element);
        }

        /// <summary>
        /// Clears the items.
        /// </summary>
        public void Clear()
        {
            this.Values.Clear();
            this.Keys.Clear();
        }

        /// <summary>
        /// Gets the enumerator to search for items.
        /// </summary>
        /// <returns>The enumerator.</returns>
        IEnumerator<DataSet> IEnumerable<DataSet>.GetEnumerator() => this.Values.GetEnumerator();

        /// <summary>
        /// Gets the enumerator to search for items.
        /// </summary>
        /// <returns>The enumerator.</returns>
        public IEnumerator GetEnumerator() => this.Values.GetEnumerator();

        /// <summary>
        /// Sorts the values.
        /// </summary>
        private void Sort()
        {
            // Ordinal-insensitive culture comparison by Title; Keys is then rebuilt so every key
            // points at its item's new index.
            this.Values.Sort((x, y ) => string.Compare(x.Title, y.Title));

            // Sorts the keys.
            for (int index = 0; index < this.Values.Count; index++)
            {
                // Keys is updated by assignment, so removed entries must already be gone from Keys
                // before this runs.
                this.Keys[this.Values[index].Title!] = index;
            }
        }

        #endregion
    }
}
