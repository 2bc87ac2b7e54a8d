/*
 * Exercises DataProvider by loading XML strings and saving back to XML trees that the tests
 * compare. Open turns a string into UTF-8 bytes and requires Load to succeed; Save writes to a
 * memory stream and parses the bytes back into an element. The tests cover four things. A new
 * provider already holds the function categories. Every section of Sample reaches its matching
 * property, and saving reproduces Sample on a first and a second round trip. A failed load leaves
 * earlier data in place. Empty values load as null, and unknown names or kinds are dropped.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Dranovel.Alletra.LocalizationTool.Data.Expression;
using Xunit;

namespace Dranovel.Alletra.LocalizationTool.Tests
{
    /// <summary>
    /// Drives DataProvider as MainWindow does: Load on Open, Save on Save.
    /// </summary>
    public class DataProviderTests
    {
        // Every section, in the order that Save writes them.
        private const string Sample = @"<language name=""Deutsch"" tag=""de-DE"">
  <display>
    <columnvalue>Wert</columnvalue>
    <functions><function name=""SUM"">Summe der Werte</function></functions>
  </display>
  <expression>
    <imaginaryunits><unit>i</unit><unit>j</unit></imaginaryunits>
    <functions><function original=""SUM""><local>SUMME</local></function></functions>
    <symbols><symbol kind=""Addition"">＋</symbol></symbols>
    <symbolpatterns><pattern kind=""Addition"">[+＋]</pattern></symbolpatterns>
    <numberpartspatterns><pattern kind=""DecimalPoint"">[,，]</pattern></numberpartspatterns>
    <errorsymbols><symbol kind=""NameError"">#NAME?</symbol></errorsymbols>
    <errorpatterns><pattern kind=""NameError"">#NAME\?</pattern></errorpatterns>
    <conditionpatterns><pattern kind=""EqualTo"">=</pattern></conditionpatterns>
    <ascii><character dbcs=""Ａ"">A</character></ascii>
    <dbcs><character ascii=""A"">Ａ</character></dbcs>
  </expression>
  <format>
    <specifiers><specifier original=""#""><local>＃</local></specifier></specifiers>
    <datetimespecifiers>
      <specifier original=""y""><local>J</local></specifier>
      <specifier original="" ""><local>_</local></specifier>
    </datetimespecifiers>
    <ampm>a|p</ampm>
    <characters><character dbcs=""，"">,</character></characters>
    <doublebyteconverter><dbnum1>
      <numerals><numeral index=""1"">一</numeral></numerals>
      <innernames><innername index=""0"">十</innername></innernames>
    </dbnum1></doublebyteconverter>
  </format>
  <reference><absolutereference>$</absolutereference></reference>
</language>";

        private static DataProvider Open(string xml)
        {
            // A fresh provider per call, so no test sees another test's data.
            var provider = new DataProvider();
            // Asserting here stops a test at the parse when Load returns false, instead of failing
            // later on missing data.
            Assert.True(provider.Load(new MemoryStream(Encoding.UTF8.GetBytes(xml))));
            return provider;
        }

        private static XElement Save(DataProvider provider)
        {
            var stream = new MemoryStream();
            // ToArray copies every written byte whatever the stream position is, so no rewind is
            // needed before reading back.
            provider.Save(stream);
            // The null-forgiving Root assumes Save produced a root element; if it did not, the
            // test fails on the first use of the result.
            return XDocument.Load(new MemoryStream(stream.ToArray())).Root!;
        }

        /// <summary>
        /// Looks a row up by Name, falling back to Title when Name is null; First throws if nothing
        /// matches, which fails the test.
        /// </summary>
        private static object? Value(IEnumerable<DataSet> sets, string name) => sets.First(x => (x.Name ?? x.Title) == name).Value;

        /// <summary>
        /// Throws through First when the category key is absent.
        /// </summary>
        private static DataSets Category(IEnumerable<KeyValuePair<string, DataSets>> functions, string name) =>
            functions.First(x => x.Key == name).Value;

        [Fact]
        public void Start_BuildsTheFunctionCategoriesFromTheResource()
        {
            // No Load is called, so the categories come from construction alone.
            var provider = new DataProvider();
            string[] names = { "Database", "DateAndTime", "Engineering", "Finance", "Information", "Logic",
                "LookupReference", "Math", "Statistics", "Text", "Web" };

            // Expression categories must come in exactly this order, while the Display check below
            // sorts both sides and fixes only the set of names.
            Assert.Equal(names, provider.Expression.Functions.Select(x => x.Key));
            Assert.Equal(names.OrderBy(x => x), provider.Display.Functions.Select(x => x.Key).OrderBy(x => x));
            foreach (var name in names)
            {
                var functions = Expression.Categories[name].Select(x => x.ToUpper()).ToList();
                Assert.NotEmpty(functions);
                // Titles are the upper-cased names of Expression.Categories, in the same order for
                // Expression and Display.
                Assert.Equal(functions, Category(provider.Expression.Functions!, name).Select(x => x.Title));
                Assert.Equal(functions, Category(provider.Display.Functions, name).Select(x => x.Title));
            }
            // Open_FillsEveryPart looks SUM up under Math, so this pins that placement.
            Assert.Contains("SUM", Expression.Categories["Math"]);
        }

        [Fact]
        public void Open_FillsEveryPart()
        {
            var provider = Open(Sample);
            var expression = provider.Expression;
            var format = provider.Format;

            Assert.Equal("Deutsch", provider.Name);
            Assert.Equal("de-DE", provider.Tag);
            Assert.Equal("Wert", Value(provider.Display.Labels, "columnvalue"));
            Assert.Equal("Summe der Werte", Value(Category(provider.Display.Functions, "Math"), "SUM"));

            Assert.Equal(new[] { "i", "j" }, expression.ImaginaryUnits);
            Assert.Equal("SUMME", Value(Category(expression.Functions!, "Math"), "SUM"));
            // A symbol and the pattern of the same kind load into one row whose value is a
            // two-element array; errors at the next checks are built the same way.
            Assert.Equal(new[] { "＋", "[+＋]" }, Value(expression.Symbols, "Addition"));
            Assert.Equal("[,，]", Value(expression.NumberPartsPatterns, "DecimalPoint"));
            Assert.Equal(new[] { "#NAME?", "#NAME\\?" }, Value(expression.Errors, "NameError"));
            Assert.Equal("=", Value(expression.ConditionPatterns, "EqualTo"));
            // Ascii rows are keyed by the dbcs attribute and hold the plain character, and Dbcs
            // rows are the reverse.
            Assert.Equal("A", Value(expression.Ascii, "Ａ"));
            Assert.Equal("Ａ", Value(expression.Dbcs, "A"));

            Assert.Equal("＃", Value(format.Specifiers, "#"));
            Assert.Equal("J", Value(format.DateTimeSpecifiers, "y"));
            // The specifier whose original is a space is found by its Title, "Space".
            Assert.Equal("_", format.DateTimeSpecifiers.First(x => x.Title == "Space").Value);
            Assert.Equal("a|p", format.AmPm);
            Assert.Equal(",", Value(format.Characters, "，"));
            var dbnum1 = format.DoubleByteConverter.DBNum1;
            // Numerals and InnerNames are indexed by the index attribute, so index 1 holds 一 and
            // index 0 holds 十.
            Assert.Equal("一", dbnum1.Numerals[1].Value);
            Assert.Equal("十", dbnum1.InnerNames[0].Value);

            Assert.Equal("$", Value(provider.Reference, "absolutereference"));
        }

        [Fact]
        public void Save_WritesWhatLoadReads()
        {
            var saved = Save(Open(Sample));
            // Save must rebuild Sample element for element, in order; on failure the message shows
            // the saved XML.
            Assert.True(XNode.DeepEquals(XElement.Parse(Sample), saved), saved.ToString());
            // Loading and saving the saved output again must give the same tree, so a round trip
            // does not drift.
            Assert.True(XNode.DeepEquals(saved, Save(Open(saved.ToString()))));

            // A section with nothing in it is left out.
            var bare = Save(Open(@"<language name=""Deutsch"" tag=""de-DE""><display/><expression><functions/></expression></language>"));
            // Only name and tag survive, because each section has no values to write.
            Assert.Equal(@"<language name=""Deutsch"" tag=""de-DE"" />", bare.ToString());
        }

        [Fact]
        public void Load_RefusesWhatIsNotXmlAndKeepsTheData()
        {
            var provider = Open(Sample);

            // A null stream, malformed text and an empty stream must each return false.
            Assert.False(provider.Load(null!));
            Assert.False(provider.Load(new MemoryStream(Encoding.UTF8.GetBytes("not <xml"))));
            Assert.False(provider.Load(new MemoryStream()));

            // Data from the earlier successful Open is still there after the three refusals.
            Assert.Equal("Deutsch", provider.Name);
            Assert.Equal(new[] { "i", "j" }, provider.Expression.ImaginaryUnits);
            Assert.Equal("$", Value(provider.Reference, "absolutereference"));
        }

        [Fact]
        public void Load_ReadsEmptyAsNoValueAndDropsWhatTheTablesDoNotKnow()
        {
            // Holds empty attributes and elements next to entries whose names, kinds or keys are
            // unknown or empty.
            var provider = Open(@"<language name="""" tag="""">
  <display>
    <columnvalue></columnvalue><nosuchlabel>x</nosuchlabel>
    <functions><function name=""SUM""></function><function name=""NOSUCH"">x</function></functions>
  </display>
  <expression>
    <imaginaryunits><unit></unit></imaginaryunits>
    <functions><function original=""SUM""><local></local></function><function original=""NOSUCH""><local>x</local></function></functions>
    <symbols><symbol kind=""Addition""></symbol><symbol kind=""Bogus"">x</symbol></symbols>
    <numberpartspatterns><pattern kind=""Zero""></pattern><pattern kind=""Bogus"">x</pattern></numberpartspatterns>
    <ascii><character dbcs=""Ａ""></character><character dbcs="""">x</character></ascii>
  </expression>
  <format>
    <specifiers><specifier original=""#""><local></local></specifier><specifier original=""Q""><local>x</local></specifier></specifiers>
    <ampm></ampm>
  </format>
  <reference><absolutereference></absolutereference><nosuch>x</nosuch></reference>
</language>");
            var expression = provider.Expression;

            // Empty name and tag attributes load as null, not as empty strings.
            Assert.Null(provider.Name);
            Assert.Null(provider.Tag);
            Assert.All(provider.Display.Labels, x => Assert.Null(x.Value));
            Assert.All(provider.Display.Functions.SelectMany(x => x.Value), x => Assert.Null(x.Value));
            Assert.Empty(expression.ImaginaryUnits);
            Assert.All(expression.Functions.SelectMany(x => x.Value!), x => Assert.Null(x.Value));
            Assert.All(expression.Symbols, x => Assert.Null(x.Value));
            Assert.All(expression.NumberPartsPatterns, x => Assert.Null(x.Value));
            // The counts stay at the table sizes and do not grow by the Bogus entries.
            Assert.Equal(32, expression.Symbols.Count);
            Assert.Equal(19, expression.NumberPartsPatterns.Count);
            // An original with no localized character is kept without a value.
            Assert.Null(Assert.Single(expression.Ascii)!.Value);
            Assert.All(provider.Format.Specifiers, x => Assert.Null(x.Value));
            // The unknown original Q does not add a row.
            Assert.Equal(16, provider.Format.Specifiers.Count);
            Assert.Null(provider.Format.AmPm);
            Assert.All(provider.Reference, x => Assert.Null(x.Value));

            // Every unknown entry carries the text x, so its absence from the saved text shows
            // that none of them reached the output.
            Assert.DoesNotContain("x", Save(provider).Value);
        }
    }
}
