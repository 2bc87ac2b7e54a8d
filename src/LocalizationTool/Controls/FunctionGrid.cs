/*
 * Shows a red note above a tab control with one tab per function category, each tab holding a
 * SingleGrid over that category's DataSets. Tabs appear in the order of the source list. A small
 * table maps a few category keys to shorter or two-line tab titles, and any other key is used as
 * it stands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Dranovel.Alletra.LocalizationTool.Data.Display;

namespace Dranovel.Alletra.LocalizationTool.Controls
{
    internal class FunctionGrid : Grid
    {
        public FunctionGrid(IReadOnlyList<KeyValuePair<string, DataSets>> source, string text)
        {
            HorizontalAlignment = HorizontalAlignment.Stretch;
            VerticalAlignment = VerticalAlignment.Stretch;

            var rowDefinition = new RowDefinition();
            rowDefinition.Height = new GridLength(1, GridUnitType.Auto);
            RowDefinitions.Add(rowDefinition);

            rowDefinition = new RowDefinition();
            rowDefinition.Height = new GridLength(1, GridUnitType.Star);
            RowDefinitions.Add(rowDefinition);

            var note = Common.CreateNote(text);
            Grid.SetRow(note, 0);
            Children.Add(note);

            var tabControl = new TabControl();
            tabControl.HorizontalAlignment = HorizontalAlignment.Stretch;
            tabControl.VerticalAlignment = VerticalAlignment.Stretch;
            Grid.SetRow(tabControl, 1);
            Children.Add(tabControl);

            // These keys get display titles, two of them split over two lines with
            // Environment.NewLine. Every other key becomes its own title.
            var dictionary = new Dictionary<string, string>()
            {
                { "DateAndTime", "Date Time" },
                { "LookupReference", "Lookup" + Environment.NewLine + "Reference" },
                { "Math", "Math" + Environment.NewLine + "Trigonometry" },
            };

            for (var index = 0; index < source.Count; index++)
            {
                var category = source[index];

                var title = dictionary.TryGetValue(category.Key, out var value) ? value : category.Key;

                tabControl.Items.Add(new Category(title, category.Value));
            }
        }

        private class Category : TabItem
        {
            public Category(string name, DataSets source)
            {
                HorizontalAlignment = HorizontalAlignment.Stretch;
                VerticalAlignment = VerticalAlignment.Stretch;

                Content = new SingleGrid(source);

                // The header is a centred TextBlock, so the two-line titles from the table stay
                // centred within the tab.
                var title = new TextBlock();
                title.HorizontalAlignment = HorizontalAlignment.Stretch;
                title.VerticalAlignment = VerticalAlignment.Stretch;
                title.TextAlignment = TextAlignment.Center;
                title.Text = name;
                Header = title;
            }
        }
    }
}
