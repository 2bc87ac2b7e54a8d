/*
 * Declares read-only contracts for language-specific data. ILocalization supplies strings for
 * absolute and relative references, together with regular expression pattern strings. ITranslation
 * supplies interface captions, function category names and a function name table.
 */
using System.Collections.Generic;

namespace Dranovel.Alletra.Common
{
    /// <summary>
    /// Each Pattern property is a plain string rather than a compiled Regex, so implementers only
    /// return the pattern text.
    /// </summary>
    public interface ILocalization
    {
        string AbsoluteReference { get; }
        string RelativeStart { get; }
        string RelativeEnd { get; }
        string AbsoluteReferencePattern { get; }
        string RelativeStartPattern { get; }
        string RelativeEndPattern { get; }
        string AlphabetPattern { get; }
        string RowPattern { get; }
        string ColumnPattern { get; }
        string SignedIntegerPattern { get; }
    }

    /// <summary>
    /// Covers captions for the main menu, the row menu and the language selector, plus names of
    /// function categories.
    /// </summary>
    public interface ITranslation
    {
        string ColumnValue { get; }
        string ColumnFormula { get; }
        string MainMenuFile { get; }
        string MainMenuOpen { get; }
        string MainMenuSave { get; }
        string MainMenuEdit { get; }
        string MainMenuUndo { get; }
        string MainMenuRedo { get; }
        string MainMenuClearAll { get; }
        string MainMenuOthers { get; }
        string MainMenuLanguage { get; }
        string RowMenuRow { get; }
        string RowMenuInsert { get; }
        string RowMenuRemove { get; }
        string RowMenuClipboard { get; }
        string RowMenuCut { get; }
        string RowMenuCopy { get; }
        string RowMenuCopyValue { get; }
        string RowMenuPaste { get; }
        string RowMenuBackgroundColor { get; }
        string LanguageSelectorOk { get; }
        string Database { get; }
        string DateAndTime { get; }
        string Engineering { get; }
        string Finance { get; }
        string Information { get; }
        string Logic { get; }
        string LookupReference { get; }
        string Math { get; }
        string Statistics { get; }
        string Text { get; }
        string Web { get; }
        /// <summary>
        /// Read-only through this interface: callers can look up entries but cannot add or change
        /// them.
        /// </summary>
        IReadOnlyDictionary<string, string> Functions { get; }
    }
}
