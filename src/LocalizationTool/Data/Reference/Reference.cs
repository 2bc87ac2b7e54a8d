/*
 * Backs the reference tab with one DataSet per ILocalization property and reads and writes them as
 * children of a "reference" XML element. Each child element is named after the lower-cased
 * property name. The constructor checks that the list and the interface have the same number of
 * entries. Load clears the values first and then copies in each non-empty child value. Save writes
 * only the values that are not empty and skips the parent element when there are none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Dranovel.Alletra.Common;

namespace Dranovel.Alletra.LocalizationTool.Data.Reference
{
    /// <summary>
    /// Data for the reference tab.
    /// </summary>
    internal class Reference : DataSets, IDataElement
    {
        /// <seealso cref="DataSets.Values"/>
        protected override IReadOnlyList<DataSet> Values
        {
            // Element names come from nameof and then ToLower, so ILocalization.AbsoluteReference
            // gives "absolutereference". A rename on the interface therefore changes the XML name.
            get;
        } = new List<DataSet>()
        {
            new DataSet(
                "\"$\" that indicates absolute reference in A1 style.",
                nameof(ILocalization.AbsoluteReference).ToLower()),

            new DataSet(
                "Regular expression for \"$\" used in A1 style.",
                nameof(ILocalization.AbsoluteReferencePattern).ToLower(),
                true),

            new DataSet(
                "\"[\" used in R1C1 style.",
                nameof(ILocalization.RelativeStart).ToLower()),

            new DataSet(
                "Regular expression for \"[\" used in R1C1 style.",
                nameof(ILocalization.RelativeStartPattern).ToLower(),
                true),

            new DataSet(
                "\"]\" used in R1C1 style.",
                nameof(ILocalization.RelativeEnd).ToLower()),

            new DataSet(
                "Regular expression for \"]\" used in R1C1 style.",
                nameof(ILocalization.RelativeEndPattern).ToLower(),
                true),

            new DataSet(
                "Regular expression for alphabet.",
                nameof(ILocalization.AlphabetPattern).ToLower(),
                true),

            new DataSet(
                "Regular expression for \"R\" in R1C1 style.",
                nameof(ILocalization.RowPattern).ToLower(),
                true),

            new DataSet(
                "Regular expression for \"C\" in R1C1 style.",
                nameof(ILocalization.ColumnPattern).ToLower(),
                true),

            new DataSet(
                "Regular expression for signed integer.",
                nameof(ILocalization.SignedIntegerPattern).ToLower(),
                true),
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="Reference"/> class.
        /// </summary>
        /// <exception cref="Exception">
        /// The number of XML elements for the reference setting is wrong.
        /// </exception>
        public Reference()
        {
            // Counts the public properties of ILocalization against the ten entries above, so
            // adding a property to the interface without adding a DataSet here makes construction
            // throw.
            if (Values.Count != typeof(ILocalization).GetProperties().Length)
                throw new Exception("The number of XML element names");
        }

        /// <summary>
        /// Loads data from the XML element.
        /// </summary>
        /// <param name="root">The XML element.</param>
        public void Load(XElement root)
        {
            // Clear runs before the null checks, so a null root or a missing "reference" element
            // still resets the values.
            Clear();
            
            var reference = root?.Element("reference");
            if (reference == null) return;

            for (int i = 0; i < Count; i++)
            {
                var set = this[i];
                // Each set is looked up by its own Name. A missing element or an empty value keeps
                // whatever Clear left.
                var value = reference.Element(set.Name)?.Value;
                if (!string.IsNullOrEmpty(value))
                    set.Value = value;
            }
        }

        /// <summary>
        /// Saves data to the XML element.
        /// </summary>
        /// <param name="root">The XML element.</param>
        public void Save(XElement root)
        {
            if (root == null) return;

            var reference = new XElement("reference");

            for (int i = 0; i < Count; i++)
            {
                var set = this[i];
                var value = set.Value?.ToString();
                // Null values and values whose string form is empty are left out, so they do not
                // come back on the next Load.
                if (!string.IsNullOrEmpty(value))
                    reference.Add(new XElement(set.Name, value));
            }

            // Nothing to write means no "reference" element, which matches Load treating a missing
            // element as empty.
            if (!reference.Elements().Any()) return;

            root.Add(reference);
        }
    }
}
