/*
 * Builds the WPF tab pages where a user edits localization data for expressions and number
 * formats. Each control is bound directly to a collection held by the Data objects it receives.
 * ExpressionTab and FormatTab each host a TabControl whose sub-tabs wrap editors from Controls and
 * pass each one the matching member of the source. DoubleByteConverter adds four sub-tabs. Each
 * pairs two single-column editors with a NameListGrid, which shows one text box per outer name
 * beside a power-of-ten label. Typing goes through ConverterTextHandler into the shared
 * List<string>, while the plus, minus and paste buttons change that list and the visible rows in
 * step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Dranovel.Alletra.LocalizationTool
{
    /// <summary>
    /// Format sub-tab that gathers the four DBNum sets of the source's DoubleByteConverter, one
    /// nested tab per set.
    /// </summary>
    internal class DoubleByteConverter : TabItem
    {
        /// <summary>
        /// Links one TextBox to one slot of a string list, named by index; the base class supplies
        /// Element, Index, Source and TextBox.
        /// </summary>
        private sealed class ConverterTextHandler : Controls.TextBoxEventHandler<string>
        {
            /// <summary>
            /// Returns the base's Element unchanged, so the shown value is whatever the base holds
            /// for this slot.
            /// </summary>
            protected override string GetValue()
            {
                return Element;
            }

            /// <summary>
            /// Writes the box text into the list slot and reports whether the stored value changed.
            /// Empty strings count as null on both sides, so "" and null compare equal. For
            /// example, slot "" with an empty box becomes null and returns false. Slot "a" with an
            /// empty box becomes null and returns true.
            /// </summary>
            protected override bool SetValue()
            {
                // Index must lie in 0..Count-1; for an empty list Count-1 is -1, so every index is
                // rejected and nothing is written.
                if (Index < 0 || Index > Source.Count - 1)
                {
                    return false;
                }

                // Only a mutable List<string> can be written; any other IReadOnlyList reports no
                // change.
                if (!(Source is List<string> source))
                {
                    return false;
                }

                var next = TextBox.Text;
                // An empty box maps to null so cleared entries match the null slots that
                // Plus_Click appends.
                if (next == string.Empty)
                {
                    next = null;
                }

                // The stored "" is rewritten to null before the comparison, even when the call
                // then returns false.
                if (source[Index] == string.Empty)
                {
                    source[Index] = null;
                }

                // Equal values, including both null, mean nothing changed, so the caller sees
                // false and the slot keeps its value.
                if (source[Index] == next)
                {
                    return false;
                }

                source[Index] = next;
                return true;
            }

            public ConverterTextHandler(TextBox box, int index, IReadOnlyList<string> sets)
                : base(box, index, sets, false) { }
        }

        /// <summary>
        /// Editor for a list of names with a toolbar row and a scrolling body. Body row i mirrors
        /// Source[i], so Body.RowDefinitions.Count equals Source.Count after Update, Plus_Click,
        /// Minus_Click and Paste_Read.
        /// </summary>
        private sealed class NameListGrid : Grid
        {
            /// <summary>
            /// The list passed in by the caller; rows edit it in place, and it is never replaced.
            /// </summary>
            private List<string> Source { get; }
            /// <summary>
            /// Two-column grid holding one label cell and one text box cell per entry.
            /// </summary>
            private Grid Body { get; }
            /// <summary>
            /// Delete button; it is disabled whenever Body has no rows.
            /// </summary>
            private Controls.MinusButton Minus { get; }

            /// <summary>
            /// Rebuilds every row from Source. Clearing both children and row definitions first
            /// makes indices restart at 0, so row i and handler index i line up with Source[i].
            /// </summary>
            private void Update()
            {
                Body.Children.Clear();
                Body.RowDefinitions.Clear();

                for (var i = 0; i < Source.Count; i++)
                {
                    Add(Source[i]);
                }

                Minus.IsEnabled = Body.RowDefinitions.Count > 0;
            }

            /// <summary>
            /// Appends one row at the next index i: a gray label cell and a white text box cell
            /// bound to Source slot i. Source may gain that slot only after this call, as in
            /// Plus_Click, because the handler checks the index when an edit is written.
            /// </summary>
            private void Add(string text)
            {
                var row = new RowDefinition
                {
                    Height = new GridLength(1, GridUnitType.Auto)
                };
                Body.RowDefinitions.Add(row);
                // The new row's index, which is also the Source index the text box edits.
                var i = Body.RowDefinitions.Count - 1;

                var border0 = new Border
                {
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Stretch,
                    Background = Brushes.LightGray,
                    BorderBrush = Controls.Common.LineBrush,
                    BorderThickness = new Thickness(0, 0, 1, 1)
                };
                SetColumn(border0, 0);
                SetRow(border0, i);
                Body.Children.Add(border0);

                var label0 = new Label
                {
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Stretch,
                    HorizontalContentAlignment = HorizontalAlignment.Center,
                    VerticalContentAlignment = VerticalAlignment.Center
                };
                border0.Child = label0;

                var block = new TextBlock
                {
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Stretch,
                    TextAlignment = TextAlignment.Center
                };
                label0.Content = block;

                block.Inlines.Add(new Run("10"));
                // Exponent is 4*(i+1): row 0 reads 10^4, row 1 reads 10^8, row 2 reads 10^12,
                // matching the header text.
                var run0 = new Run((4 * (i + 1)).ToString())
                {
                    Typography = { Variants = FontVariants.Superscript }
                };
                block.Inlines.Add(run0);

                var border1 = new Border
                {
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Stretch,
                    Background = Brushes.White,
                    BorderBrush = Controls.Common.LineBrush,
                    BorderThickness = new Thickness(0, 0, 0, 1)
                };
                SetColumn(border1, 1);
                SetRow(border1, i);
                Body.Children.Add(border1);

                var box = new TextBox
                {
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Stretch,
                    HorizontalContentAlignment = HorizontalAlignment.Left,
                    VerticalContentAlignment = VerticalAlignment.Center,
                    BorderBrush = null
                };
                border1.Child = box;

                // The handler is not stored; it is created for its hookup to this box and to
                // Source slot i.
                _ = new ConverterTextHandler(box, i, Source);

                // Null and empty entries leave the box blank.
                if (!string.IsNullOrEmpty(text))
                {
                    box.Text = text;
                }
            }

            /// <summary>
            /// Adds a blank row and a null slot together, keeping row count and list count equal.
            /// </summary>
            private void Plus_Click(object sender, RoutedEventArgs e)
            {
                Add(null);
                Source.Add(null);

                // Re-enables delete now that at least one row exists.
                Minus.IsEnabled = Body.RowDefinitions.Count > 0;
            }

            /// <summary>
            /// Removes the last row and the last Source entry.
            /// </summary>
            private void Minus_Click(object sender, RoutedEventArgs e)
            {
                // i is the last row's index, or -1 when Body is empty, in which case nothing is
                // removed.
                var i = Body.RowDefinitions.Count - 1;
                if (i > -1)
                {
                    var count = 0;
                    var j = Body.Children.Count;
                    // Each row puts exactly two children directly in Body, its two borders; the
                    // label and box sit inside them. The scan therefore stops after two removals.
                    // It walks backward because RemoveAt shifts the indices of later children.
                    while (j > 0)
                    {
                        j--;
                        if (GetRow(Body.Children[j]) == i)
                        {
                            Body.Children.RemoveAt(j);
                            count++;
                            if (count > 1)
                            {
                                break;
                            }
                        }
                    }

                    Body.RowDefinitions.RemoveAt(i);
                    // The removed value is read first so the unsaved check below can test it.
                    var name = Source[Source.Count - 1];
                    Source.RemoveAt(Source.Count - 1);
                    // An empty row, as Plus adds it, is not held in the file, so only removing a
                    // name marks the window unsaved.
                    if (!string.IsNullOrEmpty(name))
                    {
                        MainWindow.MarkUnsaved(this);
                    }
                }

                Minus.IsEnabled = Body.RowDefinitions.Count > 0;
            }

            private void Paste_Read(object sender, Controls.PasteButton.PasteEventArgs e)
            {
                // A paste replaces the whole list rather than appending, and Update then rebuilds
                // every row from the new contents; the window is marked unsaved when the list
                // differs from the one before.
                var before = new List<string>(Source);
                Source.Clear();
                foreach (var row in e.Rows)
                {
                    // Rows with no cells are skipped, so the list can end up shorter than the
                    // pasted rows; only the first cell of each row is used.
                    if (row.Length < 1)
                    {
                        continue;
                    }

                    var value = row[0];
                    // Empty cells become null, the same form the text handler stores, so the
                    // comparison below is not confused by "" versus null.
                    if (value == string.Empty)
                    {
                        value = null;
                    }

                    Source.Add(value);
                }
                Update();
                // For example, before [null, "x"] and a paste of "" and "x" gives [null, "x"],
                // which is equal, so the window stays saved.
                if (!before.SequenceEqual(Source))
                {
                    MainWindow.MarkUnsaved(this);
                }
            }

            /// <summary>
            /// Lays out an auto-height toolbar row over a star-height body row, then fills the body
            /// from Source.
            /// </summary>
            public NameListGrid(List<string> source)
            {
                Source = source;
                HorizontalAlignment = HorizontalAlignment.Stretch;
                VerticalAlignment = VerticalAlignment.Stretch;

                var row0 = new RowDefinition
                {
                    Height = new GridLength(1, GridUnitType.Auto)
                };
                RowDefinitions.Add(row0);
                var row1 = new RowDefinition
                {
                    Height = new GridLength(1, GridUnitType.Star)
                };
                RowDefinitions.Add(row1);

                var sp0 = new StackPanel
                {
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Top,
                    Orientation = Orientation.Horizontal,
                    Margin = new Thickness(0, 0, 0, 1)
                };
                SetRow(sp0, 0);
                Children.Add(sp0);

                // The add button reuses MinusButton and swaps its icon for a cross made of two
                // maroon rectangles, 5 by 17 and 17 by 5, centered on each other.
                var plus = new Controls.MinusButton();
                var icon = plus.Content as Grid;
                icon.Children.Clear();
                plus.Margin = new Thickness(0, 0, 1, 0);
                plus.ToolTip = "Add an entry.";
                plus.Click += Plus_Click;
                sp0.Children.Add(plus);
                var line0 = new Rectangle
                {
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    Fill = Brushes.Maroon,
                    Width = 5,
                    Height = 17
                };
                icon.Children.Add(line0);
                var line1 = new Rectangle
                {
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    Fill = Brushes.Maroon,
                    Width = 17,
                    Height = 5
                };
                icon.Children.Add(line1);

                // Kept as a property so Update and the click handlers can toggle it.
                Minus = new Controls.MinusButton
                {
                    Margin = new Thickness(0, 0, 1, 0),
                    ToolTip = "Delete an entry."
                };
                Minus.Click += Minus_Click;
                sp0.Children.Add(Minus);

                // Paste replaces the list through Paste_Read.
                var paste = new Controls.PasteButton
                {
                    Margin = new Thickness(0, 0, 1, 0)
                };
                paste.Read += Paste_Read;
                sp0.Children.Add(paste);

                // Red caption reading "Names of 10^4, 10^8, 10^12, ...", with superscript
                // exponents matching the row labels.
                var inlines = new List<Inline>();
                inlines.Add(new Run("Names of 10"));
                var run = new Run("4")
                {
                    Typography =
                    {
                        Variants = FontVariants.Superscript
                    }
                };
                inlines.Add(run);
                inlines.Add(new Run(", 10"));
                var run0 = new Run("8")
                {
                    Typography =
                    {
                        Variants = FontVariants.Superscript
                    }
                };
                inlines.Add(run0);
                inlines.Add(new Run(", 10"));
                var run1 = new Run("12")
                {
                    Typography =
                    {
                        Variants = FontVariants.Superscript
                    }
                };
                inlines.Add(run1);
                inlines.Add(new Run(", ..."));
                var text = new TextBlock
                {
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Center,
                    TextAlignment = TextAlignment.Left,
                    Margin = new Thickness(5, 0, 0, 0),
                    Foreground = Brushes.Red
                };
                text.Inlines.AddRange(inlines);
                sp0.Children.Add(text);

                var border = new Border
                {
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Stretch,
                    BorderBrush = Controls.Common.LineBrush,
                    BorderThickness = new Thickness(1),
                    Background = Controls.Common.Background
                };
                SetRow(border, 1);
                Children.Add(border);

                // Vertical scrolling only; horizontal scrolling is disabled so rows stretch to the
                // view width.
                var view = new ScrollViewer
                {
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Stretch,
                    HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled,
                    VerticalScrollBarVisibility = ScrollBarVisibility.Auto
                };
                border.Child = view;

                // The -1 bottom margin moves the body down one pixel, so the last row's bottom
                // line lies on the frame's line instead of doubling it.
                Body = new Grid
                {
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Top,
                    Margin = new Thickness(0, 0, 0, -1)
                };
                view.Content = Body;
                // Two equal star columns split the width evenly between the label and the text
                // box.
                var col0 = new ColumnDefinition
                {
                    Width = new GridLength(1, GridUnitType.Star)
                };
                Body.ColumnDefinitions.Add(col0);
                var col1 = new ColumnDefinition
                {
                    Width = new GridLength(1, GridUnitType.Star)
                };
                Body.ColumnDefinitions.Add(col1);

                // Fills the rows from the list as it stands when the grid is built.
                Update();
            }
        }

        /// <summary>
        /// One DBNum page. The left column scrolls through editors for Numerals and InnerNames, and
        /// the right column holds the NameListGrid for OuterNames.
        /// </summary>
        private class Parts : TabItem
        {
            public Parts(Data.Format.DoubleByteConverter.Parts source, string title)
            {
                Header = title;
                HorizontalAlignment = HorizontalAlignment.Stretch;
                VerticalAlignment = VerticalAlignment.Stretch;

                // Two equal columns over four rows: a fixed 26-pixel top row, two auto rows and a
                // star row that takes the remaining height.
                var grid = new Grid { HorizontalAlignment = HorizontalAlignment.Stretch, VerticalAlignment = VerticalAlignment.Stretch };
                Content = grid;
                var col0 = new ColumnDefinition
                {
                    Width = new GridLength(1, GridUnitType.Star)
                };
                grid.ColumnDefinitions.Add(col0);
                var col1 = new ColumnDefinition
                {
                    Width = new GridLength(1, GridUnitType.Star)
                };
                grid.ColumnDefinitions.Add(col1);
                var row0 = new RowDefinition
                {
                    Height = new GridLength(26)
                };
                grid.RowDefinitions.Add(row0);
                var row1 = new RowDefinition
                {
                    Height = new GridLength(1, GridUnitType.Auto)
                };
                grid.RowDefinitions.Add(row1);
                var row2 = new RowDefinition
                {
                    Height = new GridLength(1, GridUnitType.Auto)
                };
                grid.RowDefinitions.Add(row2);
                var row3 = new RowDefinition
                {
                    Height = new GridLength(1, GridUnitType.Star)
                };
                grid.RowDefinitions.Add(row3);

                var view = new ScrollViewer
                {
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Stretch,
                    HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled,
                    VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                    Background = Controls.Common.Background
                };
                Grid.SetColumn(view, 0);
                Grid.SetRow(view, 1);
                // The left scroll view starts at row 1 and spans the other three rows, leaving the
                // 26-pixel top row empty on the left.
                Grid.SetRowSpan(view, grid.RowDefinitions.Count - 1);
                grid.Children.Add(view);

                // Inner grid stacking the two editors, each in its own auto-height row.
                var body = new Grid
                {
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Top
                };
                view.Content = body;
                var bodyRow0 = new RowDefinition
                {
                    Height = new GridLength(1, GridUnitType.Auto)
                };
                body.RowDefinitions.Add(bodyRow0);
                var bodyRow1 = new RowDefinition
                {
                    Height = new GridLength(1, GridUnitType.Auto)
                };
                body.RowDefinitions.Add(bodyRow1);

                var group0 = new Controls.SingleGrid(source.Numerals, false, false)
                {
                    Margin = new Thickness(0, 0, 5, 10)
                };
                Grid.SetRow(group0, 0);
                body.Children.Add(group0);

                var group1 = new Controls.SingleGrid(source.InnerNames, false, false)
                {
                    Margin = new Thickness(0, 0, 5, 0)
                };
                Grid.SetRow(group1, 1);
                body.Children.Add(group1);

                var grid0 = new NameListGrid(source.OuterNames);
                Grid.SetColumn(grid0, 1);
                Grid.SetRow(grid0, 0);
                // The name list spans all four rows of the right column, from the top edge down.
                Grid.SetRowSpan(grid0, grid.RowDefinitions.Count);
                grid.Children.Add(grid0);
            }
        }

        /// <summary>
        /// Adds the four DBNum pages in order, each built on the matching Parts object of
        /// source.DoubleByteConverter.
        /// </summary>
        public DoubleByteConverter(Data.Format.Format source)
        {
            Header = "Double Byte Number";
            HorizontalAlignment = HorizontalAlignment.Stretch;
            VerticalAlignment = VerticalAlignment.Stretch;

            var tab = new TabControl { HorizontalAlignment = HorizontalAlignment.Stretch, VerticalAlignment = VerticalAlignment.Stretch };
            Content = tab;

            var converter = source.DoubleByteConverter;
            tab.Items.Add(new Parts(converter.DBNum1, "DBNum1"));
            tab.Items.Add(new Parts(converter.DBNum2, "DBNum2"));
            tab.Items.Add(new Parts(converter.DBNum3, "DBNum3"));
            tab.Items.Add(new Parts(converter.DBNum4, "DBNum4"));
        }
    }

    /// <summary>
    /// Expression tab; every sub-tab receives the same Expression source and edits one member of
    /// it.
    /// </summary>
    internal class ExpressionTab : TabItem
    {
        /// <summary>
        /// Imaginary units are edited as a plain list.
        /// </summary>
        private class ImaginaryUnits : TabItem
        {
            public ImaginaryUnits(Data.Expression.Expression source)
            {
                Header = "Imaginary Units";
                HorizontalAlignment = HorizontalAlignment.Stretch;
                VerticalAlignment = VerticalAlignment.Stretch;
                Content = new Controls.ListGrid(source.ImaginaryUnits);
            }
        }

        /// <summary>
        /// Functions grid with its caption text.
        /// </summary>
        private class Functions : TabItem
        {
            public Functions(Data.Expression.Expression source)
            {
                Header = "Functions";
                HorizontalAlignment = HorizontalAlignment.Stretch;
                VerticalAlignment = VerticalAlignment.Stretch;
                Content = new Controls.FunctionGrid(source.Functions, "Local function names.");
            }
        }

        /// <summary>
        /// Three-column editor for symbols: the symbol, its local form and a regular expression.
        /// </summary>
        private class Symbols : TabItem
        {
            public Symbols(Data.Expression.Expression source)
            {
                Header = "Symbols";
                Content = new Controls.DoubleGrid(source.Symbols, new[] { "Symbol", "Local symbol", "Regular expression" });
            }
        }

        /// <summary>
        /// A note row over a single-column editor for number part patterns.
        /// </summary>
        private class NumberPartsPatterns : TabItem
        {
            public NumberPartsPatterns(Data.Expression.Expression source)
            {
                Header = "Number Parts";
                HorizontalAlignment = HorizontalAlignment.Stretch;
                VerticalAlignment = VerticalAlignment.Stretch;

                var grid0 = new Grid { HorizontalAlignment = HorizontalAlignment.Stretch, VerticalAlignment = VerticalAlignment.Stretch };
                Content = grid0;
                var row0 = new RowDefinition
                {
                    Height = new GridLength(1, GridUnitType.Auto)
                };
                grid0.RowDefinitions.Add(row0);
                var row1 = new RowDefinition
                {
                    Height = new GridLength(1, GridUnitType.Star)
                };
                grid0.RowDefinitions.Add(row1);

                var note = Controls.Common.CreateNote("Regular expressions for number parts.");
                Grid.SetRow(note, 0);
                grid0.Children.Add(note);

                var group = new Controls.SingleGrid(source.NumberPartsPatterns);
                Grid.SetRow(group, 1);
                grid0.Children.Add(group);
            }
        }

        /// <summary>
        /// Three-column editor for error names: the error, its local form and a regular expression.
        /// </summary>
        private class Errors : TabItem
        {
            public Errors(Data.Expression.Expression source)
            {
                Header = "Errors";
                Content = new Controls.DoubleGrid(source.Errors, new[] { "Error", "Local error", "Regular expression" });
            }
        }

        /// <summary>
        /// A note row over a single-column editor for condition operator patterns.
        /// </summary>
        private class ConditionPatterns : TabItem
        {
            public ConditionPatterns(Data.Expression.Expression source)
            {
                Header = "Condition";
                HorizontalAlignment = HorizontalAlignment.Stretch;
                VerticalAlignment = VerticalAlignment.Stretch;

                var grid0 = new Grid { HorizontalAlignment = HorizontalAlignment.Stretch, VerticalAlignment = VerticalAlignment.Stretch };
                Content = grid0;
                var row0 = new RowDefinition
                {
                    Height = new GridLength(1, GridUnitType.Auto)
                };
                grid0.RowDefinitions.Add(row0);
                var row1 = new RowDefinition
                {
                    Height = new GridLength(1, GridUnitType.Star)
                };
                grid0.RowDefinitions.Add(row1);

                var note = Controls.Common.CreateNote("Regular expressions for operators in condition.");
                Grid.SetRow(note, 0);
                grid0.Children.Add(note);

                var group = new Controls.SingleGrid(source.ConditionPatterns);
                Grid.SetRow(group, 1);
                grid0.Children.Add(group);
            }
        }

        /// <summary>
        /// Character pair tab for Ascii, with the full width column first.
        /// </summary>
        private class Ascii : Controls.CharacterPairTab
        {
            public Ascii(Data.Expression.Expression source)
                : base(source.Ascii, "ASCII", "Full width character", "Half width character") { }
        }

        /// <summary>
        /// Character pair tab for Dbcs, with the column titles in the opposite order from Ascii:
        /// half width first.
        /// </summary>
        private class Dbcs : Controls.CharacterPairTab
        {
            public Dbcs(Data.Expression.Expression source)
                : base(source.Dbcs, "DBCS", "Half width character", "Full width character") { }
        }

        /// <summary>
        /// Adds the eight sub-tabs in fixed order; tab order follows the order of these calls.
        /// </summary>
        public ExpressionTab(Data.Expression.Expression source)
        {
            Header = "Expression";
            HorizontalAlignment = HorizontalAlignment.Stretch;
            VerticalAlignment = VerticalAlignment.Stretch;

            var tab = new TabControl { HorizontalAlignment = HorizontalAlignment.Stretch, VerticalAlignment = VerticalAlignment.Stretch };
            Content = tab;
            tab.Items.Add(new ImaginaryUnits(source));
            tab.Items.Add(new Functions(source));
            tab.Items.Add(new Symbols(source));
            tab.Items.Add(new NumberPartsPatterns(source));
            tab.Items.Add(new Errors(source));
            tab.Items.Add(new ConditionPatterns(source));
            tab.Items.Add(new Ascii(source));
            tab.Items.Add(new Dbcs(source));
        }
    }

    /// <summary>
    /// Format tab; each sub-tab receives the same Format source.
    /// </summary>
    internal class FormatTab : TabItem
    {
        private class Specifiers : TabItem
        {
            public Specifiers(Data.Format.Format source)
            {
                Header = "Specifiers";
                HorizontalAlignment = HorizontalAlignment.Stretch;
                VerticalAlignment = VerticalAlignment.Stretch;
                Content = new Controls.SingleGrid(source.Specifiers);
            }
        }

        private class DateTimeSpecifiers : TabItem
        {
            public DateTimeSpecifiers(Data.Format.Format source)
            {
                Header = "Date/Time Specifiers";
                HorizontalAlignment = HorizontalAlignment.Stretch;
                VerticalAlignment = VerticalAlignment.Stretch;
                Content = new Controls.SingleGrid(source.DateTimeSpecifiers);
            }
        }

        /// <summary>
        /// Character pair tab for format characters, full width column first.
        /// </summary>
        private class Characters : Controls.CharacterPairTab
        {
            public Characters(Data.Format.Format source)
                : base(source.Characters, "Characters", "Full width character", "Half width character") { }
        }

        /// <summary>
        /// Adds the five sub-tabs in order. DoubleByteConverter comes last and reads its data from
        /// the DoubleByteConverter member of the source.
        /// </summary>
        public FormatTab(Data.Format.Format source)
        {
            Header = "Format";
            HorizontalAlignment = HorizontalAlignment.Stretch;
            VerticalAlignment = VerticalAlignment.Stretch;

            var tab = new TabControl { HorizontalAlignment = HorizontalAlignment.Stretch, VerticalAlignment = VerticalAlignment.Stretch };
            Content = tab;
            tab.Items.Add(new Specifiers(source));
            tab.Items.Add(new DateTimeSpecifiers(source));
            tab.Items.Add(new AmPm(source));
            tab.Items.Add(new Characters(source));
            tab.Items.Add(new DoubleByteConverter(source));
        }
    }
}
