using System.Collections.Generic;

namespace Dranovel.Alletra.LocalizationTool.Data.Expression
{
    /// <summary>
    /// Error symbols.
    /// </summary>
    internal class Errors : SymbolsBase
    {
        #region Properties

        /// <summary>
        /// Gets the element name.
        /// </summary>
        protected override string Normal { get; } = "errorsymbols";

        /// <summary>
        /// Gets the element name of the pattern.
        /// </summary>
        protected override string Pattern { get; } = "errorpatterns";

        /// <summary>
        /// Gets the underlying data.
        /// </summary>
        protected override IReadOnlyList<DataSet> Values { get; } = new List<DataSet>
        {
            new("#NUM!", "CalculationError"),
            new("#VALUE!", "TypeError"),
            new("#DIV/0!", "ZeroDivisionError"),
            new("#NAME?", "NameError"),
            new("#REF!", "ReferenceError"),
            new("#N/A", "NoAssignError"),
            new("#NULL!", "NullError")
        };

        #endregion
    }
}
