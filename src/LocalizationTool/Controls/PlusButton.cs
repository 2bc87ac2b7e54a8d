/*
 * Gives a 25-by-25 button showing a maroon plus sign that opens a small borderless text-entry
 * window just below itself. The window is shown without blocking and finds its owner by climbing
 * the button's logical parents. It closes on Return, on Escape after clearing its text, or when
 * its text box loses keyboard focus. Whichever way it closes, the button's Closed event is raised
 * with the text left in the box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Shapes;

namespace Dranovel.Alletra.LocalizationTool.Controls
{
    internal class PlusButton : ImageButton
    {
        #region 公開プロパティ・イベント

        /// <summary>
        /// Raised after every popup closes, including one cancelled with Escape, in which case
        /// handlers receive the cleared text.
        /// </summary>
        public event EventHandler<PlusEventArgs>? Closed;

        public class PlusEventArgs : EventArgs
        {
            public PlusEventArgs(string text)
            {
                Text = text;
            }

            public string Text { get; }
        }

        #endregion
        #region コンストラクター

        public PlusButton()
        {
            HorizontalAlignment = HorizontalAlignment.Left;
            VerticalAlignment = VerticalAlignment.Top;
            Width = 25;
            Height = 25;
            ToolTip = "Add an entry.";

            var grid = new Grid
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
            };
            this.Content = grid;

            var rect = new Rectangle
            {
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                Fill = Brushes.Maroon,
                Width = 5,
                Height = 17,
            };
            grid.Children.Add(rect);

            rect = new()
            {
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                Fill = Brushes.Maroon,
                Width = 17,
                Height = 5,
            };
            grid.Children.Add(rect);

            Click += PlusButton_Click;
        }

        private class PlusPopup : Window
        {
            public PlusPopup(Button button)
            {
                Window? owner = null;

                // Walks up Parent from the button and stops at the first Window; if the chain ends
                // first, the popup has no owner.
                for (FrameworkElement? element = button; element != null; element = element.Parent as FrameworkElement)
                {
                    owner = element as Window;

                    if (owner != null)
                        break;
                }

                Owner = owner;
                WindowStyle = WindowStyle.None;
                AllowsTransparency = true;
                ShowInTaskbar = false;
                WindowStartupLocation = WindowStartupLocation.Manual;

                this.Background = Brushes.Transparent;
                var effect = new DropShadowEffect
                {
                    Color = Colors.Black,
                    Direction = 360 - 45,
                    ShadowDepth = 5,
                    BlurRadius = 5,
                    Opacity = 0.5,
                };
                var boxWidth = 100d;
                var boxHeight = 25d;
                // The window is enlarged by shadow depth plus blur so the text box's shadow is not
                // cut off: 100 + 10 gives a width of 110, and 25 + 10 gives a height of 35.
                var shadow = effect.ShadowDepth + effect.BlurRadius;
                Width = boxWidth + shadow;
                Height = boxHeight + shadow;

                // PointToScreen gives device pixels; Left, Top and the virtual screen size are in
                // device-independent units, so the point is converted to them.
                var p = button.PointToScreen(new Point(0, button.ActualHeight));
                p = PresentationSource.FromVisual(button)!.CompositionTarget.TransformFromDevice.Transform(p);

                // Shifts the box left by exactly its overflow past the virtual screen width; with
                // p.X = 1900 and a width of 1920 the overflow is 80, so Left becomes 1820.
                if (p.X + boxWidth > SystemParameters.VirtualScreenWidth)
                {
                    Left = p.X - (p.X + boxWidth - SystemParameters.VirtualScreenWidth);
                }
                else
                {
                    Left = p.X;
                }

                // If the box would run off the bottom, it is placed above the button instead; with
                // a 25-high button and p.Y = 1070 on a 1080-high screen, Top is 1070 - 25 - 25 =
                // 1020.
                if (p.Y + boxHeight > SystemParameters.VirtualScreenHeight)
                {
                    Top = p.Y - button.ActualHeight - boxHeight;
                }
                else
                {
                    Top = p.Y;
                }

                TextBox = new()
                {
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Top,
                    HorizontalContentAlignment = HorizontalAlignment.Left,
                    VerticalContentAlignment = VerticalAlignment.Center,
                    Width = boxWidth,
                    Height = boxHeight,
                    Effect = effect,
                };
                this.Content = TextBox;

                // Focusing the text box once the window is loaded sends typing straight into it,
                // and a later click elsewhere then raises LostKeyboardFocus, which closes the
                // popup.
                this.Loaded += (sender, e) =>
                {
                    TextBox.Focus();
                };

                TextBox.KeyDown += TextBox_KeyDown;
                TextBox.LostKeyboardFocus += TextBox_LostKeyboardFocus;
            }

            public TextBox TextBox { get; }

            private void TextBox_KeyDown(object sender, KeyEventArgs e) // Key: TextBox
            {
                if (e.Key == Key.Return)
                {
                    this.Close();
                }
                else if (e.Key == Key.Escape)
                {
                    TextBox.Text = null;
                    this.Close();
                }
            }

            private void TextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) // LostKeyboardFocus: TextBox
            {
                // Close runs only while the window is still shown, so a focus change after it has
                // been hidden does nothing.
                if (IsVisible)
                {
                    this.Close();
                }
            }
        }

        #endregion

        private void PlusButton_Click(object sender, RoutedEventArgs e) // Button
        {
            // Each click builds a new popup; the subscription to its Closed event is what carries
            // the entered text back out.
            var popup = new PlusPopup(this);

            popup.Closed += Popup_Closed;
            popup.TextBox.Text = null;
            popup.Show();
        }

        private void Popup_Closed(object? sender, EventArgs e)
        {
            // The sender is a PlusPopup because this handler is attached only to popups made in
            // PlusButton_Click.
            Closed?.Invoke(this, new((sender as PlusPopup)!.TextBox.Text));
        }
    }
}
