/*
 * Builds an editable three-column table with one row per DataSet: the set's title, then two text
 * boxes bound to slots 0 and 1 of a string[] kept in the set's Value. A fixed header sits above a
 * vertically scrolling body. The header lives in a separate grid, so ColumnWidthEventHandler
 * copies the body's actual column widths into it whenever the body loads or resizes. Each text box
 * gets a DoubleTextHandler, which reads and writes its slot of the pair, so edits go straight into
 * the DataSet objects passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Dranovel.Alletra.LocalizationTool.Data.Format;

namespace Dranovel.Alletra.LocalizationTool.Controls
{
    internal class DoubleGrid : Grid
    {
        /// <summary>
        /// sets gives one body row each. texts holds up to three header captions: extras are
        /// ignored, and a missing caption leaves its label empty.
        /// </summary>
        public DoubleGrid(IReadOnlyList<DataSet> sets, params string[] texts)
        {
            HorizontalAlignment = HorizontalAlignment.Stretch;
            VerticalAlignment = VerticalAlignment.Stretch;
            Background = Brushes.Transparent;

            var rowDefinition = new RowDefinition();
            rowDefinition.Height = new GridLength(1, GridUnitType.Auto);
            RowDefinitions.Add(rowDefinition);

            rowDefinition = new RowDefinition();
            rowDefinition.Height = new GridLength(1, GridUnitType.Star);
            RowDefinitions.Add(rowDefinition);

            // The header border has no bottom edge, so it meets the body border's top line without
            // doubling it. Left alignment lets the header shrink to the widths copied into its
            // columns instead of stretching.
            var border = new Border();
            border.HorizontalAlignment = HorizontalAlignment.Left;
            border.VerticalAlignment = VerticalAlignment.Top;
            border.BorderBrush = Brushes.DimGray;
            border.BorderThickness = new Thickness(1, 1, 1, 0);
            Grid.SetRow(border, 0);
            Children.Add(border);

            var headerGrid = new Grid();
            headerGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            headerGrid.VerticalAlignment = VerticalAlignment.Top;
            headerGrid.Background = Brushes.DarkGray;
            border.Child = headerGrid;

            border = new Border();
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Stretch;
            border.BorderBrush = Brushes.DimGray;
            border.BorderThickness = new Thickness(1);
            border.Background = Common.Background;
            // The body is made its own focus scope, so logical focus among its text boxes is
            // tracked apart from the rest of the window.
            FocusManager.SetIsFocusScope(border, true);
            Grid.SetRow(border, 1);
            Children.Add(border);

            var scrollViewer = new ScrollViewer();
            scrollViewer.HorizontalAlignment = HorizontalAlignment.Stretch;
            scrollViewer.VerticalAlignment = VerticalAlignment.Stretch;
            // With horizontal scrolling off, the two star columns must share the viewport width,
            // and only vertical scrolling can occur.
            scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
            scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            border.Child = scrollViewer;

            var innerGrid = new Grid();
            innerGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            innerGrid.VerticalAlignment = VerticalAlignment.Stretch;
            // The negative bottom margin trims one pixel off the table, so the last row's bottom
            // line does not stack on the body border's own bottom edge.
            innerGrid.Margin = new Thickness(0, 0, 0, -1);
            scrollViewer.Content = innerGrid;

            // The handler is not stored anywhere; it stays alive through the Loaded and
            // SizeChanged handlers it attaches to innerGrid.
            new ColumnWidthEventHandler(innerGrid, headerGrid);

            // Column 0 sizes to the longest title with a 100-pixel minimum. Columns 1 and 2 split
            // the remaining width equally.
            var columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(1, GridUnitType.Auto);
            columnDefinition.MinWidth = 100;
            innerGrid.ColumnDefinitions.Add(columnDefinition);

            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(1, GridUnitType.Star);
            innerGrid.ColumnDefinitions.Add(columnDefinition);

            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(1, GridUnitType.Star);
            innerGrid.ColumnDefinitions.Add(columnDefinition);

            for (var index = 0; index < sets.Count; index++)
            {
                rowDefinition = new RowDefinition();
                rowDefinition.Height = new GridLength(1, GridUnitType.Auto);
                innerGrid.RowDefinitions.Add(rowDefinition);
            }

            // These rectangles span every row and paint the grey title column and the white edit
            // area. The text boxes have no background, so these colours show through.
            var rectangle = new Rectangle();
            rectangle.HorizontalAlignment = HorizontalAlignment.Stretch;
            rectangle.VerticalAlignment = VerticalAlignment.Stretch;
            rectangle.Fill = Brushes.LightGray;
            Grid.SetColumn(rectangle, 0);
            Grid.SetRow(rectangle, 0);
            Grid.SetRowSpan(rectangle, innerGrid.RowDefinitions.Count);
            innerGrid.Children.Add(rectangle);

            rectangle = new Rectangle();
            rectangle.HorizontalAlignment = HorizontalAlignment.Stretch;
            rectangle.VerticalAlignment = VerticalAlignment.Stretch;
            rectangle.Fill = Brushes.White;
            Grid.SetColumn(rectangle, 1);
            Grid.SetColumnSpan(rectangle, 2);
            Grid.SetRow(rectangle, 0);
            Grid.SetRowSpan(rectangle, innerGrid.RowDefinitions.Count);
            innerGrid.Children.Add(rectangle);

            Label? label = null;
            for (var index = 0; index < sets.Count; index++)
            {
                var set = sets[index];

                label = new Label();
                label.HorizontalAlignment = HorizontalAlignment.Stretch;
                label.VerticalAlignment = VerticalAlignment.Stretch;
                label.HorizontalContentAlignment = HorizontalAlignment.Center;
                label.VerticalContentAlignment = VerticalAlignment.Center;
                label.BorderBrush = Common.LineBrush;
                // Right and bottom lines on each cell draw the grid lines. The last column omits
                // its right line because the outer border already closes that edge.
                label.BorderThickness = new Thickness(0, 0, 1, 1);
                label.Content = set.Title;
                Grid.SetColumn(label, 0);
                Grid.SetRow(label, index);
                innerGrid.Children.Add(label);

                border = new Border();
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                border.BorderBrush = Common.LineBrush;
                border.BorderThickness = new Thickness(0, 0, 1, 1);
                Grid.SetColumn(border, 1);
                Grid.SetRow(border, index);
                innerGrid.Children.Add(border);

                var textBox = new TextBox();
                textBox.HorizontalAlignment = HorizontalAlignment.Stretch;
                textBox.VerticalAlignment = VerticalAlignment.Stretch;
                textBox.HorizontalContentAlignment = HorizontalAlignment.Left;
                textBox.VerticalContentAlignment = VerticalAlignment.Center;
                textBox.BorderBrush = null;
                textBox.Background = null;
                // If Value is not a string[], the box starts empty. Otherwise slot 0 fills this
                // box and slot 1 fills the second box.
                textBox.Text = (set.Value as string[])?[0];
                border.Child = textBox;
                // The first box passes false and the second passes true. The handler works on slot
                // 1 when IsPattern is set and on slot 0 otherwise.
                new DoubleTextHandler(textBox, index, sets, false);

                border = new Border();
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                border.BorderBrush = Common.LineBrush;
                border.BorderThickness = new Thickness(0, 0, 0, 1);
                Grid.SetColumn(border, 2);
                Grid.SetRow(border, index);
                innerGrid.Children.Add(border);

                textBox = new TextBox();
                textBox.HorizontalAlignment = HorizontalAlignment.Stretch;
                textBox.VerticalAlignment = VerticalAlignment.Stretch;
                textBox.HorizontalContentAlignment = HorizontalAlignment.Left;
                textBox.VerticalContentAlignment = VerticalAlignment.Center;
                textBox.BorderBrush = null;
                textBox.Background = null;
                textBox.Text = (set.Value as string[])?[1];
                border.Child = textBox;
                new DoubleTextHandler(textBox, index, sets, true);
            }

            // The header gets as many columns as the body, three, each with a placeholder width of
            // 1. ColumnWidthEventHandler indexes the header by the body's column count, so the two
            // counts must match.
            for (var index = 0; index < innerGrid.ColumnDefinitions.Count; index++)
            {
                columnDefinition = new ColumnDefinition();
                columnDefinition.Width = new GridLength(1);
                headerGrid.ColumnDefinitions.Add(columnDefinition);
            }

            label = new Label();
            label.HorizontalAlignment = HorizontalAlignment.Stretch;
            label.VerticalAlignment = VerticalAlignment.Stretch;
            label.HorizontalContentAlignment = HorizontalAlignment.Center;
            label.VerticalContentAlignment = VerticalAlignment.Center;
            label.BorderBrush = Common.LineBrush;
            label.BorderThickness = new Thickness(0, 0, 1, 0);
            Grid.SetColumn(label, 0);
            headerGrid.Children.Add(label);
            if (texts.Length > 0)
            {
                label.Content = texts[0];
            }

            label = new Label();
            label.HorizontalAlignment = HorizontalAlignment.Stretch;
            label.VerticalAlignment = VerticalAlignment.Stretch;
            label.HorizontalContentAlignment = HorizontalAlignment.Center;
            label.VerticalContentAlignment = VerticalAlignment.Center;
            label.BorderBrush = Common.LineBrush;
            label.BorderThickness = new Thickness(0, 0, 1, 0);
            Grid.SetColumn(label, 1);
            headerGrid.Children.Add(label);
            if (texts.Length > 1)
            {
                label.Content = texts[1];
            }

            // The last header label has no right line, matching the last body column whose edge
            // the outer border draws.
            label = new Label();
            label.HorizontalAlignment = HorizontalAlignment.Stretch;
            label.VerticalAlignment = VerticalAlignment.Stretch;
            label.HorizontalContentAlignment = HorizontalAlignment.Center;
            label.VerticalContentAlignment = VerticalAlignment.Center;
            Grid.SetColumn(label, 2);
            headerGrid.Children.Add(label);
            if (texts.Length > 2)
            {
                label.Content = texts[2];
            }
        }

        /// <summary>
        /// Ties one text box to one slot of one row's pair, so edits in the box are written into
        /// that DataSet's Value.
        /// </summary>
        private class DoubleTextHandler : TextBoxEventHandler<DataSet>
        {
            public DoubleTextHandler(TextBox box, int index, IReadOnlyList<DataSet> sets, bool pattern): base (box, index, sets, pattern)
            {
            }

            protected override string? GetValue()
            {
                // A Value that is not a string[] reads as null. With IsPattern set the handler
                // reads slot 1, otherwise slot 0.
                var pair = Element?.Value as string[];
                if (pair == null)
                {
                    return null;
                }
                if (IsPattern)
                {
                    return pair[1];
                }
                else
                {
                    return pair[0];
                }
            }

            /// <summary>
            /// Returns true only when the box's text actually changed the slot. Empty strings count
            /// as null on both sides before the comparison.
            /// </summary>
            protected override bool SetValue()
            {
                if (Element == null)
                {
                    return false;
                }
                var pair = Element.Value as string[];
                // A Value that is not a string[], such as null, is replaced by a fresh two-slot
                // array, so the first edit in a row creates the pair.
                if (pair == null)
                {
                    pair = new string[2];
                    Element.Value = pair;
                }
                var index = 0;
                if (IsPattern)
                {
                    // An array too short for the slot is left untouched and reported as unchanged.
                    if (pair.Length < 2)
                    {
                        return false;
                    }
                    index = 1;
                }
                else
                {
                    if (pair.Length < 1)
                    {
                        return false;
                    }
                }
                // For example, a stored "" and an empty box both become null, so the method
                // returns false. A stored null and a box reading "x" store "x" and return true.
                var text = TextBox.Text;
                if (text == string.Empty)
                {
                    text = null;
                }
                if (pair[index] == string.Empty)
                {
                    pair[index] = null;
                }
                if (pair[index] == text)
                {
                    return false;
                }
                pair[index] = text;
                return true;
            }
        }

        /// <summary>
        /// Keeps the Destination grid's columns as wide as the Source grid's, so the header lines
        /// up with the body below it.
        /// </summary>
        private class ColumnWidthEventHandler 
        {
            public ColumnWidthEventHandler(Grid source, Grid destination) 
            {
                Source = source;
                Destination = destination;

                source.Loaded += Grid_Loaded;
                source.SizeChanged += Grid_SizeChanged;
            }

            private Grid Source { get; }

            private Grid Destination { get; }

            private void Grid_Loaded(object sender, RoutedEventArgs e)
            {
                // Copies each ActualWidth as a fixed pixel width. Destination needs at least as
                // many columns as Source.
                for (var index = 0; index < Source.ColumnDefinitions.Count; index++)
                {
                    Destination.ColumnDefinitions[index].Width = new GridLength(Source.ColumnDefinitions[index].ActualWidth);
                }
            }

            private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
            {
                // A resize can change the star columns' widths, so the widths are copied again.
                Grid_Loaded(sender, e);
            }
        }
    }
}
