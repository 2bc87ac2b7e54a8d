using System.Collections.Generic;

namespace Dranovel.Alletra.LocalizationTool.Data.Expression
{
    /// <summary>
    /// Number parts pattern.
    /// </summary>
    internal class NumberPartsPatterns : PatternsBase
    {
        #region Properties

        /// <summary>
        /// Gets the element name.
        /// </summary>
        protected override string Name { get; } = "numberpartspatterns";

        /// <summary>
        /// Gets the underlying data.
        /// </summary>
        protected override IReadOnlyList<DataSet> Values { get; } = new List<DataSet>
        {
            new("Zero", "Zero", true),
            new("One", "One", true),
            new("Two", "Two", true),
            new("Three", "Three", true),
            new("Four", "Four", true),
            new("Five", "Five", true),
            new("Six", "Six", true),
            new("Seven", "Seven", true),
            new("Eight", "Eight", true),
            new("Nine", "Nine", true),
            new("Decimal point (.)", "DecimalPoint", true),
            new("Exponential (E)", "Exponential", true),
            new("Group separator (,)", "GroupSeparator", true),
            new("Plus (+)", "Plus", true),
            new("Minus (-)", "Minus", true),
            new("Fraction (/)", "Fraction", true),
            new("Currency symbol", "Currency", true),
            new("Negative currency start \"(\"", "NegativeCurrencyStart", true),
            new("Negative currency end \")\"", "NegativeCurrencyEnd", true)
        };

        #endregion
    }
}
