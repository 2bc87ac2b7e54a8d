/*
 * Shows one editable list of character pairs as a tab, with Plus, Minus and Paste buttons above a
 * PairListGrid over the CharacterPairs source. Plus turns all three buttons off from its Click
 * until its Closed event, which adds the entered text. Minus removes the grid's selected rows, and
 * Paste merges clipboard rows through Set. Each edit that changes the source redraws the grid and
 * marks the main window unsaved. Minus is enabled only while the grid has a selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Dranovel.Alletra.LocalizationTool.Data.Expression;

namespace Dranovel.Alletra.LocalizationTool.Controls
{
    /// <summary>
    /// Abstract, so each concrete tab supplies the pair source, the tab title and the captions of
    /// the grid's two columns.
    /// </summary>
    internal abstract class CharacterPairTab : TabItem
    {
        public CharacterPairTab(CharacterPairs source, string title, string header1, string header2)
        {
            Source = source;

            Header = title;
            HorizontalAlignment = HorizontalAlignment.Stretch;
            VerticalAlignment = VerticalAlignment.Stretch;

            // Row 0 sizes itself to the button strip, and row 1 gives the list all the remaining
            // height.
            var grid = new Grid();
            grid.HorizontalAlignment = HorizontalAlignment.Stretch;
            grid.VerticalAlignment = VerticalAlignment.Stretch;
            grid.Background = Brushes.Transparent;
            Content = grid;

            var rowDefinition = new RowDefinition();
            rowDefinition.Height = new GridLength(1, GridUnitType.Auto);
            grid.RowDefinitions.Add(rowDefinition);

            rowDefinition = new RowDefinition();
            rowDefinition.Height = new GridLength(1, GridUnitType.Star);
            grid.RowDefinitions.Add(rowDefinition);

            var buttonPanel = new StackPanel();
            buttonPanel.HorizontalAlignment = HorizontalAlignment.Left;
            buttonPanel.VerticalAlignment = VerticalAlignment.Top;
            buttonPanel.Orientation = Orientation.Horizontal;
            buttonPanel.Margin = new Thickness(0, 0, 0, 1);
            Grid.SetRow(buttonPanel, 0);
            grid.Children.Add(buttonPanel);

            Plus = new PlusButton();
            Plus.Margin = new Thickness(0, 0, 1, 0);
            Plus.Click += Plus_Click;
            Plus.Closed += Plus_Closed;
            buttonPanel.Children.Add(Plus);

            Minus = new MinusButton();
            Minus.Margin = new Thickness(0, 0, 1, 0);
            Minus.Click += Minus_Click;
            buttonPanel.Children.Add(Minus);

            Paste = new PasteButton();
            Paste.Read += Paste_Read;
            buttonPanel.Children.Add(Paste);

            // The grid is built over the same Source object, and every change this class makes to
            // Source is followed by a call to ListGrid.Update.
            ListGrid = new PairListGrid(Source, header1, header2);
            ListGrid.Loaded += ListGrid_Loaded;
            ListGrid.SelectionChanged += ListGrid_SelectionChanged;
            Grid.SetRow(ListGrid, 1);
            grid.Children.Add(ListGrid);
        }

        private CharacterPairs Source { get; }

        private PlusButton Plus { get; }

        private MinusButton Minus { get; }

        private PasteButton Paste { get; }

        private PairListGrid ListGrid { get; }

        private void ListGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // Minus starts out enabled like any button, so it is switched off here if the grid
            // loads with nothing selected.
            if (ListGrid.SelectedCount < 1)
            {
                Minus.IsEnabled = false;
            }
        }

        private void ListGrid_SelectionChanged(object? sender, EventArgs e)
        {
            if (ListGrid.SelectedCount > 0)
            {
                Minus.IsEnabled = true;
            }
            else
            {
                Minus.IsEnabled = false;
            }
        }

        private void Plus_Click(object sender, RoutedEventArgs e)
        {
            // All three buttons stay off while the Plus input is open, so Minus and Paste cannot
            // change Source between Click and Closed; Closed switches them back on.
            Plus.IsEnabled = false;
            Minus.IsEnabled = false;
            Paste.IsEnabled = false;
        }

        private void Plus_Closed(object sender, PlusButton.PlusEventArgs e)
        {
            // A null or empty entry skips the add, but the buttons below are still restored.
            if (string.IsNullOrEmpty(e.Text) == false)
            {
                // The grid is refreshed and the window marked unsaved only when Add reports a
                // change.
                if (Source.Add(e.Text) == true)
                {
                    ListGrid.Update();
                    MainWindow.MarkUnsaved(this);
                }
            }

            // Minus is set from the current selection rather than just re-enabled, because Click
            // turned it off whatever was selected.
            if (ListGrid.SelectedCount < 1)
            {
                Minus.IsEnabled = false;
            }
            else
            {
                Minus.IsEnabled = true;
            }
            Plus.IsEnabled = true;
            Paste.IsEnabled = true;
        }

        private void Minus_Click(object sender, RoutedEventArgs e)
        {
            // Whether anything was removed is judged by Count, not by a result from Remove; for
            // example, 5 pairs that are still 5 afterwards cause no redraw and no unsaved mark.
            var before = Source.Count;
            Source.Remove(ListGrid.SelectedIndices);
            if (Source.Count != before)
            {
                ListGrid.Update();
                MainWindow.MarkUnsaved(this);
            }
        }

        private void Paste_Read(object sender, PasteButton.PasteEventArgs e)
        {
            // Each row becomes (key, value): the first cell is the key, and the second cell is the
            // value if it is present and non-empty, else null. For example, ["a","b"] gives (a,
            // b), ["a"] and ["a",""] give (a, null), [] and ["","b"] are dropped, and cells past
            // the second are ignored.
            var list = new List<KeyValuePair<string, string?>>();
            foreach (var element in e.Rows) 
            {
                if (element.Length < 1)
                {
                    continue;
                }

                var key = element[0];
                if (string.IsNullOrEmpty(key))
                {
                    continue;
                }

                string? value = null;
                if (element.Length > 1)
                {
                    value = element[1];
                    if (value == string.Empty)
                    {
                        value = null;
                    }
                }
                list.Add(new KeyValuePair<string, string?>(key, value));
            }
            // Any row handed to Set may give a listed original a new value, so the grid is
            // redrawn whatever the count, and marked unsaved when any pair differs.
            if (list.Count > 0)
            {
                // This snapshot holds each (Title, Value) in order and is compared after Set, so a
                // paste that only restates existing pairs does not mark the window unsaved.
                var before = Source.Select(x => (x.Title, x.Value)).ToList();
                Source.Set(list);
                ListGrid.Update();
                if (!before.SequenceEqual(Source.Select(x => (x.Title, x.Value))))
                {
                    MainWindow.MarkUnsaved(this);
                }
            }
        }
    }
}
