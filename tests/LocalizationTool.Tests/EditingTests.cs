/*
 * Tests the data calls behind the editors: Ascii character pairs, imaginary units loaded through
 * Expression.Load, and the outer names of DoubleByteConverter.Parts. Each test chains its calls on
 * one object and checks the rows after each step.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Dranovel.Alletra.LocalizationTool.Data.Expression;
using Xunit;

namespace Dranovel.Alletra.LocalizationTool.Tests
{
    /// <summary>
    /// The data side of the editors: what their buttons and pastes call.
    /// </summary>
    public class EditingTests
    {
        [Fact]
        public void CharacterPairs_AddRemoveAndPaste()
        {
            var pairs = new Ascii();

            // Add returns false for a duplicate or an empty original. Rows are sorted by title, so
            // Ｃ, added first, is listed after Ａ.
            Assert.True(pairs.Add("Ｃ"));
            Assert.True(pairs.Add("Ａ"));
            Assert.False(pairs.Add("Ａ"));
            Assert.False(pairs.Add(""));
            Assert.Equal(new[] { "Ａ", "Ｃ" }, pairs.Select(x => x!.Title));

            // A paste merges: Ｃ and Ａ get values, Ｂ is added with an empty value stored as null,
            // and the pair with an empty original is skipped.
            pairs.Set(new List<KeyValuePair<string, string?>>
            {
                new("Ｃ", "C"),
                new("Ｂ", ""),
                new("", "x"),
                new("Ａ", "A"),
            });
            Assert.Equal(new[] { "Ａ", "Ｂ", "Ｃ" }, pairs.Select(x => x!.Title));
            Assert.Equal(new object?[] { "A", null, "C" }, pairs.Select(x => x!.Value));

            // Indices 2 and 0 remove Ｃ and Ａ, and 7 and -1, out of range, are ignored; the indices
            // need not be sorted.
            pairs.Remove(new[] { 2, 7, 0, -1 });
            Assert.Equal("Ｂ", Assert.Single(pairs)!.Title);

            // The keys follow the rows: a removed original can be added again, a kept one cannot.
            Assert.True(pairs.Add("Ａ"));
            Assert.False(pairs.Add("Ｂ"));
            Assert.Equal(new[] { "Ａ", "Ｂ" }, pairs.Select(x => x!.Title));
        }

        [Fact]
        public void ImaginaryUnits_AfterOpeningAFile()
        {
            var expression = new Expression();
            // The duplicate j collapses and the units are sorted, so j, i, j loads as i, j.
            expression.Load(XElement.Parse("<language><expression><imaginaryunits><unit>j</unit><unit>i</unit><unit>j</unit></imaginaryunits></expression></language>"));
            var units = expression.ImaginaryUnits;

            Assert.Equal(new[] { "i", "j" }, units);
            // Adding a unit that is already present changes nothing.
            units.Add("i");
            Assert.Equal(new[] { "i", "j" }, units);

            units.Add("k");
            units.RemoveAt(units.IndexOf("j"));
            Assert.Equal(new[] { "i", "k" }, units);
            Assert.DoesNotContain("j", units);

            // Removing by index or by value and replacing a unit keep the lookup in step with the list.
            units.Add("j");
            units.Add("l");
            units.RemoveAt(0);
            Assert.True(units.Remove("j"));
            Assert.True(units.Remove("l"));
            Assert.Equal(new[] { "k" }, units);
            // After k is replaced by m, Add rejects m but accepts k again, and removing m leaves
            // only k.
            units[0] = "m";
            units.Add("m");
            units.Add("k");
            Assert.True(units.Remove("m"));
            Assert.Equal(new[] { "k" }, units);
        }

        [Fact]
        public void DoubleByteOuterNames_KeepTheirPositionsThroughAGap()
        {
            var parts = new Data.Format.DoubleByteConverter.Parts();
            // The index attribute places each name; x is not a number, so that entry is ignored.
            parts.Load(XElement.Parse(@"<dbnum1><outernames>
  <outername index=""1"">万</outername><outername index=""3"">兆</outername><outername index=""x"">x</outername>
</outernames></dbnum1>"));

            // Gaps at indices 0 and 2 are null.
            Assert.Equal(new[] { null, "万", null, "兆" }, parts.OuterNames);

            var saved = new XElement("dbnum1");
            parts.Save(saved);
            // Save writes only the set names, each with its original index.
            Assert.Equal(new[] { "1", "3" }, saved.Descendants("outername").Select(x => (string)x.Attribute("index")!));
            Assert.Equal(new[] { "万", "兆" }, saved.Descendants("outername").Select(x => x.Value));
        }
    }
}
