/*
 * Holds one function category's DataSets, whose titles are upper-case function names, and loads or
 * saves their values as "function" elements that each carry a "name" attribute. Every category
 * reads and writes the same parent element, so each one picks out only the elements whose names
 * match its own titles.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Dranovel.Alletra.Common;

namespace Dranovel.Alletra.LocalizationTool.Data.Display
{
    internal class Category : DataSets, IDataElement
    {
        public Category(IReadOnlyList<DataSet> values) : base(values)
        {
            Values = values;
        }

        protected override IReadOnlyList<DataSet> Values { get; }

        public void Load(XElement? root)
        {
            Clear();
            if (root == null)
            {
                return;
            }

            // This counts down once for each element that SetValue accepts. For example, with 3
            // functions, loading stops after the third match, and any later elements are ignored.
            var numberOfElement = this.Count;
            foreach (var element in root.Elements())
            {
                var text = element.Value;
                if (text == string.Empty)
                {
                    text = null;
                }

                // The attribute is upper-cased to match the upper-case titles, and an empty
                // element value is stored as null.
                if (SetValue(element.Attribute("name")?.Value?.ToUpper(), text))
                {
                    numberOfElement--;
                    if (numberOfElement < 1)
                    {
                        return;
                    }
                }
            }
        }

        public void Save(XElement? root)
        {
            if (root == null)
            {
                return;
            }

            for (var index = 0; index < this.Count; index++)
            {
                var data = this[index];
                // Sets with a null or empty value are not written, so only translated functions
                // reach the file.
                var text = data.Value?.ToString();
                if (string.IsNullOrEmpty(text) == false)
                {
                    var element = new XElement("function");
                    element.Add(new XAttribute("name", data.Title));
                    element.Value = text;
                    root.Add(element);
                }
            }
        }
    }
}
