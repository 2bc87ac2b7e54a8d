/*
 * Builds a bordered two-column form for a list of DataSet items. Each item gets one auto-height
 * row, with its Title as a label on the left and an editable TextBox holding its Value on the
 * right. The grid sits inside a vertical ScrollViewer unless scrolling is turned off, and the
 * whole control is a focus scope. Each TextBox is paired with a SingleTextHandler that writes
 * edits back into the same list entry by index and checks pattern items as regular expressions.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Dranovel.Alletra.LocalizationTool.Controls
{
    internal class SingleGrid : Border
    {
        #region コンストラクター

        /// <summary>
        /// Uses a scrollbar and single-line text boxes.
        /// </summary>
        public SingleGrid(IReadOnlyList<DataSet> sets) :
            this(sets, false)
        {
        }

        /// <summary>
        /// Always uses a scrollbar; only the three-argument constructor can turn it off.
        /// </summary>
        public SingleGrid(IReadOnlyList<DataSet> sets, bool multiline) :
            this(sets, true, multiline)
        {
        }

        public SingleGrid(IReadOnlyList<DataSet> sets, bool scrollbar, bool multiline)
        {
            HorizontalAlignment = HorizontalAlignment.Stretch;
            VerticalAlignment = VerticalAlignment.Stretch;

            BorderBrush = Common.LineBrush;
            BorderThickness = new(1);
            Background = Common.Background;

            FocusManager.SetIsFocusScope(this, true);

            // The bottom margin of -1 makes the last row's one-pixel bottom line overlap the outer
            // border.
            var grid = new Grid
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                Margin = new(0, 0, 0, -1),
            };

            if (scrollbar)
            {
                var view = new ScrollViewer
                {
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Stretch,
                    HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled,
                    VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                    Content = grid,
                };
                this.Child = view;
            }
            else
            {
                this.Child = grid;
            }

            // The title column sizes to its widest label but is never narrower than 100, and the
            // value column takes all remaining width.
            var column = new ColumnDefinition
            {
                Width = new(1, GridUnitType.Auto),
                MinWidth = 100,
            };
            grid.ColumnDefinitions.Add(column);

            column = new()
            {
                Width = new(1, GridUnitType.Star),
            };
            grid.ColumnDefinitions.Add(column);

            for (var i = 0; i < sets.Count; i++)
            {
                var row = new RowDefinition
                {
                    Height = new(1, GridUnitType.Auto),
                };
                grid.RowDefinitions.Add(row);
            }

            // Two rectangles spanning every row paint the gray title column and the white value
            // column behind the cells, so each color fills its whole column.
            var rect = new Rectangle
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                Fill = Brushes.LightGray,
            };
            Grid.SetColumn(rect, 0);
            Grid.SetRow(rect, 0);
            Grid.SetRowSpan(rect, grid.RowDefinitions.Count);
            grid.Children.Add(rect);

            rect = new()
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                Fill = Brushes.White,
            };
            Grid.SetColumn(rect, 1);
            Grid.SetRow(rect, 0);
            Grid.SetRowSpan(rect, grid.RowDefinitions.Count);
            grid.Children.Add(rect);

            for (var i = 0; i < sets.Count; i++)
            {
                var item = sets[i];
                var label = new Label
                {
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Stretch,
                    HorizontalContentAlignment = HorizontalAlignment.Center,
                    VerticalContentAlignment = VerticalAlignment.Center,
                    BorderBrush = Common.LineBrush,
                    BorderThickness = new(0, 0, 1, 1),
                    Content = item.Title,
                };
                Grid.SetColumn(label, 0);
                Grid.SetRow(label, i);
                grid.Children.Add(label);

                var border = new Border
                {
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Stretch,
                    BorderBrush = Common.LineBrush,
                    BorderThickness = new(0, 0, 0, 1),
                };
                Grid.SetColumn(border, 1);
                Grid.SetRow(border, i);
                grid.Children.Add(border);

                // A null Value leaves the box empty, and any other value shows as its ToString
                // text; line breaks are accepted only when multiline is set, and text never wraps.
                var box = new TextBox
                {
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Stretch,
                    HorizontalContentAlignment = HorizontalAlignment.Left,
                    VerticalContentAlignment = VerticalAlignment.Center,
                    BorderBrush = null,
                    Background = null,
                    TextWrapping = TextWrapping.NoWrap,
                    AcceptsReturn = multiline,
                    Text = item.Value?.ToString(),
                };
                border.Child = box;

                // The handler is not stored; it stays reachable through the event handlers it
                // attaches to the box.
                new SingleTextHandler(box, i, sets, item.IsPattern);
            }
        }

        #endregion

        private class SingleTextHandler : TextBoxEventHandler<DataSet>
        {
            public SingleTextHandler(TextBox box, int index, IReadOnlyList<DataSet> sets, bool pattern) :
                base(box, index, sets, pattern)
            {
            }

            /// <summary>
            /// Supplies the stored value that Escape restores into the box.
            /// </summary>
            protected override string? GetValue() => Element?.Value?.ToString(); // 見本の取得

            /// <summary>
            /// Commits the box text into the item and reports whether anything changed; a false
            /// result stops the base class from revalidating and marking the data unsaved.
            /// </summary>
            protected override bool SetValue() // 値の更新
            {
                var element = Element;

                if (element == null)
                {
                    return false;
                }

                var value = TextBox.Text;

                // Empty text and null count as the same value, so clearing a box stores null.
                if (value == string.Empty)
                {
                    value = null;
                }

                // 空文字としてnullを記録しているパターンもあるので
                if (object.Equals(element.Value, string.Empty))
                    element.Value = null;

                // Example: a stored "" and an empty box both become null here, so false is
                // returned and nothing is marked unsaved, though the stored empty string has
                // already been replaced by null.
                if (object.Equals(element.Value, value))
                {
                    return false;
                }

                element.Value = value;

                return true;
            }
        }
    }
}
