/*
 * Binds one TextBox to the item at a fixed index of a shared list and handles its keyboard
 * navigation, cancelling and committing. Subclasses supply GetValue, which Escape uses to restore
 * the box. They also supply SetValue, which runs on every focus loss to write the text back and
 * report a change. After a change, pattern items are rechecked as regular expressions and the main
 * window is told there is unsaved data.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dranovel.Alletra.LocalizationTool.Controls
{
    internal abstract class TextBoxEventHandler<T>
        where T : class
    {
        public TextBoxEventHandler(TextBox box, int index, IReadOnlyList<T> sets, bool pattern)
        {
            Source = sets;
            TextBox = box;
            Index = index;
            IsPattern = pattern;

            box.PreviewKeyDown += Box_PreviewKeyDown;
            box.KeyDown += Box_KeyDown;
            box.LostKeyboardFocus += Box_LostKeyboardFocus;

            Validate();
        }

        #region リスト記憶用のプロパティ

        /// <summary>
        /// 明示的に無効な値。
        /// </summary>
        protected int Index { get; } = -1;
        protected TextBox TextBox { get; }
        protected IReadOnlyList<T> Source { get; }
        /// <summary>
        /// Null when Index lies outside the list, for example -1 or any index past the last item.
        /// </summary>
        protected T? Element => (Index >= 0 && Index <= Source.Count - 1) ?
            Source[Index] : default;
        protected bool IsPattern { get; }

        #endregion

        #region シリアライズ用のメソッド

        protected abstract string? GetValue();
        protected abstract bool SetValue();

        #endregion

        #region その他

        /// <summary>
        /// 正規表現として正しいかを判定して、
        /// 間違っている場合・無効な場合はテキストボックスの背景色を赤く変更する。
        /// </summary>
        private void Validate()
        {
            if (!IsPattern)
            {
                return;
            }

            // An empty box counts as valid; otherwise constructing a Regex throws for a malformed
            // pattern, which switches the box to the invalid background.
            try
            {
                var value = TextBox.Text;

                if (!string.IsNullOrEmpty(value))
                {
                    _ = new System.Text.RegularExpressions.Regex(value);
                }

                TextBox.Background = null;
            }
            catch
            {
                TextBox.Background = Common.Invalid;
            }
        }

        /// <summary>
        /// Handled in the preview phase so the arrows are seen before the TextBox uses them; focus
        /// moves only when a row exists in that direction.
        /// </summary>
        private void Box_PreviewKeyDown(object sender, KeyEventArgs e) // Key: TextBox
        {
            if (e.Key == Key.Down)
            {
                if (Index < Source.Count - 1)
                {
                    _ = TextBox.MoveFocus(new(FocusNavigationDirection.Down));
                }
            }
            else if (e.Key == Key.Up)
            {
                if (Index > 0)
                {
                    _ = TextBox.MoveFocus(new(FocusNavigationDirection.Up));
                }
            }
        }

        private void Box_KeyDown(object sender, KeyEventArgs e) // Key: TextBox
        {
            if (e.Key == Key.Return)
            {
                if (Index < Source.Count - 1)
                {
                    _ = TextBox.MoveFocus(new(FocusNavigationDirection.Down));
                }
                else
                {
                    MainWindow.MoveFocus(TextBox);
                }
            }
            else if (e.Key == Key.Escape)
            {
                // Restores the stored value before focus leaves, so the commit on focus loss finds
                // nothing changed.
                if (Index > -1 && Index < Source.Count)
                {
                    TextBox.Text = GetValue();
                }
                else
                {
                    TextBox.Text = null;
                }

                MainWindow.MoveFocus(TextBox);
            }
        }

        private void Box_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) // LostKeyboardFocus: TextBox
        {
            // -1は無効な値で呼ばれたということだから
            if (Index < 0 || Index > Source.Count - 1)
            {
                return;
            }

            // Nothing is revalidated or marked unsaved when SetValue reports no change.
            if (SetValue() == false)
            {
                return;
            }

            Validate();
            
            MainWindow.MarkUnsaved(TextBox);
        }

        #endregion
    }
}
