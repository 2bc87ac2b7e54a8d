/*
 * Holds the fixed list of UI labels to translate, one DataSet each, and loads and saves their
 * values as child elements named after each set. The constructor checks that the list has exactly
 * one entry fewer than ITranslation has properties. Loading clears every value first, then fills
 * each set whose name matches an element. Saving writes only sets that have text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Dranovel.Alletra.Common;

namespace Dranovel.Alletra.LocalizationTool.Data.Display
{
    internal class Labels : DataSets, IDataElement
    {
        /// <summary>
        /// Each entry pairs a readable caption with the lower-cased name of an ITranslation member,
        /// for example "columnvalue" for ColumnValue.
        /// </summary>
        protected override IReadOnlyList<DataSet> Values { get; } = new List<DataSet>()
        {
            new DataSet("Value column", nameof(ITranslation.ColumnValue).ToLower()),
            new DataSet("Formula column", nameof(ITranslation.ColumnFormula).ToLower()),
            new DataSet("File in main menu", nameof(ITranslation.MainMenuFile).ToLower()),
            new DataSet("Open in main menu", nameof(ITranslation.MainMenuOpen).ToLower()),
            new DataSet("Save in main menu", nameof(ITranslation.MainMenuSave).ToLower()),
            new DataSet("Edit in main menu", nameof(ITranslation.MainMenuEdit).ToLower()),
            new DataSet("Undo in main menu", nameof(ITranslation.MainMenuUndo).ToLower()),
            new DataSet("Redo in main menu", nameof(ITranslation.MainMenuRedo).ToLower()),
            new DataSet("Clear all in main menu", nameof(ITranslation.MainMenuClearAll).ToLower()),
            new DataSet("Others in main menu", nameof(ITranslation.MainMenuOthers).ToLower()),
            new DataSet("Language in main menu", nameof(ITranslation.MainMenuLanguage).ToLower()),
            new DataSet("Row in row menu", nameof(ITranslation.RowMenuRow).ToLower()),
            new DataSet("Insert in row menu", nameof(ITranslation.RowMenuInsert).ToLower()),
            new DataSet("Remove in row menu", nameof(ITranslation.RowMenuRemove).ToLower()),
            new DataSet("Clipboard in row menu", nameof(ITranslation.RowMenuClipboard).ToLower()),
            new DataSet("Cut in row menu", nameof(ITranslation.RowMenuCut).ToLower()),
            new DataSet("Paste in row menu", nameof(ITranslation.RowMenuPaste).ToLower()),
            new DataSet("Copy in row menu", nameof(ITranslation.RowMenuCopy).ToLower()),
            new DataSet("Copy value in row menu", nameof(ITranslation.RowMenuCopyValue).ToLower()),
            new DataSet("Background color in row menu", nameof(ITranslation.RowMenuBackgroundColor).ToLower()),
            new DataSet("OK in language selector", nameof(ITranslation.LanguageSelectorOk).ToLower()),
            new DataSet("Database in function selector", nameof(ITranslation.Database).ToLower()),
            new DataSet("Date/Time in function selector", nameof(ITranslation.DateAndTime).ToLower()),
            new DataSet("Engineering in function selector", nameof(ITranslation.Engineering).ToLower()),
            new DataSet("Finance in function selector", nameof(ITranslation.Finance).ToLower()),
            new DataSet("Information in function selector", nameof(ITranslation.Information).ToLower()),
            new DataSet("Logic in function selector", nameof(ITranslation.Logic).ToLower()),
            new DataSet("Lookup/Reference in function selector", nameof(ITranslation.LookupReference).ToLower()),
            new DataSet("Math/Trigonometry in function selector", nameof(ITranslation.Math).ToLower()),
            new DataSet("Statistics in function selector", nameof(ITranslation.Statistics).ToLower()),
            new DataSet("Text in function selector", nameof(ITranslation.Text).ToLower()),
            new DataSet("Web in function selector", nameof(ITranslation.Web).ToLower()),
        };

        public Labels()
        {
            // The list must have exactly one entry fewer than the public properties of
            // ITranslation. Adding a property to the interface without a matching entry here makes
            // construction throw.
            if (Values.Count != typeof(ITranslation).GetProperties().Length - 1)
            {
                throw new Exception("The number of XML element names");
            }
        }

        public void Load(XElement? root)
        {
            Clear();
            if (root == null)
            {
                return;
            }

            // Elements whose names match no set are skipped, and an empty element value is stored
            // as null.
            foreach (var element in root.Elements())
            {
                var name = element.Name.LocalName;
                if (string.IsNullOrEmpty(name))
                {
                    // An element with an empty local name ends the whole load, leaving any later
                    // elements unread.
                    return;
                }
                var set = this[name];
                if (set != null)
                {
                    var text = element.Value;
                    if (text == string.Empty)
                    {
                        text = null;
                    }
                    set.Value = text;
                }
            }
        }

        public void Save(XElement? root)
        {
            for (var index = 0; index < this.Count; index++)
            {
                var data = this[index];
                var text = data.Value?.ToString();
                // Sets with a null or empty value produce no element, so a reload leaves them null
                // after Clear.
                if (string.IsNullOrEmpty(text) == false)
                {
                    var element = new XElement(data.Name);
                    element.Value = text;
                    root.Add(element);
                }
            }
        }
    }
}
