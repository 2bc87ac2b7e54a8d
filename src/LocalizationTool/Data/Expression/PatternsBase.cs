using System.Linq;
using System.Xml.Linq;

namespace Dranovel.Alletra.LocalizationTool.Data.Expression
{
    /// <summary>
    /// Patterns.
    /// </summary>
    internal abstract class PatternsBase : DataSets, IDataElement
    {
        #region Properties

        /// <summary>
        /// Gets the element name.
        /// </summary>
        protected abstract string Name { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Loads patterns from XML.
        /// </summary>
        /// <param name="root">XML element of patterns.</param>
        public void Load(XElement? root)
        {
            // Clearing comes first, so a missing patterns element resets every pattern.
            this.Clear();

            // Gets the patterns elements.
            var element = root?.Element(Name);
            if (element == null) return;

            // Gets the pattern elements.
            foreach (var entry in element.Elements("pattern"))
            {
                // Gets the pattern kind.
                var key = entry.Attribute("kind")?.Value;
                // The kind attribute is matched against the fixed entries; unknown kinds are
                // dropped, never added.
                if (string.IsNullOrEmpty(key)) continue;

                // Gets a pattern.
                var value = entry.Value;
                // An empty pattern leaves the cleared value rather than storing an empty string.
                if (string.IsNullOrEmpty(value)) continue;

                // Finds the target pattern.
                var target = this[key];
                if (target == null) continue;

                // Sets a localized pattern.
                target.Value = value;
            }
        }

        /// <summary>
        /// Saves patterns to XML.
        /// </summary>
        /// <param name="root">XML element of patterns.</param>
        public void Save(XElement? root)
        {
            if (root == null) return;

            var element = new XElement(Name);

            // Saves each pattern.
            for (int index = 0; index < this.Count; index++)
            {
                var set = this[index];

                // Gets the pattern kind.
                var key = set.Name;
                // Unlike the specifiers, entries without a Name are skipped with no fallback to
                // Title.
                if (string.IsNullOrEmpty(key)) continue;

                var value = set.Value?.ToString();
                if (!string.IsNullOrEmpty(value))
                {
                    var pair = new XElement("pattern");
                    pair.Add(new XAttribute("kind", key));
                    // The pattern text is the element's own text, matching how Load reads
                    // entry.Value.
                    pair.Value = value;
                    element.Add(pair);
                }
            }

            if (element.Elements().Any()) root.Add(element);
        }

        #endregion
    }
}
