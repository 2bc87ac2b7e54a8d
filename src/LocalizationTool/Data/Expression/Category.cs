using System.Collections.Generic;
using System.Xml.Linq;

namespace Dranovel.Alletra.LocalizationTool.Data.Expression
{
    /// <summary>
    /// Function category.
    /// </summary>
    internal class Category : DataSets, IDataElement
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Category"/> class.
        /// </summary>
        /// <param name="values">The list of the data set which has the function names.</param>
        public Category(IReadOnlyList<DataSet> values) : base(values) => this.Values = values; // to avoid warning (down below)

        #endregion

        #region Properties

        /// <summary>
        /// Gets the underlying data.
        /// </summary>
#pragma warning disable CS8604 // null warning
        protected override IReadOnlyList<DataSet> Values { get; }
#pragma warning restore CS8604

        #endregion

        #region Methods

        /// <summary>
        /// Loads function names from XML.
        /// </summary>
        /// <param name="root">XML element of function names.</param>
        public void Load(XElement? root)
        {
            // Sets all blank values.
            this.Clear();

            // Gets function elements.
            if (root == null) return;
            // Counts down the functions still unset so the scan can stop once every function in
            // this category has a value.
            var count = this.Count;
            foreach (var entry in root.Elements("function"))
            {
                // Gets the original pattern.
                var key = entry.Attribute("original")?.Value;
                // Every function element under the shared functions node is read by each category;
                // keys this category lacks just fail SetValue below.
                if (string.IsNullOrEmpty(key)) continue;

                // Gets the localized pattern.
                string? value = null;
                foreach (var pair in entry.Elements("local"))
                {
                    value = pair.Value;
                    // The first non-empty local wins; later local elements are ignored.
                    if (!string.IsNullOrEmpty(value)) break;
                }
                if (string.IsNullOrEmpty(value)) continue;

                // Tries setting the value.
                if (!this.SetValue(key.ToUpper(), value)) continue;

                // Checks if all values have been set.
                count--;
                // A duplicate original for a set function still counts down, so the loop can end
                // before a later distinct function is seen.
                if (count < 1) return;
            }
        }

        /// <summary>
        /// Saves function names to XML.
        /// </summary>
        /// <param name="root">XML element of function names.</param>
        public void Save(XElement? root)
        {
            if (root == null) return;

            for (int index = 0; index < this.Count; index++)
            {
                // Gets the name and the localized value.
                var pair = this[index];
                var value = pair.Value?.ToString();
                if (!string.IsNullOrEmpty(value))
                {
                    // Adds a function element.
                    var element = new XElement("function");
                    // Title is written as the original; categories are built with the upper-cased
                    // function name as their first argument.
                    element.Add(new XAttribute("original", pair.Title!));
                    element.Add(new XElement("local", value));
                    root.Add(element);
                }
            }
        }

        #endregion
    }
}
