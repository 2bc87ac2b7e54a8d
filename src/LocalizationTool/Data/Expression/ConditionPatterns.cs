using System.Collections.Generic;

namespace Dranovel.Alletra.LocalizationTool.Data.Expression
{
    /// <summary>
    /// Condition patterns.
    /// </summary>
    internal class ConditionPatterns : PatternsBase
    {
        #region Properties

        /// <summary>
        /// Gets the element name.
        /// </summary>
        protected override string Name { get; } = "conditionpatterns";

        /// <summary>
        /// Gets the underlying data.
        /// </summary>
        protected override IReadOnlyList<DataSet> Values { get; } = new List<DataSet>
        {
            new("Equal to (=)", "EqualTo", true),
            new("Not equal to (<>)", "NotEqualTo", true),
            new("Greater than (>)", "GreaterThan", true),
            new("Less than (<)", "LessThan", true),
            new("Greater than or equal to (>=)", "GreaterThanOrEqualTo", true),
            new("Less than or equal to (<=)", "LessThanOrEqualTo", true)
        };

        #endregion
    }
}
