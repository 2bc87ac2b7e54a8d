using System.Collections.Generic;

namespace Dranovel.Alletra.LocalizationTool.Data.Format
{
    /// <summary>
    /// Specifier pattern.
    /// </summary>
    internal class Specifiers : SpecifiersBase
    {
        #region Properties

        /// <summary>
        /// Gets the element name.
        /// </summary>
        protected override string Name { get; } = "specifiers";

        /// <summary>
        /// Gets the underlying data.
        /// </summary>
        protected override IReadOnlyList<DataSet> Values { get; } = new List<DataSet>
        {
            // Number placeholder.
            new("0"),
            new("#"),
            new("?"),

            // Date placeholder.
            new("/"),

            // Percent placeholder.
            new("%"),

            // Exponential placeholder.
            new("e"),

            // Other symbols.
            new("+"),
            new("-"),
            new("."),
            new(","),
            new("@"),
            new(";"),
            new("\""),
            new("!"),
            new("*"),
            new("_")
        };

        #endregion
    }
}
