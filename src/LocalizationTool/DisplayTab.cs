/*
 * Builds the Display tab, which holds a nested tab control with two pages over the same Display
 * object. Labels shows source.Labels in a SingleGrid. Functions shows source.Functions in a
 * FunctionGrid with a caption. Neither page keeps its own reference to the source.
 */
using System.Windows;
using System.Windows.Controls;

using Dranovel.Alletra.LocalizationTool.Controls;
using Dranovel.Alletra.LocalizationTool.Data.Display;
using Dranovel.Alletra.LocalizationTool.Data.Expression;

namespace Dranovel.Alletra.LocalizationTool
{
	internal class DisplayTab : TabItem
	{
		public DisplayTab(Display source)
		{
			Header = "Display";
			HorizontalAlignment = HorizontalAlignment.Stretch;
			VerticalAlignment = VerticalAlignment.Stretch;

			TabControl subtabs = new TabControl();
			subtabs.HorizontalAlignment = HorizontalAlignment.Stretch;
			subtabs.VerticalAlignment = VerticalAlignment.Stretch;
			Content = subtabs;

			// The order in which pages are added sets the page order, so Labels comes first.
			subtabs.Items.Add(new Labels(source));
			subtabs.Items.Add(new Functions(source));
		}


		private class Labels : TabItem
		{
			public Labels(Display source)
			{
				Header = "Labels";
				HorizontalAlignment = HorizontalAlignment.Stretch;
				VerticalAlignment = VerticalAlignment.Stretch;

				Content = new SingleGrid(source.Labels, true);
			}
		}

		private class Functions : TabItem
		{
			public Functions(Display source)
			{
				Header = "Functions";
				HorizontalAlignment = HorizontalAlignment.Stretch;
				VerticalAlignment = VerticalAlignment.Stretch;

				Content = new FunctionGrid(source.Functions, "Descriptions for functions.");
			}
		}
	}
}
