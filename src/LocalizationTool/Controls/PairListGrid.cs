/*
 * Shows a two-column table of DataSet entries: a header row with up to two titles taken from
 * texts, and a scrollable body with one row per entry. Each row holds the entry's Title in a label
 * and its Value in an editable TextBox. Update rebuilds the body from the list, and
 * PairTextHandler ties each TextBox to its entry. Rows are selected by clicking or dragging over
 * the title labels: SelectionEventHandler turns mouse input into calls to Select, Reverse and
 * Clear. Those methods keep the selection as highlight rectangles placed in the body grid and
 * listed in Selections, and raise SelectionChanged. ColumnWidthEventHandler copies the body's
 * column widths to the header so the two line up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Dranovel.Alletra.LocalizationTool.Controls
{
    /// <summary>
    /// PairListGridクラスは、見出しとテキストボックスを表示するコントロールです。
    /// </summary>
    internal class PairListGrid : Grid
    {
        /// <summary>
        /// PairListGridクラスの新しいインスタンスを生成します
        /// </summary>
        /// <param name="source">リストのデータ</param>
        public PairListGrid(IReadOnlyList<DataSet> source, params string[] texts)
        {
            Source = source;

            HorizontalAlignment = HorizontalAlignment.Stretch;
            VerticalAlignment = VerticalAlignment.Stretch;
            // A transparent rather than null background makes the empty areas of the control
            // hit-testable, so the MouseDown handler below also fires there.
            Background = Brushes.Transparent;

            // Any mouse press inside the control clears the selection. Presses on a title label do
            // not reach this handler: the left-button handler on Body marks them handled, which
            // also marks the shared MouseDown route handled.
            MouseDown += (sender, e) => Clear();

            RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
            RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });

            // The header frame is left-aligned and has no bottom border. Its width comes from the
            // header columns that ColumnWidthEventHandler sizes.
            var frame = new Border()
            {
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                BorderBrush = Brushes.DimGray,
                BorderThickness = new Thickness(1, 1, 1, 0),
            };

            SetRow(frame, 0);
            Children.Add(frame);

            var header = new Grid
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Top,
                Background = Brushes.DarkGray,
            };

            frame.Child = header;

            frame = new Border
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                BorderBrush = Common.LineBrush,
                BorderThickness = new Thickness(1),
                Background = Common.Background,
            };

            // Making the frame a focus scope tracks logical focus inside the table separately from
            // the rest of the window.
            FocusManager.SetIsFocusScope(frame, true);

            SetRow(frame, 1);
            Children.Add(frame);

            // Horizontal scrolling is disabled, so the body is laid out at the viewport's width
            // and its star columns split that width.
            var scrollView = new ScrollViewer()
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled,
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
            };

            frame.Child = scrollView;

            Body = new Grid
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Top,
                Margin= new Thickness(0, 0, 0, -1),
                Background = Brushes.White,
            };

            scrollView.Content = Body;

            // The handler is not stored anywhere; its subscriptions to Body's Loaded and
            // SizeChanged keep it alive as long as Body. It only runs when those events fire,
            // after Body's columns below have been added.
            new ColumnWidthEventHandler(Body, header);

            // Two equal star columns: titles on the left, values on the right.
            Body.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star), });
            Body.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star), });

            // The header gets one column per body column, with a placeholder width of 1 that
            // ColumnWidthEventHandler later replaces. The column indexes of the two grids must
            // match.
            for (int i = 0; i < Body.ColumnDefinitions.Count; i++)
            {
                header.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1) });
            }

            var label = new Label
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                HorizontalContentAlignment = HorizontalAlignment.Center,
                VerticalContentAlignment = VerticalAlignment.Center,
                BorderBrush = Common.LineBrush,
                BorderThickness = new Thickness(0,0,1,0)
            };

            SetColumn(label, 0);
            header.Children.Add(label);

            // Missing titles leave a header label empty instead of failing: with no texts both are
            // blank, and with one text only the first is set.
            if (0 < texts.Length)
            {
                label.Content = texts[0];
            }

            label = new Label
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                HorizontalContentAlignment = HorizontalAlignment.Center,
                VerticalContentAlignment = VerticalAlignment.Center,
                BorderBrush = Common.LineBrush,
            };

            SetColumn(label, 1);
            header.Children.Add(label);

            if (1 < texts.Length)
            {
                label.Content = texts[1];
            }

            // Like the column handler, this handler lives on through the events it subscribes on
            // Body.
            new SelectionEventHandler(this, Body);

            // The body is filled once here; later changes to the entries need another call to
            // Update.
            Update();
        }

        /// <summary>
        /// 選択範囲が変更された時に発生するイベントです。
        /// </summary>
        public event EventHandler SelectionChanged;

        /// <summary>
        /// 選択数を取得します
        /// </summary>
        public int SelectedCount
        {
            // This counts selected blocks, not rows: rows 1 to 3 selected as one rectangle give 1.
            get { return Selections.Count; }
        }

        /// <summary>
        /// 選択しているインデックスを取得します
        /// </summary>
        public IEnumerable<int> SelectedIndices
        {
            // Each rectangle yields the rows it covers, in Selections order; one at row 2 with
            // span 3 gives 2, 3 and 4. The sequence is lazy, so it reads the selection at the time
            // it is enumerated.
            get
            {
                for (int i = 0; i < Selections.Count; i++)
                {
                    var rectangle = Selections[i];
                    int index = GetRow(rectangle);

                    for (int c = GetRowSpan(rectangle), j = 0; j < c; j++)
                    {
                        yield return index + j;
                    }
                }
            }
        }

        /// <summary>
        /// リストのデータを取得します
        /// </summary>
        private IReadOnlyList<DataSet> Source
        {
            get;
        }

        /// <summary>
        /// コンテンツを表示するグリッドを取得します
        /// </summary>
        private Grid Body
        {
            get;
        }

        /// <summary>
        /// 見出しの要素[NAME, VALUE]を取得します
        /// </summary>
        private List<Label> Labels
        {
            // Title labels, one per entry, kept in row order. GetIndex hit-tests them to find the
            // row under the pointer.
            get;
        } = new List<Label>();

        /// <summary>
        /// 選択行を示す長方形を取得します
        /// </summary>
        private List<Rectangle> Selections
        {
            // Highlight rectangles, one per contiguous selected block. Select and Reverse treat
            // this list as ordered by starting row and join blocks that touch or overlap.
            get;
        } = new List<Rectangle>();

        /// <summary>
        /// 表示を更新します
        /// </summary>
        public void Update()
        {
            // Removing all children also removes the highlight rectangles, so the selection is
            // dropped here without raising SelectionChanged.
            Body.Children.Clear();
            Body.RowDefinitions.Clear();
            Labels.Clear();
            Selections.Clear();

            // With no entries, the body is left with no rows and no title shading.
            if(Source.Count < 1)
            {
                return;
            }

            for (int i = 0; i < Source.Count; i++)
            {
                Body.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
            }

            // One translucent rectangle spans the whole title column to shade it. It is added
            // first, so it lies under the labels.
            var background = new Rectangle
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                Fill = Brushes.DarkGray,
                Opacity = 0.5,
            };

            SetColumn(background, 0);
            SetRow(background, 0);
            SetRowSpan(background, Body.RowDefinitions.Count);
            Body.Children.Add(background);

            for (int i = 0; i < Source.Count; i++)
            {
                var set = Source[i];

                var header = new Label
                {
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Stretch,
                    HorizontalContentAlignment = HorizontalAlignment.Center,
                    VerticalContentAlignment = VerticalAlignment.Center,
                    BorderBrush = Common.LineBrush,
                    BorderThickness = new Thickness(0, 0, 1, 1),
                    Content = set.Title,
                };

                SetColumn(header, 0);
                SetRow(header, i);
                Body.Children.Add(header);
                // Labels are added in the same order as the rows, so Labels[i] sits on row i.
                Labels.Add(header);

                var frame = new Border
                {
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Stretch,
                    BorderBrush = Common.LineBrush,
                    BorderThickness = new Thickness(0, 0, 0, 1),
                };

                SetColumn(frame, 1);
                SetRow(frame, i);
                Body.Children.Add(frame);

                var text = new TextBox
                {
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Stretch,
                    HorizontalContentAlignment = HorizontalAlignment.Left,
                    VerticalContentAlignment = VerticalAlignment.Center,
                    BorderBrush = null,
                    Background = null,
                    Text = set.Value?.ToString(),
                };

                // Starting to edit a value clears the row selection.
                text.GotKeyboardFocus += (sender, e) => Clear();

                frame.Child = text;

                // The row index i is passed along, so the handler and the row refer to the same
                // entry until the list changes and Update runs again.
                new PairTextHandler(text, i, Source);
            }
        }
        #region 選択変更メソッド
        /// <summary>
        /// 範囲選択を行います
        /// </summary>
        /// <param name="index">選択範囲の先頭インデックス</param>
        /// <param name="count">選択数</param>
        private void Select(int index, int count)
        {
            // The range is normalised to a positive count: index 5 with count -2 becomes index 3,
            // count 2, which is rows 3 to 4.
            if(count < 0)
            {
                index += count;
                count = -count;
            }

            // Rows before 0 are cut off: index -1 with count 3 becomes index 0, count 2.
            if(index < 0)
            {
                count += index;
                index = 0;
            }

            // Rows past the end are cut off: with 10 rows, index 8 and count 5 becomes count 2.
            if (Body.RowDefinitions.Count < index + count)
            {
                count = Body.RowDefinitions.Count - index;
            }
            
            // A range left empty by clipping changes nothing and raises no event.
            if(count < 1)
            {
                return;
            }

            Rectangle toSingle = null;

            Rectangle next = null;  // 選択範囲の終端と重なっている部分
            int top = -1;           // 先頭の選択部分が選択範囲の前にある時、添え字を保存しておく。

            // Blocks starting at or above index only update top, so top ends as the last such
            // block. For the first block below index, later blocks are checked against the range
            // end and either removed or kept as next.
            for (int i = 0; i < Selections.Count; i++)
            {
                var rectangle = Selections[i];
                int start = GetRow(rectangle);
                int span = GetRowSpan(rectangle);

                if (start <= index)
                {
                    // 現在の選択部分が選択範囲の前にあるなら、添え字だけ保存して次へ
                    top = i;
                    continue;
                }

                for (int j = Selections.Count - 1; i < j; j--)
                {
                    rectangle = Selections[j];
                    start = GetRow(rectangle);

                    //現在の選択部分が選択範囲の中に含まれているかを調査
                    if (start <= index + count)
                    {
                        // A block ending before the range end is swallowed by the new range and
                        // removed.
                        if (start + span < index + count)
                        {
                            Body.Children.Remove(rectangle);
                            Selections.RemoveAt(j);
                        }
                        else if (index < start)
                        {
                            // A block starting inside the range and reaching past its end is kept,
                            // to be stretched upward later.
                            next = rectangle;
                        }
                        else
                        {
                            // Otherwise the range is already covered, so the block only takes
                            // focus and the method returns without raising SelectionChanged.
                            rectangle.Focus();
                            return;
                        }

                        // Every block between i and the one just handled lies inside the range and
                        // is removed.
                        for (j--; i < j; j--)
                        {
                            Body.Children.Remove(Selections[j]);
                            Selections.RemoveAt(j);
                        }
                    }
                }
            }

            // 先頭の選択部分が選択範囲の前にある場合
            if (0 <= top)
            {
                var rectangle = Selections[top];
                int start = GetRow(rectangle);
                int span = GetRowSpan(rectangle);

                // 選択部分と選択範囲が重なっている場合
                if (start + span >= index)
                {
                    // 終端の重なりがないなら、重なりの有無を確認する
                    if (next is null)
                    {
                        // If the block stops before the range end, it is later stretched as
                        // toSingle. Otherwise it already contains the range, so only focus moves
                        // and no event is raised.
                        if (start + span < index + count)
                        {
                            toSingle = rectangle;
                        }
                        else
                        {
                            rectangle.Focus();
                            return;
                        }
                    }
                    #region 先頭選択部分を飲み込む
                    else
                    {
                        // With next set, the range is widened to begin at this block, which is
                        // then removed. A block at row 2 span 2 and a range at index 3 with count
                        // 4 give index 2, count 5.
                        count = index + count - start;
                        index = start;
                        Body.Children.Remove(rectangle);
                        Selections.RemoveAt(top);
                    }
                    #endregion
                }
            }

            Rectangle result = null;

            // 結果部分が選択部分と重なっていないとき
            if (toSingle is null)
            {
                if (next is null)
                {
                    // A new block is focusable so it can take focus at the end. That focus is what
                    // SelectionEventHandler later reads as the Shift anchor.
                    result = new Rectangle()
                    {
                        Focusable = true,
                        HorizontalAlignment= HorizontalAlignment.Stretch,
                        VerticalAlignment= VerticalAlignment.Stretch,
                        Fill                = Brushes.PowderBlue,
                        Margin              = new Thickness(0, 0, 0, 1 ),
                    };

                    SetColumn(result, 0);
                    // The highlight covers every column of the chosen rows.
                    SetColumnSpan(result, Body.ColumnDefinitions.Count);
                    SetRow(result, index);
                    SetRowSpan(result, count);

                    // Inserting at child index 0 keeps the highlight behind the labels and text
                    // boxes, since later children draw on top.
                    Body.Children.Insert(0, result);

                    // top was the last block starting at or above index, so the new block goes
                    // right after it and Selections keeps row order. With top at -1, the new block
                    // becomes the first entry.
                    top++;

                    Selections.Insert(top, result);
                }
                else
                {
                    result = next;
                    // next is stretched up to start at index while keeping its end. Row 6 span 3
                    // with index 4 becomes row 4 span 5, which is rows 4 to 8.
                    SetRowSpan(next, GetRow(next) + GetRowSpan(next) - index);
                    SetRow(next, index);
                }
            }
            // 結果部分が選択部分と重なっているとき
            else if (next is null)
            {
                result = toSingle;
                // toSingle keeps its start and is extended to the range end. Row 1 span 3 with
                // index 2 and count 4 gets span 5, which is rows 1 to 5.
                SetRowSpan(toSingle, index + count - GetRow(toSingle));
            }
            else
            {
                return;
            }

            // The block at position top is finally joined with any neighbour that touches it
            // without a gap.
            var rectangle2 = Selections[top];

            int start2 = GetRow(rectangle2);
            int span2 = GetRowSpan(rectangle2);

            if (top < Selections.Count - 1)
            {
                // "result"の下端の重なり
                var next2 = Selections[top + 1];
                int start3 = GetRow(next2);

                // Blocks at row 2 span 2 and row 4 span 2 touch, so the first becomes span 4 (rows
                // 2 to 5) and the second is removed.
                if (start3 == start2 + span2)
                {
                    SetRowSpan(rectangle2, start3+GetRowSpan(next2) - start2);
                    Body.Children.Remove(next2);
                    Selections.RemoveAt(top + 1);
                }
            }

            if (0 < top)
            {
                // "result"の上端の重なり
                var next3 = Selections[top - 1];
                int start4 = GetRow(next3);

                // The same test upward: a previous block ending exactly where this one starts
                // absorbs it.
                if (start4 + GetRowSpan(next3) == start2)
                {
                    SetRowSpan(next3, start2+span2 - start4);
                    Body.Children.Remove(rectangle2);
                    Selections.RemoveAt(top);
                }
            }

            // result ends up focused, which becomes the focused element of Body's focus scope that
            // Shift selection reads.
            result.Focus();

            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 選択を反転を行います
        /// </summary>
        /// <param name="index">選択範囲の先頭インデックス</param>
        /// <param name="count">選択数</param>
        private void Reverse(int index, int count)
        {
            // The range is normalised and clipped exactly as in Select, and an empty range returns
            // without an event.
            if (count < 0)
            {
                index += count;
                count = -count;
            }

            if (index < 0)
            {
                count += index;
                index = 0;
            }

            if (Body.RowDefinitions.Count < index + count)
            {
                count = Body.RowDefinitions.Count - index;
            }
            
            if(count < 1)
            {
                return;
            }

            int top = -1;       // 先頭の選択部分が選択範囲の前にある時、添え字を保存しておく。
            bool isRemoved = false;

            for (int i = 0; i < Selections.Count; i++)
            {
                var rectangle = Selections[i];
                int start = GetRow(rectangle);
                int span = GetRowSpan(rectangle);

                // A block starting above the range is either remembered in top or, if it runs past
                // the range end, split around the range.
                if (start < index)
                {
                    // 現在の選択部分が選択範囲前にあり、先頭の要素に掛かっているときは、結果部分の先頭はその後にあるから、
                    // 現在の選択部分を調整し、"Select"メソッドに回す。
                    if ((long)(start - index) * (long)(start + span - index - count) < 0)
                    {
                        // The block is cut to end just above the range, and the part below is
                        // reselected through Select, which raises SelectionChanged. Rows 2 to 9
                        // (row 2 span 8) toggled at index 4 with count 2 become rows 2 to 3 and
                        // rows 6 to 9.
                        SetRowSpan(rectangle, index - start);

                        Select(index + count, start + span - index - count);

                        return;
                    }
                    top = i;
                    continue;
                }

                // Later blocks are scanned from the end. Any block starting inside the range is
                // trimmed or removed, and so is every block between it and i.
                for (int j = Selections.Count; i < j--;)
                {
                    rectangle = Selections[j];
                    start = GetRow(rectangle);

                    if (start < index + count)
                    {
                        isRemoved = true;

                        // 現在の選択部分が選択範囲の前から次へ貫いている場合
                        if (start + span > index + count)
                        {
                            SetRow(rectangle, index + count);
                            SetRowSpan(rectangle, start + span - index - count);
                        }
                        else
                        {
                            Body.Children.Remove(rectangle);
                            Selections.RemoveAt(j);
                        }

                        for (j--; i < j; j--)
                        {
                            Body.Children.Remove(Selections[j]);
                            Selections.RemoveAt(j);
                        }
                    }
                }
            }
            // 先頭の選択部分が選択範囲の前があり、前半部分のみが重なっている場合
            if (0 <= top)
            {
                var rectangle = Selections[top];
                int start = GetRow(rectangle);
                int span = GetRowSpan(rectangle);

                // The block above is cut to end before the range: row 1 span 4 with index 3
                // becomes span 2, which is rows 1 to 2.
                if (start + span > index)
                {
                    isRemoved = true;
                    SetRowSpan(rectangle, index - start);
                }
            }
            // 選択部分と重ならなかったときは、そのまま選択する
            if (!isRemoved)
            {
                Select(index, count);
            }

            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Removes every highlight from Body and empties Selections. SelectionChanged is raised
        /// only if there was something to clear.
        /// </summary>
        private void Clear()
        {
            for (int i=0; i<Selections.Count; i++)
            {
                Body.Children.Remove(Selections[i]);
            }

            int count = Selections.Count;

            Selections.Clear();

            if(0 < count)
            {
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        #endregion

        /// <summary>
        /// Connects one row's TextBox to the DataSet at its index through the TextBoxEventHandler
        /// base; the overrides define how that entry's Value is read and written.
        /// </summary>
        private class PairTextHandler : TextBoxEventHandler<DataSet>
        {
            public PairTextHandler(TextBox box, int index, IReadOnlyList<DataSet> sets) : base(box, index, sets, false) { }

            protected override string GetValue()
            {
                return Element?.Value?.ToString();
            }

            protected override bool SetValue()
            {
                var set = Element;

                if (set is null) return false;

                string value = TextBox.Text;

                // Empty text is stored as null, so clearing a box clears the value.
                if (value == string.Empty)
                {
                    value = null;
                }

                // A stored empty string is turned into null first, so empty and null count as the
                // same value and no change is reported between them.
                if (Equals(set.Value,string.Empty))
                {
                    set.Value = null;
                }

                // Returns false when the value is unchanged; true is returned only after a new
                // value has been written.
                if (Equals(set.Value, value))
                {
                    return false;
                }

                set.Value = value;

                return true;
            }
        }

        /// <summary>
        /// Keeps the header grid's columns as wide as the body's. On Loaded and on each SizeChanged
        /// of the body, every header column gets the matching body column's ActualWidth in pixels.
        /// The destination needs at least as many columns as the source.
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

            private Grid Source
            {
                get;
            }

            private Grid Destination
            {
                get;
            }

            private void Grid_Loaded(object sender, RoutedEventArgs e)
            {
                for (int i = 0; i < Source.ColumnDefinitions.Count; i++)
                {
                    Destination.ColumnDefinitions[i].Width = new GridLength(Source.ColumnDefinitions[i].ActualWidth);
                }
            }

            private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
            {
                Grid_Loaded(sender, e);
            }
        }

        /// <summary>
        /// 選択範囲の表示の操作を処理するクラスです。
        /// </summary>
        private class SelectionEventHandler
        {
            /// <summary>
            /// SelectionEventHandlerクラスの新しいインスタンスを生成します
            /// </summary>
            /// <param name="grid"><see cref="PairListGrid"/>クラスのインスタンス</param>
            /// <param name="body">コンテンツを表示するグリッド</param>
            public SelectionEventHandler(PairListGrid grid, FrameworkElement body)
            {
                ListGrid = grid;
                Body = body;

                // Body becomes its own focus scope, so GetFocusedElement(Body) in Select returns
                // the block that was focused last inside it.
                FocusManager.SetIsFocusScope(body, true);

                // Only the left button starts a selection. The move handler is attached on press
                // and detached on release.
                body.MouseLeftButtonDown += Grid_MouseLeftButtonDown;
                body.MouseLeftButtonUp += Grid_MouseLeftButtonUp;

            }

            /// <summary>
            /// <see cref="Controls.PairListGrid"/>クラスのインスタンスを取得します
            /// </summary>
            private PairListGrid ListGrid
            {
                get;
            }

            /// <summary>
            /// コンテンツを表示するグリッドを取得します
            /// </summary>
            private FrameworkElement Body
            {
                get;
            }

            /// <summary>
            /// マウスの左ボタンが押された時に実行されます。
            /// </summary>
            private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
            {
                int index = GetIndex(e);

                // Presses outside the title labels are left unhandled.
                if (index < 0)
                {
                    return;
                }

                e.Handled = true;

                // Capturing the mouse keeps move and release events coming to Body while the
                // pointer is dragged off the labels or out of the control.
                Body.CaptureMouse();

                Select(index);

                Body.MouseMove += Grid_MouseMove;
            }

            /// <summary>
            /// マウスの左ボタンが離された時に実行されます。
            /// </summary>
            private void Grid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
            {
                // A release without capture belongs to a press this handler did not take, so it is
                // ignored.
                if (!Body.IsMouseCaptured)
                {
                    return;
                }

                e.Handled = true;

                Body.MouseMove -= Grid_MouseMove;
                Body.ReleaseMouseCapture();
            }

            /// <summary>
            /// マウスが動いた時に実行されます
            /// </summary>
            private void Grid_MouseMove(object sender, MouseEventArgs e)
            {
                // Moves arriving after capture was lost by other means are dropped here.
                if (!Body.IsMouseCaptured)
                {
                    return;
                }

                int index = GetIndex(e);
                
                if (index < 0)
                {
                    return;
                }

                e.Handled = true;

                // Each move reselects as if the row were clicked with the current modifiers.
                // Without Shift or Ctrl only the row under the pointer stays selected; Shift
                // extends from the focused block; Ctrl toggles the row again on each move event.
                Select(index);
            }

            /// <summary>
            /// 指定された座標がどの見出しの上にあるかを調べます
            /// </summary>
            /// <param name="e">座標</param>
            /// <returns>見つかれば行番号を返します、見つからなければ"-1"を返します。</returns>
            private int GetIndex(MouseEventArgs e)
            {
                int index = -1;

                // Only the title labels are tested, in row order, and the first one containing the
                // point wins. Points over the value boxes give -1.
                for (int i = 0; i < this.ListGrid.Labels.Count; i++)
                {
                    var label = this.ListGrid.Labels[i];

                    var position = e.GetPosition(label);

                    // Positions are relative to each label, so the point is inside when X is in 0
                    // to ActualWidth and Y is in 0 to ActualHeight.
                    if (0 <= position.X && 0 <= position.Y && position.X < label.ActualWidth && position.Y < label.ActualHeight)
                    {
                        index = GetRow(label);
                        break;
                    }
                }

                return index;
            }

            /// <summary>
            /// 選択部分を表示します。
            /// </summary>
            /// <param name="index">選択範囲の先頭インデックス</param>
            private void Select(int index)
            {
                int start = index;
                int end = start;
                UIElement focusElement = null;

                // The focused block is looked up only when something is selected, so Shift with an
                // empty selection selects just the clicked row.
                if (0 < this.ListGrid.SelectedCount)
                {
                    focusElement = FocusManager.GetFocusedElement(Body) as UIElement;
                }

                if ((Keyboard.Modifiers & ModifierKeys.Control) == 0)
                {
                    // With Shift, the range runs from the focused block to the clicked row. For a
                    // block at rows 2 to 4, a click on row 7 gives start 2, end 7, and a click on
                    // row 0 gives start 0, end 4.
                    if (!(focusElement is null) && (Keyboard.Modifiers & ModifierKeys.Shift) != 0)
                    {
                        start = GetRow(focusElement);
                        end = start + GetRowSpan(focusElement) - 1;

                        if (index < start)
                        {
                            start = index;
                        }
                        else
                        {
                            end = index;
                        }
                    }

                    // Everything else is cleared first, so the result is exactly start to end. end
                    // is inclusive, hence end + 1 - start rows.
                    this.ListGrid.Clear();
                    this.ListGrid.Select(start, end + 1 - start);
                }
                else
                {
                    // Ctrl toggles only the clicked row and leaves the other blocks as they are.
                    this.ListGrid.Reverse(index, 1);
                }
            }
        }
    }
}
