using System.Collections.Generic;

namespace Dranovel.Alletra.LocalizationTool.Data.Expression
{
    /// <summary>
    /// Data set of symbols.
    /// </summary>
    internal class Symbols : SymbolsBase
    {
        #region Properties

        /// <summary>
        /// Gets the element name.
        /// </summary>
        protected override string Normal { get; } = "symbols";

        /// <summary>
        /// Gets the element name of the pattern.
        /// </summary>
        protected override string Pattern { get; } = "symbolpatterns";

        /// <summary>
        /// Gets the underlying data.
        /// </summary>
        protected override IReadOnlyList<DataSet> Values { get; } = new List<DataSet>
        {
            new("Addition (+)", "Addition"),
            new("Subtraction (-)", "Subtraction"),
            new("Multiplication (*)", "Multiplication"),
            new("Division (/)", "Division"),
            new("Power (^)", "Power"),
            new("Unary plus (+)", "UnaryPlus"),
            new("Unary minus (-)", "UnaryMinus"),
            new("Percent (%)", "Percent"),
            new("Equal to (=)", "EqualTo"),
            new("Not equal to (<>)", "NotEqualTo"),
            new("Greater than (>)", "GreaterThan"),
            new("Less than (<)", "LessThan"),
            new("Greater than or equal to (>=)", "GreaterThanOrEqualTo"),
            new("Less than or equal to (<=)", "LessThanOrEqualTo"),
            new("Concatenation (&)", "Concatenation"),
            new("Range creator (:)", "RangeCreator"),
            new("Range AND ( )", "RangeAnd"),
            new("Range OR (,)", "RangeOr"),
            new("Parameter start of function \"(\"", "ParameterStart"),
            new("Parameter end of function \")\"", "ParameterEnd"),
            new("Parameter separator (,)", "ParameterSeparator"),
            new("Open parenthesis \"(\"", "OpenParenthesis"),
            new("Close parenthesis \")\"", "CloseParenthesis"),
            new("Array start ({)", "ArrayStart"),
            new("Array end (})", "ArrayEnd"),
            new("Row separator (;)", "RowSeparator"),
            new("Column separator (,)", "ColumnSeparator"),
            new("String specifier (\")", "StringSpecifier"),
            new("Sheet specifier (')", "SheetSpecifier"),
            new("Sheet separator (!)", "SheetSeparator"),
            new("True (TRUE)", "True"),
            new("False (FALSE)", "False")
        };

        #endregion
    }
}
