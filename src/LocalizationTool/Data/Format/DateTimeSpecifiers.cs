/*
 * Gives the format data layer its date and time specifier entries: the name "datetimespecifiers"
 * and a fixed list of DataSet items that SpecifiersBase works with. Both values are set in
 * property initializers and have no setters, so every instance holds the same fifteen entries.
 */
using System.Collections.Generic;

namespace Dranovel.Alletra.LocalizationTool.Data.Format
{
    /// <summary>
    /// Data for date time format specifiers.
    /// </summary>
    internal class DateTimeSpecifiers : SpecifiersBase
    {
        /// <seealso cref="SpecifiersBase.Name"/>
        protected override string Name
        {
            get;
        } = "datetimespecifiers";

        /// <seealso cref="DataSets.Values"/>
        protected override IReadOnlyList<DataSet> Values
        {
            // The list is built once per instance, in the order shown; the last entry is the only
            // one created with two arguments, "Space" and a single space character.
            get;
        } = new List<DataSet>()
        {
            new DataSet("a"),
            new DataSet("b"),
            new DataSet("d"),
            new DataSet("e"),
            new DataSet("g"),
            new DataSet("h"),
            new DataSet("m"),
            new DataSet("n"),
            new DataSet("s"),
            new DataSet("y"),
            new DataSet("."),
            new DataSet("0"),
            new DataSet("["),
            new DataSet("]"),
            new DataSet("Space", " "),
        };
    }
}
