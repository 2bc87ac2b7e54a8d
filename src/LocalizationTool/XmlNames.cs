/*
 * Exposes two shared default objects: an ILocalization whose strings are all null and an
 * ITranslation that carries English text for menus, columns and function categories. Each is
 * created once when the static properties are first initialized and is returned as the same
 * instance afterwards. Nothing in the nested classes assigns their private setters, so every value
 * is either the initializer or null. The ILocalization properties here match those that Reference
 * maps to XML element names, since Reference lower-cases the same property names.
 */
using System;
using System.Collections.Generic;
using Dranovel.Alletra.Common;

namespace Dranovel.Alletra.LocalizationTool
{
    /// <summary>
    /// Names for XML elements used in the localization data.
    /// </summary>
    internal static class XmlNames
    {
        /// <summary>
        /// Gets the source of the localization.
        /// </summary>
        public static ILocalization Localization
        {
            // A get-only static auto-property, so every caller shares this one EmptyLocalization
            // instance.
            get;
        } = new EmptyLocalization();

        /// <summary>
        /// Gets the source of the translation.
        /// </summary>
        public static ITranslation Translation
        {
            // Like Localization, a single shared EmptyTranslation instance.
            get;
        } = new EmptyTranslation();

        /// <summary>
        /// No property has an initializer and no member calls the private setters, so every value
        /// on this object stays null.
        /// </summary>
        private class EmptyLocalization : ILocalization
        {
            /// <summary>
            /// The private setter makes the property read-only to callers while still satisfying
            /// the interface.
            /// </summary>
            public string AbsoluteReference
            {
                get;
                private set;
            }

            public string RelativeStart
            {
                get;
                private set;
            }

            public string RelativeEnd
            {
                get;
                private set;
            }

            /// <summary>
            /// The pattern properties are null as well; nothing here supplies an expression.
            /// </summary>
            public string AbsoluteReferencePattern
            {
                get;
                private set;
            }

            public string RelativeStartPattern
            {
                get;
                private set;
            }

            public string RelativeEndPattern
            {
                get;
                private set;
            }

            public string AlphabetPattern
            {
                get;
                private set;
            }

            public string RowPattern
            {
                get;
                private set;
            }

            public string ColumnPattern
            {
                get;
                private set;
            }

            public string SignedIntegerPattern
            {
                get;
                private set;
            }
        }

        /// <summary>
        /// Each text property starts from its initializer below. The private setters are never
        /// called inside the class, so the values stay fixed.
        /// </summary>
        private class EmptyTranslation : ITranslation
        {
            /// <summary>
            /// There is no initializer and no setter, so Functions is always null on this instance.
            /// </summary>
            public IReadOnlyDictionary<string, string> Functions
            {
                get;
            }

            #region Translation
            /// <summary>
            /// The column header texts "Value" and "Formula".
            /// </summary>
            public string ColumnValue
            {
                get;
                private set;
            } = "Value";

            public string ColumnFormula
            {
                get;
                private set;
            } = "Formula";

            #region TopMenu
            /// <summary>
            /// Top menu texts. MainMenuFile, MainMenuEdit and MainMenuOthers read as group
            /// headings; the rest are item labels.
            /// </summary>
            public string MainMenuFile
            {
                get;
                private set;
            } = "File";

            public string MainMenuOpen
            {
                get;
                private set;
            } = "Open";

            public string MainMenuSave
            {
                get;
                private set;
            } = "Save";

            public string MainMenuEdit
            {
                get;
                private set;
            } = "Edit";

            public string MainMenuUndo
            {
                get;
                private set;
            } = "Undo";

            public string MainMenuRedo
            {
                get;
                private set;
            } = "Redo";

            public string MainMenuClearAll
            {
                get;
                private set;
            } = "Clear all";

            public string MainMenuOthers
            {
                get;
                private set;
            } = "Others";

            public string MainMenuLanguage
            {
                get;
                private set;
            } = "Language";
            #endregion

            #region RowMenu
            /// <summary>
            /// Row context menu texts, from "Row" to "Background color".
            /// </summary>
            public string RowMenuRow
            {
                get;
                private set;
            } = "Row";

            public string RowMenuInsert
            {
                get;
                private set;
            } = "Insert";

            public string RowMenuRemove
            {
                get;
                private set;
            } = "Remove";

            public string RowMenuClipboard
            {
                get;
                private set;
            } = "Clipboard";

            public string RowMenuCut
            {
                get;
                private set;
            } = "Cut";

            public string RowMenuPaste
            {
                get;
                private set;
            } = "Paste";

            public string RowMenuCopy
            {
                get;
                private set;
            } = "Copy";

            public string RowMenuCopyValue
            {
                get;
                private set;
            } = "Copy value";

            public string RowMenuBackgroundColor
            {
                get;
                private set;
            } = "Background color";
            #endregion

            #region LanguageSelector
            /// <summary>
            /// Text for the OK button of the language selector.
            /// </summary>
            public string LanguageSelectorOk
            {
                get;
                private set;
            } = "OK";
            #endregion

            #region FunctionsPage
            /// <summary>
            /// Function category names. They are plain English words except the two below that span
            /// two lines.
            /// </summary>
            public string Database
            {
                get;
                private set;
            } = "Database";

            public string DateAndTime
            {
                get;
                private set;
            } = "Date/Time";

            public string Engineering
            {
                get;
                private set;
            } = "Engineering";

            public string Finance
            {
                get;
                private set;
            } = "Finance";

            public string Information
            {
                get;
                private set;
            } = "Information";

            public string Logic
            {
                get;
                private set;
            } = "Logic";

            /// <summary>
            /// Environment.NewLine splits the text into two lines, "Lookup" and "Reference". The
            /// line break follows the platform, which is CR LF on Windows.
            /// </summary>
            public string LookupReference
            {
                get;
                private set;
            } = "Lookup" + Environment.NewLine + "Reference";

            /// <summary>
            /// Also two lines, "Math" and "Trigonometry", joined by Environment.NewLine.
            /// </summary>
            public string Math
            {
                get;
                private set;
            } = "Math" + Environment.NewLine + "Trigonometry";

            public string Statistics
            {
                get;
                private set;
            } = "Statistics";

            public string Text
            {
                get;
                private set;
            } = "Text";

            /// <summary>
            /// The last category; the closing regions end the function page and the translation
            /// group.
            /// </summary>
            public string Web
            {
                get;
                private set;
            } = "Web";

            #endregion
            #endregion
        }
    }
}
