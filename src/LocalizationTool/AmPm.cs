/*
 * Provides an editor tab for a single regular expression stored in Format.AmPm. The constructor
 * builds a three-row grid (caption, text box, filler), loads the current pattern and validates it
 * once. Edits reach the Format object only when the box loses keyboard focus. Return commits by
 * moving focus away, and Escape first restores the stored pattern. Validation only colours the box
 * and never rejects text, so an invalid pattern is still stored.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Text.RegularExpressions;

using Dranovel.Alletra.LocalizationTool.Controls;
using Dranovel.Alletra.LocalizationTool.Data.Format;

namespace Dranovel.Alletra.LocalizationTool
{
	internal class AmPm : TabItem
	{
		public AmPm(Format source)
		{
			Source = source;

			Header = "AM/PM";
			HorizontalAlignment = HorizontalAlignment.Stretch;
			VerticalAlignment = VerticalAlignment.Stretch;

			Grid grid = new Grid();
			grid.HorizontalAlignment = HorizontalAlignment.Stretch;
			grid.VerticalAlignment = VerticalAlignment.Stretch;
			Content = grid;

			grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
			grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
			// The star row takes the remaining height, so the filler rectangle covers the rest of
			// the tab below the box.
			grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

			Label label = new Label();
			label.HorizontalAlignment = HorizontalAlignment.Stretch;
			label.VerticalAlignment = VerticalAlignment.Top;
			label.HorizontalContentAlignment = HorizontalAlignment.Left;
			label.VerticalContentAlignment = VerticalAlignment.Center;
			label.Foreground = Brushes.Red;
			label.Content = "Regular expression for \"a/p\".";
			Grid.SetRow(label, 0);
			grid.Children.Add(label);

			Box = new TextBox();
			Box.HorizontalAlignment = HorizontalAlignment.Stretch;
			Box.VerticalAlignment = VerticalAlignment.Top;
			Box.HorizontalContentAlignment = HorizontalAlignment.Left;
			Box.VerticalContentAlignment = VerticalAlignment.Center;
			Box.BorderBrush = Controls.Common.LineBrush;
			Box.BorderThickness = new Thickness(1);
			Box.Margin = new Thickness(0, 0, 0, 5);
			Box.Height = 25;
			Box.Text = source.AmPm;
			Grid.SetRow(Box, 1);
			grid.Children.Add(Box);

			Box.KeyDown += Box_KeyDown;
			Box.LostKeyboardFocus += Box_LostKeyboardFocus;

			Rectangle rectangle = new Rectangle();
			rectangle.HorizontalAlignment = HorizontalAlignment.Stretch;
			rectangle.VerticalAlignment = VerticalAlignment.Stretch;

			rectangle.Fill = Controls.Common.Background;
			Grid.SetRow(rectangle, 2);
			grid.Children.Add(rectangle);

			// Runs once here so that a pattern which was already invalid when loaded is flagged
			// before any edit.
			Validate();
		}


		private Format Source { get; }

		private TextBox Box { get; }


		/// <summary>
		/// Builds a Regex from the text only to see whether it parses. An empty box counts as
		/// valid, and any exception switches the box to the invalid background.
		/// </summary>
		private void Validate()
		{
			try
			{
				string pattern = Box.Text;
				if (!string.IsNullOrEmpty(pattern)) new Regex(pattern);
				Box.Background = null;
			}
			catch { Box.Background = Controls.Common.Invalid; }
		}


		private void Box_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				MainWindow.MoveFocus(this);
				return;
			}
			else if (e.Key == Key.Escape)
			{
				// Restoring the stored value before focus leaves means the lost-focus handler
				// compares equal values and marks nothing unsaved.
				Box.Text = Source.AmPm;
				MainWindow.MoveFocus(this);
				return;
			}
		}

		private void Box_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			// Empty and null are treated as the same value on both sides, so clearing the box when
			// the stored value is empty or null is not reported as a change.
			string text = Box.Text;
			if (text == string.Empty) text = null;
			if (Source.AmPm == string.Empty) Source.AmPm = null;
			if (Source.AmPm == text) return;

			Source.AmPm = text;
			// Revalidates only after an actual change, so the colour tracks the committed value
			// rather than each keystroke.
			Validate();

			MainWindow.MarkUnsaved(this);
		}
	}
}
