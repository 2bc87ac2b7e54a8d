using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Dranovel.Alletra.Common;

namespace Dranovel.Alletra.LocalizationTool.Data.Display
{
    /// <summary>
    /// Fixed list of UI labels, where each title is shown in the grid and each lower-cased name is
    /// the XML element name.
    /// </summary>
    internal class Labels : DataSets, IDataElement
    {
        protected override IReadOnlyList<DataSet> Values { get; } = new List<DataSet>()
        {
            new DataSet("Value column", "ColumnValue".ToLower()),
            new DataSet("Formula column", "ColumnFormula".ToLower()),
            new DataSet("File in main menu", "MainMenuFile".ToLower()),
            new DataSet("Open in main menu", "MainMenuOpen".ToLower()),
            new DataSet("Save in main menu", "MainMenuSave".ToLower()),
            new DataSet("Edit in main menu", "MainMenuEdit".ToLower()),
            new DataSet("Undo in main menu", "MainMenuUndo".ToLower()),
            new DataSet("Redo in main menu", "MainMenuRedo".ToLower()),
            new DataSet("Clear all in main menu", "MainMenuClearAll".ToLower()),
            new DataSet("Others in main menu", "MainMenuOthers".ToLower()),
            new DataSet("Language in main menu", "MainMenuLanguage".ToLower()),
            new DataSet("Row in row menu", "RowMenuRow".ToLower()),
            new DataSet("Insert in row menu", "RowMenuInsert".ToLower()),
            new DataSet("Remove in row menu", "RowMenuRemove".ToLower()),
            new DataSet("Clipboard in row menu", "RowMenuClipboard".ToLower()),
            new DataSet("Cut in row menu", "RowMenuCut".ToLower()),
            new DataSet("Paste in row menu", "RowMenuPaste".ToLower()),
            new DataSet("Copy in row menu", "RowMenuCopy".ToLower()),
            new DataSet("Copy value in row menu", "RowMenuCopyValue".ToLower()),
            new DataSet("Background color in row menu", "RowMenuBackgroundColor".ToLower()),
            new DataSet("OK in language selector", "LanguageSelectorOk".ToLower()),
            new DataSet("Database in function selector", "Database".ToLower()),
            new DataSet("Date/Time in function selector", "DateAndTime".ToLower()),
            new DataSet("Engineering in function selector", "Engineering".ToLower()),
            new DataSet("Finance in function selector", "Finance".ToLower()),
            new DataSet("Information in function selector", "Information".ToLower()),
            new DataSet("Logic in function selector", "Logic".ToLower()),
            new DataSet("Lookup/Reference in function selector", "LookupReference".ToLower()),
            new DataSet("Math/Trigonometry in function selector", "Math".ToLower()),
            new DataSet("Statistics in function selector", "Statistics".ToLower()),
            new DataSet("Text in function selector", "Text".ToLower()),
            new DataSet("Web in function selector", "Web".ToLower()),
        };

        public Labels()
        {
            // There must be exactly one label per ITranslation property minus one, or construction
            // throws. A property added to ITranslation without a matching entry here stops the
            // tool from starting.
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

            // Elements are matched by local name, and unknown names are skipped.
            foreach (var element in root.Elements())
            {
                var name = element.Name.LocalName;
                // An empty name ends the whole load, not just this element.
                if (string.IsNullOrEmpty(name))
                {
                    return;
                }
                var set = this[name];
                if (set != null)
                {
                    var text = element.Value;
                    // Empty text is stored as null, so it counts as untranslated and Save skips
                    // it.
                    if (text == string.Empty)
                    {
                        text = null;
                    }
                    set.Value = text;
                }
            }
        }

        /// <summary>
        /// root is used without a null check, so a null root throws on the first label that has
        /// text.
        /// </summary>
        public void Save(XElement? root)
        {
            for (var index = 0; index < this.Count; index++)
            {
                var data = this[index];
                var text = data.Value?.ToString();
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
