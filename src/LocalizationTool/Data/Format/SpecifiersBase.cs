using System.Linq;
using System.Xml.Linq;

namespace Dranovel.Alletra.LocalizationTool.Data.Format
{
    /// <summary>
    /// Specifier pattern.
    /// </summary>
    internal abstract class SpecifiersBase : DataSets, IDataElement
    {
        #region Properties

        /// <summary>
        /// Gets the element name.
        /// </summary>
        protected abstract string Name { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Loads specifiers from XML.
        /// </summary>
        /// <param name="root">XML element of specifiers.</param>
        public void Load(XElement? root)
        {
            // Clearing happens before the element lookup, so a missing specifiers element resets
            // all values rather than keeping old ones.
            this.Clear();

            // Gets the specifiers elements.
            var element = root?.Element(Name);
            if (element == null) return;

            // Gets the specifier elements.
            foreach (var entry in element.Elements("specifier"))
            {
                // Gets the original pattern.
                var key = entry.Attribute("original")?.Value;
                if (string.IsNullOrEmpty(key)) continue;

                // Finds the target pattern.
                var target = this[key];
                // Originals not in the fixed specifier list are dropped; loading never adds new
                // specifiers.
                if (target == null) continue;

                // Sets a localized pattern.
                var value = entry.Value;
                // An empty localized value leaves the cleared value in place, so it reads the same
                // as an absent entry.
                if (string.IsNullOrEmpty(value)) continue;
                target.Value = value;
            }
        }

        /// <summary>
        /// Saves specifiers to XML.
        /// </summary>
        /// <param name="root">XML element of specifiers.</param>
        public void Save(XElement? root)
        {
            if (root == null) return;

            var element = new XElement(Name);

            // Saves each specifier.
            for (int index = 0; index < this.Count; index++)
            {
                var set = this[index];

                // Sets an original pattern.
                var key = set.Name;
                // The Name is used as the original key, falling back to Title; an entry with
                // neither is not written.
                if (string.IsNullOrEmpty(key))
                {
                    key = set.Title;
                    if (string.IsNullOrEmpty(key)) continue;
                }

                var value = set.Value?.ToString();
                if (!string.IsNullOrEmpty(value))
                {
                    var pair = new XElement("specifier");
                    pair.Add(new XAttribute("original", key));
                    // Saving writes the localized text as a child local element, while Load reads
                    // the whole entry text, which for this shape equals the local element's text.
                    pair.Add(new XElement("local", value));
                    element.Add(pair);
                }
            }

            if (element.Elements().Any()) root.Add(element);
        }

        #endregion
    }
}
