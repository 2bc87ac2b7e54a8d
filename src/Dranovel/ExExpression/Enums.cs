/*
 * Declares enumerations for the operators and punctuation of formula expressions, the parts of a
 * written number, and the kinds of calculation error.
 */
namespace Dranovel.ExExpression
{
    public enum Symbol
    {
        Addition,
        Subtraction,
        Multiplication,
        Division,
        Power,
        UnaryPlus,
        UnaryMinus,
        Percent,
        EqualTo,
        NotEqualTo,
        GreaterThan,
        LessThan,
        GreaterThanOrEqualTo,
        LessThanOrEqualTo,
        Concatenation,
        RangeCreator,
        RangeAnd,
        RangeOr,
        ParameterStart,
        ParameterEnd,
        ParameterSeparator,
        OpenParenthesis,
        CloseParenthesis,
        ArrayStart,
        ArrayEnd,
        RowSeparator,
        ColumnSeparator,
        StringSpecifier,
        SheetSpecifier,
        SheetSeparator,
        True,
        False,
    }

    public enum NumberParts
    {
        /// <summary>
        /// Members take implicit values from 0 in declaration order, so Zero through Nine equal 0
        /// through 9 and (NumberParts)7 is Seven; inserting a member renumbers every one after it.
        /// </summary>
        Zero,
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight,
        Nine,
        DecimalPoint,
        Exponential,
        GroupSeparator,
        Plus,
        Minus,
        Fraction,
        Currency,
        NegativeCurrencyStart,
        NegativeCurrencyEnd,
    }

    public enum ErrorKind
    {
        InternalError,
        CalculationError,
        TypeError,
        ZeroDivisionError,
        NameError,
        ReferenceError,
        NoAssignError,
        NullError,
        GettingDataError,
        SyntaxError,
    }
}
