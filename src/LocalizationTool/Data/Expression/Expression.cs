using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Dranovel.Alletra.LocalizationTool.Data.Expression
{
    /// <summary>
    /// Expression localization information.
    /// </summary>
    internal class Expression : IDataElement
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Expression"/> class.
        /// </summary>
        public Expression()
        {
            // Each category gets its own Category built from a fresh list, so categories never
            // share DataSet instances.
            var list = new List<KeyValuePair<string, DataSets?>>();

            // Adds functions.
            foreach (var category in Expression.Categories)
            {
                // Sets functions.
                var functions = new List<DataSet>();
                for (int index = 0; index < category.Value.Count; index++)
                {
                    // Function names are upper-cased here; Category.Load upper-cases XML keys to
                    // match.
                    functions.Add(new(category.Value[index].ToUpper(), null!));
                }

                // Sets the category.
                list.Add(new(category.Key, new Category(functions)));
            }
            // Categories are ordered by name, independent of the order in the functions resource.
            list.Sort((x, y) => string.Compare(x.Key, y.Key));

            // Sets categories.
            this.Functions = list;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the imaginary units.
        /// </summary>
        public ImaginaryUnits ImaginaryUnits { get; } = new();

        /// <summary>
        /// Gets the list of the name and the function names.
        /// </summary>
        public IReadOnlyList<KeyValuePair<string, DataSets?>> Functions { get; }

        /// <summary>
        /// Gets the dictionary of the name of function name category and
        /// the name of function names.
        /// </summary>
        public static IReadOnlyDictionary<string, IReadOnlyList<string>> Categories { get; } = Expression.CreateCategories();

        /// <summary>
        /// Gets the symbols.
        /// </summary>
        public Symbols Symbols { get; } = new();

        /// <summary>
        /// Gets the number parts patterns.
        /// </summary>
        public NumberPartsPatterns NumberPartsPatterns { get; } = new();

        /// <summary>
        /// Gets the error symbols.
        /// </summary>
        public Errors Errors { get; } = new();

        /// <summary>
        /// Gets the condition patterns.
        /// </summary>
        public ConditionPatterns ConditionPatterns { get; } = new();

        /// <summary>
        /// Gets the ASCII pattern.
        /// </summary>
        public Ascii Ascii { get; } = new();

        /// <summary>
        /// Gets the DBCS pattern.
        /// </summary>
        public Dbcs Dbcs { get; } = new();

        #endregion

        #region Methods

        /// <summary>
        /// Loads expression localization information from XML.
        /// </summary>
        /// <param name="root">XML elements in expression localization information.</param>
        public void Load(XElement? root)
        {
            // Gets the expression localization information element.
            var element = root?.Element("expression");
            // With no expression element nothing is cleared, so all parts keep their current
            // values.
            if (element == null) return;

            // Loads imaginary units.
            this.ImaginaryUnits.Load(element);

            // Loads functions.
            var functions = element.Element("functions");
            // Every category reads the same functions element; each picks out only the functions
            // it owns. Without a functions element categories are not cleared.
            if (functions != null)
            {
                for (int index = 0; index < this.Functions.Count; index++)
                {
                    (this.Functions[index].Value as Category)?.Load(functions);
                }
            }

            // Loads symbols.
            this.Symbols.Load(element);

            // Loads number parts patterns.
            this.NumberPartsPatterns.Load(element);

            // Loads errors.
            this.Errors.Load(element);

            // Loads condition patterns.
            this.ConditionPatterns.Load(element);

            // Loads ascii.
            this.Ascii.Load(element);

            // Loads dbcs.
            this.Dbcs.Load(element);
        }

        /// <summary>
        /// Saves the expression localization information to XML.
        /// </summary>
        /// <param name="root">The target XML element.</param>
        public void Save(XElement? root)
        {
            if (root == null) return;

            var element = new XElement("expression");

            // Saves imaginary units.
            this.ImaginaryUnits.Save(element);

            // Saves functions.
            var functions = new XElement("functions");
            for (int index = 0; index < this.Functions.Count; index++)
            {
                var pair = this.Functions[index];
                (pair.Value as Category)?.Save(functions);
            }
            // The functions node is added only if some category wrote a function, keeping empty
            // wrappers out of the output.
            if (functions.Elements().Any()) element.Add(functions);

            // Saves symbols.
            this.Symbols.Save(element);

            // Saves number parts patterns.
            this.NumberPartsPatterns.Save(element);

            // Saves errors.
            this.Errors.Save(element);

            // Saves condition patterns.
            this.ConditionPatterns.Save(element);

            // Saves ascii.
            this.Ascii.Save(element);

            // Saves dbcs.
            this.Dbcs.Save(element);

            // As with format, the expression element is attached only when at least one child
            // produced output.
            if (element.Elements().Any()) root.Add(element);
        }

        /// <summary>
        /// Creates function name categories.
        /// </summary>
        /// <returns>The dictionary of the name of function name category and
        /// the name of function names.</returns>
        private static IReadOnlyDictionary<string, IReadOnlyList<string>> CreateCategories()
        {
            var dict = new Dictionary<string, IReadOnlyList<string>>();

            // Gets categories.
            var root = XDocument.Parse(Properties.Resources.functions).Root!;
            // Each child of the resource root is one category; its name attribute must exist, or
            // the null-forgiving access throws.
            foreach (var category in root.Elements())
            {
                // Gets functions.
                var functions = new List<string>();
                foreach (var function in category.Elements())
                {
                    // Function element text is taken as-is here; upper-casing happens in the
                    // constructor.
                    functions.Add(function.Value);
                }

                // Adds categories.
                dict.Add(category.Attribute("name")!.Value, functions.AsReadOnly());
            }

            return dict;
        }

        #endregion
    }
}
