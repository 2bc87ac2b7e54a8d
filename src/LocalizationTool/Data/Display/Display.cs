/*
 * Gathers everything written under the "display" element: the Labels set and one Category per
 * entry of Expression.Categories, kept in that order with function names upper-cased. Load and
 * Save pass a single shared "functions" element to every category. Save writes "display" only when
 * it has at least one child.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Dranovel.Alletra.Common;
using Dranovel.Alletra.LocalizationTool.Data.Expression;

namespace Dranovel.Alletra.LocalizationTool.Data.Display
{
    internal class Display : IDataElement
    {
        public DataSets Labels { get; } = new Labels();

        public Display()
        {
            var categories = new List<KeyValuePair<string, DataSets>>();
            foreach (var category in Expression.Expression.Categories)
            {
                var functions = new List<DataSet>();
                for (var i = 0; i < category.Value.Count; i++)
                {
                    // Each function starts with a null value until Load fills it.
                    functions.Add(new DataSet(category.Value[i].ToUpper(), null));
                }
                categories.Add(new KeyValuePair<string, DataSets>(category.Key, new Category(functions)));
            }
            this.Functions = categories;
        }

        public IReadOnlyList<KeyValuePair<string, DataSets>> Functions { get; }

        public void Load(XElement? root)
        {
            var display = root?.Element("display");
            if (display == null)
            {
                return;
            }

            (Labels as Labels)?.Load(display);

            // Labels are loaded before this check, so a file without a "functions" element still
            // loads its labels.
            var functions = display.Element(nameof(ITranslation.Functions).ToLower());
            if (functions == null)
            {
                return;
            }

            for(var i = 0; i < Functions.Count; i++)
            {
                (Functions[i].Value as Category)?.Load(functions);
            }
        }

        public void Save(XElement? root)
        {
            if (root == null)
            {
                return;
            }

            var display = new XElement("display");
            (Labels as Labels)?.Save(display);
            var functions = new XElement(nameof(ITranslation.Functions).ToLower());
            for (var i = 0; i < Functions.Count; i++)
            {
                var pair = Functions[i];
                (pair.Value as Category)?.Save(functions);
            }
            // An empty "functions" element is never written.
            if (functions.Elements().Any()) display.Add(functions);
            // A display element with no labels and no functions is not added to root.
            if (display.Elements().Any()) root.Add(display);
        }
    }
}
