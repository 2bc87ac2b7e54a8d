/*
 * Holds the double-byte numeral tables DBNum1 to DBNum4 and reads and writes them under a
 * "doublebyteconverter" XML element. Each table is a Parts object with three groups: ten numerals,
 * three inner names keyed "10", "100" and "1000", and a list of outer names that can grow. Load
 * must replace and refill all four tables before their contents mean anything for a file. Save
 * writes back only strings that are not empty, each with an "index" attribute. Parts.Load uses
 * that index to put each string back in its slot, so a save followed by a load keeps the
 * positions.
 */
using System.Collections.Generic;
using System.Linq;
using Dranovel.Alletra.Common;
using System.Xml.Linq;

namespace Dranovel.Alletra.LocalizationTool.Data.Format
{
    /// <summary>
    /// Data for converting numbers to double-byte numerals (DBNum1 to DBNum4).
    /// </summary>
    internal class DoubleByteConverter : IDataElement
    {
        /// <summary>
        /// Loads data from the XML element.
        /// </summary>
        /// <param name="root">The XML element.</param>
        public void Load(XElement root)
        {
            // All four tables are replaced before anything is read, so a null root or a missing
            // "doublebyteconverter" element leaves them empty instead of keeping data from an
            // earlier file.
            DBNum1 = new Parts();
            DBNum2 = new Parts();
            DBNum3 = new Parts();
            DBNum4 = new Parts();

            // A null root turns into a null converter through ?. and ends the load early.
            var converter = root?.Element("doublebyteconverter");
            if (converter == null) return;

            // Parts.Load clears itself and returns on a null element, so a file that has only
            // "dbnum2" fills DBNum2 and leaves the other three empty.
            DBNum1.Load(converter.Element("dbnum1"));
            DBNum2.Load(converter.Element("dbnum2"));
            DBNum3.Load(converter.Element("dbnum3"));
            DBNum4.Load(converter.Element("dbnum4"));
        }

        /// <summary>
        /// Saves data to the XML element.
        /// </summary>
        /// <param name="root">The XML element.</param>
        public void Save(XElement root)
        {
            if (root == null) return;

            var converter = new XElement("doublebyteconverter");

            // Parts.Save adds child elements only for non-empty strings. The new element stays
            // empty when a table has nothing, and the IsEmpty check then drops it.
            var element = new XElement("dbnum1");
            DBNum1.Save(element);

            if (!element.IsEmpty)
                converter.Add(element);

            element = new XElement("dbnum2");
            DBNum2.Save(element);

            if (!element.IsEmpty)
                converter.Add(element);

            element = new XElement("dbnum3");
            DBNum3.Save(element);

            if (!element.IsEmpty)
                converter.Add(element);

            element = new XElement("dbnum4");
            DBNum4.Save(element);

            if (!element.IsEmpty)
                converter.Add(element);

            // When none of the four tables had data, no "doublebyteconverter" element is added to
            // root at all.
            if (converter.IsEmpty) return;

            root.Add(converter);
        }

        /// <summary>
        /// Gets the DBNum1 value.
        /// </summary>
        public Parts DBNum1
        {
            get;
            private set;
        } = new Parts();

        /// <summary>
        /// Gets the DBNum2 value.
        /// </summary>
        public Parts DBNum2
        {
            get;
            private set;
        } = new Parts();

        /// <summary>
        /// Gets the DBNum3 value.
        /// </summary>
        public Parts DBNum3
        {
            get;
            private set;
        } = new Parts();

        /// <summary>
        /// Gets the DBNum4 value.
        /// </summary>
        public Parts DBNum4
        {
            get;
            private set;
        } = new Parts();

        /// <summary>
        /// Parts of data for DBNum1 to DBNum4.
        /// </summary>
        public class Parts : IDataElement
        {
            /// <summary>
            /// Resets the strings.
            /// </summary>
            public void Clear()
            {
                // The numeral and inner-name lists have a fixed size, so their entries stay in
                // place and only each Value is reset to null. OuterNames has no fixed size and is
                // emptied.
                for (int i = 0; i < Numerals.Count; i++)
                    Numerals[i].Value = null;

                for (int i = 0; i < InnerNames.Count; i++)
                    InnerNames[i].Value = null;

                OuterNames.Clear();
            }

            /// <summary>
            /// Loads data from the XML element.
            /// </summary>
            /// <param name="root">The XML element.</param>
            public void Load(XElement root)
            {
                // Clear runs before the null check, so loading from a missing element still resets
                // the strings.
                Clear();

                if (root == null) return;

                // Numeral
                GetValues(Numerals, root.Element("numerals")?.Elements("numeral"));

                // InnerName
                GetValues(InnerNames, root.Element("innernames")?.Elements("innername"));

                // OuterName
                var elements = root.Element("outernames")?.Elements("outername");
                if (elements != null)
                {
                    foreach (var element in elements)
                    {
                        // A missing, empty or non-numeric index attribute skips the element.
                        var indexText = element.Attribute("index")?.Value;
                        if (!string.IsNullOrEmpty(indexText) && int.TryParse(indexText, out var index))
                        {
                            var text = element.Value;
                            // An empty outer name is skipped, which leaves a gap that the padding
                            // below fills with null.
                            if (string.IsNullOrEmpty(text)) continue;

                            // Pads with nulls until Count equals the index, so the text lands at
                            // that position. For example, indexes 0 and 2 produce ["a", null,
                            // "c"], which matches what SetValues writes back.
                            while (OuterNames.Count < index)
                                OuterNames.Add(null);

                            OuterNames.Add(text);
                        }
                    }
                }
            }

            /// <summary>
            /// Saves data to the XML element.
            /// </summary>
            /// <param name="root">The XML element.</param>
            public void Save(XElement root)
            {
                if (root == null) return;

                // A null Value stays null here, and SetValues skips it, so unset slots write no
                // element.
                var list = new List<string>(Numerals.Select(x => x.Value?.ToString()));
                SetValues(root, list, "numerals", "numeral");

                list = new List<string>(InnerNames.Select(x => x.Value?.ToString()));
                SetValues(root, list, "innernames", "innername");

                // OuterNames goes straight to SetValues. Its null gaps are skipped, and each
                // written item keeps its list position as its index.
                SetValues(root, OuterNames, "outernames", "outername");
            }

            private void GetValues(IReadOnlyList<DataSet> sets, IEnumerable<XElement> elements)
            {
                if (elements == null) return;

                foreach (var element in elements)
                {
                    var indexText = element.Attribute("index")?.Value;
                    // The index must fall inside the fixed list: 0 to 9 for Numerals and 0 to 2
                    // for InnerNames. An InnerNames index of 3 is ignored, and a repeated index
                    // overwrites the earlier value.
                    if (!string.IsNullOrEmpty(indexText) && int.TryParse(indexText, out var index) && index >= 0 && index <= sets.Count - 1)
                    {
                        var text = element.Value;
                        if (string.IsNullOrEmpty(text)) continue;

                        sets[index].Value = text;
                    }
                }
            }

            private void SetValues(XElement root, IList<string> texts, string parent, string name)
            {
                var element = new XElement(parent);
                // The index written is the list position i, not a running count of written items,
                // so skipped slots keep later items at their true positions.
                for (int i = 0; i < texts.Count; i++)
                {
                    var text = texts[i];
                    if (string.IsNullOrEmpty(text)) continue;

                    var numeral = new XElement(name);
                    numeral.Add(new XAttribute("index", i.ToString()));
                    numeral.Value = text;
                    element.Add(numeral);
                }

                // A group with no non-empty strings adds no parent element to root.
                if (!element.Elements().Any()) return;

                root.Add(element);
            }

            /// <summary>
            /// Gets the Numeral
            /// </summary>
            public IReadOnlyList<DataSet> Numerals
            {
                // Ten entries keyed "0" to "9"; GetValues matches XML indexes 0 to 9 against them
                // by position.
                get;
            } = new List<DataSet>(10)
            {
                new("0"),
                new("1"),
                new("2"),
                new("3"),
                new("4"),
                new("5"),
                new("6"),
                new("7"),
                new("8"),
                new("9"),
            };

            /// <summary>
            /// Gets the InnerName.
            /// </summary>
            public IReadOnlyList<DataSet> InnerNames
            {
                // Three entries keyed "10", "100" and "1000", which are indexes 0 to 2 in the XML.
                get;
            } = new List<DataSet>(3)
            {
                new("10"),
                new("100"),
                new("1000"),
            };

            /// <summary>
            /// Gets the OuterName.
            /// </summary>
            public List<string> OuterNames
            {
                get;
            } = new List<string>();
        }
    }
}
