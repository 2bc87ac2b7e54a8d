using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Dranovel.Alletra.LocalizationTool.Data.Expression
{
    /// <summary>
    /// Data sets of symbols.
    /// </summary>
    internal abstract class SymbolsBase : DataSets, IDataElement
    {
        #region Properties

        /// <summary>
        /// Gets the element name.
        /// </summary>
        protected abstract string Normal { get; }

        /// <summary>
        /// Gets the element name of the pattern.
        /// </summary>
        protected abstract string Pattern { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Loads a symbolized dataset from XML.
        /// </summary>
        /// <param name="root">XML element of a symbolized dataset.</param>
        public void Load(XElement? root)
        {
            // Clears symbols.
            this.Clear();
            // The earlier Clear means a null root still empties every symbol.
            if (root == null) return;

            // Gets texts.
            var texts = new Dictionary<string, string[]>();

            // Gets symbols.
            var element = root.Element(this.Normal);
            if (element != null)
            {
                // Slot 0 of each text array holds the symbol and slot 1 the pattern, so a kind may
                // appear in either element alone.
                this.GetValues(texts, element, "symbol", 0);
            }

            // Gets patterns.
            element = root.Element(this.Pattern);
            if (element != null)
            {
                this.GetValues(texts, element, "pattern", 1);
            }

            // Sets symbolized dataset.
            foreach (var pair in texts)
            {
                var target = this[pair.Key];
                // Kinds not in the fixed list are discarded; matched ones get the shared two-slot
                // array, with null in any slot not loaded.
                if (target != null) target.Value = pair.Value;
            }
        }

        /// <summary>
        /// Saves a symbolized dataset to XML.
        /// </summary>
        /// <param name="root">XML element of a symbolized dataset.</param>
        public void Save(XElement? root)
        {
            if (root == null) return;

            var symbolElement = new XElement(Normal);
            var patternElement = new XElement(Pattern);

            for (int index = 0; index < this.Count; index++)
            {
                // Gets a symbol name.
                var set = this[index];
                var name = set.Name;
                if (string.IsNullOrEmpty(name)) continue;

                // Gets symbols and patterns.
                if (set.Value is not string[] texts || texts.Length < 1) continue;

                // Gets a symbol.
                string? text = texts[0];
                // A missing symbol does not stop its pattern from being saved; each slot is
                // written on its own.
                if (!string.IsNullOrEmpty(text))
                {
                    var pair = new XElement("symbol");
                    pair.Add(new XAttribute("kind", name));
                    pair.Value = text;
                    symbolElement.Add(pair);
                }

                // Gets patterns.
                if (texts.Length < 2) continue;
                text = texts[1];
                if (string.IsNullOrEmpty(text)) continue;

                // Saves a pattern.
                var element = new XElement("pattern");
                element.Add(new XAttribute("kind", name));
                element.Value = text;
                patternElement.Add(element);
            }

            // Each wrapper is added only if it holds entries, so a set with patterns but no
            // symbols writes only the pattern element.
            if (symbolElement.Elements().Any()) root.Add(symbolElement);
            if (patternElement.Elements().Any()) root.Add(patternElement);
        }

        /// <summary>
        /// Gets the localised element.
        /// </summary>
        /// <param name="index">Element index.</param>
        /// <param name="value">Text index.</param>
        /// <returns>Localised text. <see langword="null"/> if value does not exist.</returns>
        private string? GetValue(int index, int value)
        {
            // Tries getting this element.
            if (index < 0 || index > this.Count - 1) return null;

            // Checks if this element has localised texts.
            if (this.Values[index].Value is not string[] texts) return null;

            // Checks if this element has a target localised element.
            if (texts.Length < value + 1) return null;

            // Gets a target localised element.
            return texts[value];
        }

        /// <summary>
        /// Gets localised texts in the target element.
        /// </summary>
        /// <param name="texts">The container to load texts.</param>
        /// <param name="element">XML element of target localised texts.</param>
        /// <param name="name">The name of symbols and patterns.</param>
        /// <param name="index">Element index.</param>
        private void GetValues(Dictionary<string, string[]> texts, XElement element, string name, int index)
        {
            // Only slots 0 and 1 exist in the two-element arrays, so other indices are refused
            // instead of overflowing.
            if (index < 0 || index > 1) return;

            foreach (var entry in element.Elements(name))
            {
                // Gets a name.
                var key = entry.Attribute("kind")?.Value;
                if (string.IsNullOrEmpty(key)) continue;

                // Gets the other pattern.
                var value = entry.Value;
                // Empty texts are skipped, leaving that slot null in the stored array.
                if (string.IsNullOrEmpty(value)) continue;

                // Stores patterns.
                if (!texts.TryGetValue(key, out var list))
                {
                    list = new string[2];
                    texts.Add(key, list);
                }
                // A repeated kind overwrites the same slot, so the last non-empty entry in the
                // document wins.
                list[index] = value;
            }
        }

        #endregion
    }
}
