/*
 * Shows an editable list of strings: a strip of add and remove buttons above a bordered ListBox
 * whose items are drawn by the nested ListElement. The list passed to the constructor is used
 * directly as the ListBox's items. The add and remove handlers change it in place, then reassign
 * ItemsSource so the view is rebuilt. Clicking add disables both buttons until the add button
 * raises Closed. The remove button is enabled only while the ListBox has a selection, as tracked
 * by the Loaded and SelectionChanged handlers. Every change in the list's count also calls
 * MainWindow.MarkUnsaved with this control.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Dranovel.Alletra.LocalizationTool.Controls
{
    /// <summary>
    /// ListGridクラスは、リストを表示するコントロールです。
    /// </summary>
    internal class ListGrid : Grid
    {
        /// <summary>
        /// ListGridクラスの新しいインスタンスを生成します
        /// </summary>
        /// <param name="source">リストのデータ</param>
        public ListGrid(IList<string> source)
        {
            // The caller's list is stored as is, not copied, so every add and remove below changes
            // that same list object.
            Source = source;

            HorizontalAlignment = HorizontalAlignment.Stretch;
            VerticalAlignment   = VerticalAlignment  .Stretch;

            // Row 0 sizes itself to the button strip, and row 1 takes all remaining height for the
            // list.
            RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
            RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });

            var controllers = new StackPanel()
            {
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment   = VerticalAlignment  .Top,
                Orientation         = Orientation.Horizontal,
                Margin              = new Thickness(0, 0, 0, 1),
            };

            SetRow(controllers, 0);
            Children.Add(controllers);

            Plus = new PlusButton() { Margin = new Thickness(0, 0, 1, 0), };
            Plus.Click += Plus_Click;
            Plus.Closed += Plus_Closed;

            controllers.Children.Add(Plus);

            Minus = new MinusButton() { Margin = new Thickness(0, 0, 1, 0), };
            Minus.Click += Minus_Click;

            controllers.Children.Add(Minus);

            var frame = new Border()
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment   = VerticalAlignment  .Stretch,
                Background          = Common.Background,
                BorderBrush         = Common.LineBrush,
                BorderThickness     = new Thickness(1)
            };

            SetRow(frame, 1);
            Children.Add(frame);

            // ItemTemplate builds a new ListElement for every item, so each string becomes that
            // element's DataContext. Extended selection lets several entries be selected with
            // Shift or Ctrl, and Minus_Click removes all of them together.
            ListBox = new ListBox
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment   = VerticalAlignment  .Stretch,
                BorderBrush         = Common.LineBrush,
                BorderThickness     = new Thickness(0, 0, 0, 1),
                ItemTemplate        = new DataTemplate(typeof(ListElement))
                {
                    VisualTree = new FrameworkElementFactory(typeof(ListElement))
                },
                ItemsSource         = Source,
                SelectionMode       = SelectionMode.Extended,
            };

            // Both handlers keep the remove button's enabled state in step with the current
            // selection.
            ListBox.Loaded += ListBox_Loaded;
            ListBox.SelectionChanged += ListBox_SelectionChanged;

            frame.Child = ListBox;
        }

        #region プロパティ
        /// <summary>
        /// リストのデータを取得します
        /// </summary>
        private IList<string> Source
        {
            get;
        }

        /// <summary>
        /// リストを表示するコントロールを取得します
        /// </summary>
        private ListBox ListBox
        {
            get;
        }

        /// <summary>
        /// 追加ボタンを取得します
        /// </summary>
        private PlusButton Plus
        {
            get;
        }

        /// <summary>
        /// 削除ボタンを取得します
        /// </summary>
        private MinusButton Minus
        {
            get;
        }
        #endregion

        #region 追加
        /// <summary>
        /// 追加ボタンのクリックイベントを処理します
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">　イベント データ</param>
        private void Plus_Click(object sender, RoutedEventArgs e)
        {
            // Both buttons stay disabled until Plus_Closed runs, so the list cannot be changed
            // through them in between.
            Plus.IsEnabled = false;
            Minus.IsEnabled = false;
        }

        /// <summary>
        /// 追加ダイアログを閉じるイベントを処理します
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">　イベント データ</param>
        private void Plus_Closed(object sender, PlusButton.PlusEventArgs e)
        {
            // A null or empty text adds nothing, but the buttons are still restored below.
            if (!(string.IsNullOrEmpty(e.Text)))
            {
                int before = Source.Count;
                
                Source.Add(e.Text);

                // The view is refreshed and the document marked unsaved only when the count
                // actually changed.
                if (Source.Count != before)
                {
                    // Assigning the same list again would leave the property unchanged, so the
                    // ListBox would not regenerate its items. Clearing it to null first forces a
                    // full rebuild that shows the new entry.
                    ListBox.ItemsSource = null;
                    ListBox.ItemsSource = Source;

                    MainWindow.MarkUnsaved(this);
                }
            }

            // Plus_Click disabled remove regardless of selection, so it is re-enabled here only if
            // an entry is still selected.
            if (ListBox.SelectedIndex < 0)
            {
                Minus.IsEnabled = false;
            }
            else
            {
                Minus.IsEnabled = true;
            }

            Plus.IsEnabled = true;
        }
        #endregion

        #region 削除
        /// <summary>
        /// 削除ボタンのクリックイベントを処理します
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント データ</param>
        private void Minus_Click(object sender, RoutedEventArgs e)
        {
            // The count taken here lets the method tell afterwards whether anything was removed.
            int before = Source.Count;

            var items = ListBox.SelectedItems;

            for (int index = 0; index < items.Count; index++)
            {
                // Entries are found by string value, so when the list holds duplicate strings the
                // first equal entry is the one removed.
                int i = Source.IndexOf((string)items[index]!);

                // If a selected string is no longer in the list, the method returns at once,
                // skipping the refresh and the unsaved mark below.
                if (i < 0 || i > Source.Count - 1)
                {
                    return;
                }

                Source.RemoveAt(i);
            }

            // The view is rebuilt and the document marked unsaved only if something was removed;
            // Plus_Closed explains why null is assigned first.
            if (Source.Count != before)
            {
                ListBox.ItemsSource = null;
                ListBox.ItemsSource = Source;

                MainWindow.MarkUnsaved(this);
            }
        }
        #endregion

        #region 選択
        /// <summary>
        /// 読み込んだ時、選択しているインデックスが無ければ、削除ボタンを無効にします
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント データ</param>
        private void ListBox_Loaded(object sender, RoutedEventArgs e)
        {
            // This handler only disables the button; it is enabled later by SelectionChanged or
            // Plus_Closed.
            if (ListBox.SelectedIndex < 0)
            {
                Minus.IsEnabled = false;
            }
        }

        /// <summary>
        /// 選択が変更された時、選択しているインデックスが無ければ、削除ボタンを無効にします
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント データ</param>
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any non-negative SelectedIndex means at least one entry is selected, which is enough
            // to enable remove.
            if (ListBox.SelectedIndex < 0)
            {
                Minus.IsEnabled = false;
            }
            else
            {
                Minus.IsEnabled = true;
            }
        }
        #endregion

        #region リスト要素クラス
        /// <summary>
        /// ListBoxの要素を表示するクラスです。
        /// </summary>
        private class ListElement : Grid
        {
            /// <summary>
            /// ListElementクラスの新しいインスタンスを生成します。
            /// </summary>
            public ListElement()
            {
                HorizontalAlignment = HorizontalAlignment.Stretch;
                VerticalAlignment   = VerticalAlignment  .Top;
                // Each row is a fixed 25 units tall.
                Height              = 25;

                var text = new TextBlock()
                {
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment   = VerticalAlignment  .Center,
                    Margin              = new Thickness(5, 0, 0, 0),
                    TextAlignment       = TextAlignment.Left,
                };

                Children.Add(text);

                // The text is read once, on Loaded, from DataContext, which the ListBox sets to
                // the item string.
                Loaded += (sender, e) => text.Text = DataContext.ToString();
            }
        }
        #endregion
    }
}
