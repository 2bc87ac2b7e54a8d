using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dranovel.Alletra.LocalizationTool.Properties;
using Microsoft.Win32;

namespace Dranovel.Alletra.LocalizationTool
{
    /// <summary>
    /// The main <see cref="Window"/>.
    /// </summary>
    public class MainWindow : Window
    {
        private const string TitleText = "Alletra Localization";

        /// <summary>
        /// Initializes a new instance of the <see cref="MainWindow"/> class.
        /// </summary>
        public MainWindow()
        {
            Title = TitleText;
            this.Width = 800;
            this.Height = 600;
            this.SnapsToDevicePixels = true;

            // Clicking on empty space takes focus away from the editors, so a pending text edit
            // gets committed.
            MouseDown += (sender, e) =>
            {
                MoveFocus(this);
            };

            PreviewKeyDown += MainWindow_PreviewKeyDown;
            Closing += MainWindow_Closing;

            // The main grid
            {
                var grid = new Grid();
                grid.HorizontalAlignment = HorizontalAlignment.Stretch;
                grid.VerticalAlignment = VerticalAlignment.Stretch;
                // The grid can take focus so that MoveFocus(First) always has somewhere to put
                // focus once it is cleared from an editor.
                grid.Focusable = true;
                grid.FocusVisualStyle = null;
                // Update relies on Content being this grid and throws if it has been replaced.
                this.Content = grid; // The only UI element attached to the window

                {
                    var row = new RowDefinition();
                    row.Height = new GridLength(1, GridUnitType.Auto);
                    grid.RowDefinitions.Add(row);
                }

                {
                    var row = new RowDefinition();
                    row.Height = new GridLength(1, GridUnitType.Star);
                    grid.RowDefinitions.Add(row);
                }
            }

            // Build UI elements
            Update();
        }

        /// <summary>
        /// Gets the <see cref="DataProvider"/> that manages settings.
        /// </summary>
        internal DataProvider DataProvider
        {
            get;
            private set;
        } = new DataProvider();

        /// <summary>
        /// Gets or sets a value indicating whether the data have been saved or not.
        /// </summary>
        internal bool Saved
        {
            get
            {
                return DataSaved;
            }
            // The title is rebuilt in full every time. For example, with an unsaved file "a.xml"
            // the title becomes "*a.xml - Alletra Localization".
            set
            {
                DataSaved = value;

                var title = string.Empty;

                // Show an asterisk at the start of the title text
                // if the data have not been saved
                if (!value)
                    title = "*";

                if (!string.IsNullOrEmpty(FileName))
                    title += Path.GetFileName(FileName) + " - ";

                title += TitleText;

                Title = title;
            }
        }

        private bool DataSaved
        {
            get;
            set;
        } = true;

        private HeaderPanel HeaderPanel
        {
            get;
            set;
        }

        private string FileName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the window that has the <see cref="FrameworkElement"/>.
        /// </summary>
        /// <param name="element">The <see cref="FrameworkElement"/>.</param>
        /// <returns>
        /// The <see cref="MainWindow"/> that has the <see cref="FrameworkElement"/>
        /// or <c>null</c> if this method fails.
        /// </returns>
        internal static MainWindow GetWindow(FrameworkElement element)
        {
            MainWindow window = null;
            // The search walks up the logical parents and stops at the first MainWindow; it
            // returns null for an element that is not attached to a window.
            for (FrameworkElement target = element; target != null; target = target.Parent as FrameworkElement)
            {
                window = target as MainWindow;
                if (window != null) break;
            }

            return window;
        }

        /// <summary>
        /// Marks the data of the window that has the <see cref="FrameworkElement"/> as not saved;
        /// an element that is not in a window changes nothing.
        /// </summary>
        /// <param name="element">The <see cref="FrameworkElement"/>.</param>
        internal static void MarkUnsaved(FrameworkElement element)
        {
            var window = GetWindow(element);
            if (window != null)
                window.Saved = false;
        }

        /// <summary>
        /// Moves the focus to a <see cref="FrameworkElement"/>.
        /// </summary>
        /// <param name="element">A <see cref="FrameworkElement"/>.</param>
        internal static void MoveFocus(FrameworkElement element)
        {
            var window = GetWindow(element);
            // Clearing focus makes the focused editor commit its value on focus loss before focus
            // goes to the first focusable element.
            Keyboard.ClearFocus();
            window?.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
        }

        /// <summary>
        /// Opens an XML file.
        /// </summary>
        internal void Open()
        {
            var dialog = new OpenFileDialog();
            dialog.Title = "XML File";
            dialog.DefaultExt = ".xml";
            dialog.Filter = "XML (.xml)|*.xml";
            dialog.Multiselect = false;

            var result = dialog.ShowDialog();
            if (result == true)
            {
                using var stream = dialog.OpenFile();
                // A fresh provider is loaded and the whole UI is rebuilt, because the tabs and the
                // header keep references to the old provider's data. A file that cannot be read
                // leaves the current data and file name as they are.
                var provider = new DataProvider();
                if (!provider.Load(stream))
                {
                    MessageBox.Show(this, "The file could not be read.", TitleText, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                stream.Close();
                DataProvider = provider;
                Update();
                // The file name is set before Saved, because the Saved setter builds the title
                // from FileName.
                FileName = dialog.FileName;
                Saved = true; // The data have been loaded
            }
        }

        /// <summary>
        /// Saves the data as an XML file.
        /// </summary>
        internal bool Save()
        {
            // Focus is moved first so that an edit still in progress is written to the data before
            // it is saved or used as the default file name.
            MoveFocus(this);

            var dialog = new SaveFileDialog();
            dialog.Title = "File Path";
            dialog.DefaultExt = ".xml";
            dialog.Filter = "XML (.xml)|*.xml";
            var localization = HeaderPanel.Text;
            // The language name is used as the suggested file name, and "localization" is used
            // when the name is empty.
            if (string.IsNullOrEmpty(localization))
                localization = "localization";
            dialog.FileName = localization;

            var result = dialog.ShowDialog();
            if (result == true)
            {
                using var stream = dialog.OpenFile();
                DataProvider.Save(stream);
                stream.Close();
                FileName = dialog.FileName;
                Saved = true; // The data have been saved now
                return true;
            }

            // Returning false tells the caller the dialog was cancelled; the close handler uses
            // this to keep the window open.
            return false;
        }

        /// <summary>
        /// Updates the UI.
        /// </summary>
        private void Update()
        {
            var grid = Content as Grid;
            grid.Children.Clear();

            HeaderPanel = new HeaderPanel(this);
            Grid.SetRow(HeaderPanel, 0);
            grid.Children.Add(HeaderPanel);

            var tab = new TabControl();
            tab.HorizontalAlignment = HorizontalAlignment.Stretch;
            tab.VerticalAlignment = VerticalAlignment.Stretch;
            Grid.SetRow(tab, 1);
            grid.Children.Add(tab);

            tab.Items.Add(new DisplayTab(DataProvider.Display));
            tab.Items.Add(new ExpressionTab(DataProvider.Expression));
            tab.Items.Add(new FormatTab(DataProvider.Format));
            tab.Items.Add(new ReferenceTab(DataProvider.Reference));
        }

        /// <summary>
        /// Called when a key was pressed.
        /// </summary>
        /// <param name="sender">The event-invoking object.</param>
        /// <param name="e">The key event arguments.</param>
        private void MainWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                if (e.Key == Key.O)
                {
                    Open();
                    e.Handled = true;
                }
                else if (e.Key == Key.S)
                {
                    // Ctrl+S writes straight to the current file when it exists on disk, and
                    // otherwise falls back to the Save As dialog.
                    if (File.Exists(FileName))
                    {
                        MoveFocus(this);

                        // Save the data if the XML file has already existed
                        FileStream stream = null;
                        try
                        {
                            // FileMode.Create truncates the existing file, so a Save that fails
                            // can leave it partly written. The error is shown, and Saved is left
                            // unchanged.
                            stream = new FileStream(FileName, FileMode.Create);
                            DataProvider.Save(stream);
                            Saved = true;
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(this, ex.Message, TitleText, MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        finally
                        {
                            if (stream != null)
                                stream.Close();
                        }
                    }
                    else
                        Save();

                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Called when this window is closing.
        /// </summary>
        /// <param name="sender">The event-invoking object.</param>
        /// <param name="e">The CancelEventArgs.</param>
        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            // Moving focus commits any pending edit so that Saved reflects it before the prompt is
            // shown.
            MoveFocus(this);

            if (!Saved)
            {
                var result = MessageBox.Show(
                    "Do you save the changes?",
                    TitleText,
                    MessageBoxButton.YesNoCancel,
                    MessageBoxImage.Warning);

                // Yes closes the window only when the save succeeds. Cancel, or closing the
                // message box, keeps the window open. No closes it without saving.
                if (result == MessageBoxResult.Yes)
                {
                    if (!Save())
                        e.Cancel = true;
                }
                else if (result != MessageBoxResult.No)
                    e.Cancel = true;
            }
        }
    }
}
