/*
 * Builds the top bar of MainWindow: Open and Save buttons, a text box for the language name and a
 * drop-down for the language tag. The buttons forward to the window's Open and Save. The name box
 * writes to DataProvider.Name only when it loses keyboard focus. The tag selector writes to
 * DataProvider.Tag when its selection changes. Both editors treat an empty string and null as the
 * same value, tint themselves when the value is empty, and set Window.Saved to false only when the
 * stored value actually changes. MainWindow.Update creates a new panel each time, so the panel
 * reads the provider that is current at that moment.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Dranovel.Alletra.LocalizationTool.Controls;

namespace Dranovel.Alletra.LocalizationTool
{
    /// <summary>
    /// The panel that will be displayed on top of the main window.
    /// </summary>
    internal class HeaderPanel : StackPanel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HeaderPanel"/> class.
        /// </summary>
        /// <param name="window">The <see cref="MainWindow"/>.</param>
        public HeaderPanel(MainWindow window)
        {
            // Window must be set first, because the constructor and TagSelector both read
            // Window.DataProvider while building their controls.
            Window = window;
            this.HorizontalAlignment = HorizontalAlignment.Stretch;
            this.VerticalAlignment = VerticalAlignment.Top;
            this.Margin = new Thickness(5, 0, 1, 5);
            Orientation = Orientation.Horizontal;

            // Open file
            {
                // The buttons only call MainWindow.Open and MainWindow.Save. Open rebuilds the UI,
                // this panel included.
                var button = new Button();
                button.Margin = new Thickness(0, 0, 1, 0);
                button.Padding = new Thickness(5, 0, 5, 0);
                button.MinWidth = 50;
                button.Content = "Open";
                button.Click += Open_Click;
                this.Children.Add(button);
            }

            // Save file
            {
                var button = new Button();
                button.Margin = new Thickness(0, 0, 1, 0);
                button.Padding = new Thickness(5, 0, 5, 0);
                button.MinWidth = 50;
                button.Content = "Save";
                button.Click += Save_Click;
                this.Children.Add(button);
            }

            // Language Name --------
            {
                var label = new TextBlock();
                label.HorizontalAlignment = HorizontalAlignment.Left;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.TextAlignment = TextAlignment.Right;
                label.Margin = new Thickness(20, 0, 5, 0);
                label.Text = "Language name";
                this.Children.Add(label);
            }

            {
                // Starts from the provider's name. Typing alone changes nothing in the provider
                // until the commit in Name_LostKeyboardFocus.
                LanguageName = new TextBox();
                LanguageName.HorizontalAlignment = HorizontalAlignment.Left;
                LanguageName.VerticalAlignment = VerticalAlignment.Stretch;
                LanguageName.HorizontalContentAlignment = HorizontalAlignment.Left;
                LanguageName.VerticalContentAlignment = VerticalAlignment.Center;
                LanguageName.Width = 200;
                LanguageName.Text = window.DataProvider.Name;
                // KeyDown handles Return and Escape; LostKeyboardFocus does the actual commit.
                LanguageName.KeyDown += Name_KeyDown;
                LanguageName.LostKeyboardFocus += Name_LostKeyboardFocus;
                this.Children.Add(LanguageName);
            }
            // ----------------------

            // Language Tag ---------
            {
                var label = new TextBlock();
                label.HorizontalAlignment = HorizontalAlignment.Left;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.TextAlignment = TextAlignment.Right;
                label.Margin = new Thickness(20, 0, 5, 0);
                label.Text = "Language tag";
                this.Children.Add(label);
            }

            {
                // Built after Window is set, because its constructor reads
                // panel.Window.DataProvider.Tag.
                LanguageTag = new TagSelector(this);
                LanguageTag.HorizontalAlignment = HorizontalAlignment.Left;
                LanguageTag.VerticalAlignment = VerticalAlignment.Stretch;
                LanguageTag.Width = 100;
                this.Children.Add(LanguageTag);
            }
            // ----------------------

            if (string.IsNullOrEmpty(LanguageName.Text))
                LanguageName.Background = Controls.Common.Invalid;
            else
                LanguageName.Background = null;
        }

        /// <summary>
        /// Gets the language name.
        /// </summary>
        public string Text
        {
            // MainWindow.Save uses this as the default file name. It is the box's current text,
            // which can differ from DataProvider.Name before the box loses focus.
            get
            {
                return LanguageName.Text;
            }
        }

        /// <summary>
        /// Gets the window that owns this panel.
        /// </summary>
        private MainWindow Window
        {
            get;
        }

        private TextBox LanguageName
        {
            get;
        }

        private TagSelector LanguageTag
        {
            get;
        }

        private void Open_Click(object sender, RoutedEventArgs e)
        {
            Window.Open();
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            Window.Save();
        }

        private void Name_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Clearing focus raises LostKeyboardFocus on the box, which commits the typed name
                // before focus moves on.
                Keyboard.ClearFocus();
                (sender as FrameworkElement)?.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
            else if (e.Key == Key.Escape)
            {
                // The text is restored before focus moves. When the lost-focus commit then runs,
                // the box already matches the provider, so nothing is marked unsaved.
                LanguageName.Text = Window.DataProvider.Name;
                MainWindow.MoveFocus(this);
            }
        }

        private void Name_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // An empty box is treated as null so it compares equal to an unset name.
            var text = LanguageName.Text;
            if (text == string.Empty)
                text = null;

            // The provider's empty name is also turned into null. Without this, "" against null
            // would count as a change and mark the data unsaved.
            if (Window.DataProvider.Name == string.Empty)
                Window.DataProvider.Name = null;

            // Unchanged text returns here, so only a real edit updates the background and the
            // saved state.
            if (Window.DataProvider.Name == text) return;

            Window.DataProvider.Name = text;

            // An empty name tints the box with the invalid brush, the same check the constructor
            // makes.
            if (string.IsNullOrEmpty(text))
                LanguageName.Background = Controls.Common.Invalid;
            else
                LanguageName.Background = null;

            // The window title gains its leading asterisk through the Saved setter.
            Window.Saved = false;
        }

        /// <summary>
        /// ComboBox that select a language tag.
        /// </summary>
        private class TagSelector : Grid
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="TagSelector"/> class.
            /// </summary>
            /// <param name="panel">The header panel.</param>
            public TagSelector(HeaderPanel panel)
            {
                // Kept so the selection handler can reach Panel.Window.DataProvider.
                Panel = panel;

                // List of all culture names
                var names = new List<string>(CultureInfo.GetCultures(CultureTypes.SpecificCultures).Select(x => x.Name));
                // Sorted, so the drop-down lists culture names in order, with the empty invariant
                // entry at the top.
                names.Sort();
                names.Insert(0, string.Empty); // The culture invariant

                // IsEditable is false, so the user can only pick one of the listed culture names.
                Box = new ComboBox();
                Box.HorizontalAlignment = HorizontalAlignment.Stretch;
                Box.VerticalAlignment = VerticalAlignment.Top;
                Box.HorizontalContentAlignment = HorizontalAlignment.Left;
                Box.VerticalContentAlignment = VerticalAlignment.Center;
                Box.IsEditable = false;
                Box.ItemsSource = names;
                Box.Text = panel.Window.DataProvider.Tag;
                this.Children.Add(Box);

                // Background for an invalid value
                Red = new Rectangle();
                // The tint covers the whole grid cell except a one-pixel inset and starts hidden.
                Red.HorizontalAlignment = HorizontalAlignment.Stretch;
                Red.VerticalAlignment = VerticalAlignment.Stretch;
                Red.Margin = new Thickness(1);
                Red.Fill = new SolidColorBrush(Color.FromRgb(255, 0, 0));
                Red.Opacity = 0.2;
                Red.Visibility = Visibility.Collapsed;
                // With hit testing off, clicks go through the tint to the combo box underneath.
                Red.IsHitTestVisible = false;
                // Added after Box, so the Grid draws it on top of the combo box.
                this.Children.Add(Red);

                // The handler is attached after the initial Text is set, so setting up the box
                // during construction does not mark the data unsaved.
                Box.SelectionChanged += Box_SelectionChanged;

                if (string.IsNullOrEmpty(Box.Text))
                    Red.Visibility = Visibility.Visible;
                else
                    Red.Visibility = Visibility.Collapsed;
            }

            private HeaderPanel Panel
            {
                get;
            }

            private ComboBox Box
            {
                get;
            }

            private Rectangle Red
            {
                get;
            }

            private void Box_SelectionChanged(object sender, SelectionChangedEventArgs e)
            {
                // An empty selection, the invariant entry, becomes null, just as an empty name
                // does.
                var text = Box.SelectedValue.ToString();
                if (text == string.Empty)
                    text = null;

                // The provider's empty tag is turned into null so the comparison below treats ""
                // and null as equal.
                if (Panel.Window.DataProvider.Tag == string.Empty)
                    Panel.Window.DataProvider.Tag = null;

                // Choosing the tag that is already stored changes nothing and leaves the saved
                // state alone.
                if (Panel.Window.DataProvider.Tag == text) return;

                Panel.Window.DataProvider.Tag = text;

                if (string.IsNullOrEmpty(text))
                    Red.Visibility = Visibility.Visible;
                else
                    Red.Visibility = Visibility.Collapsed;

                // Only a real tag change marks the data unsaved.
                Panel.Window.Saved = false;
            }
        }
    }
}
