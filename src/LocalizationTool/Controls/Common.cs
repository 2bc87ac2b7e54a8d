/*
 * Holds the line brush and thickness, the tinted panel background, the pink for invalid input and
 * a factory for red note labels, shared by the tool's controls.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Dranovel.Alletra.LocalizationTool.Controls
{
    internal class Common
    {
        public static Brush LineBrush { get; } = Brushes.DimGray;

        public const double LineThickness = 1;

        /// <summary>
        /// This is LightGray at half opacity: alpha 255 / 2 = 127 in integer division, with the
        /// colour channels unchanged.
        /// </summary>
        public static Brush Background { get; } = new SolidColorBrush(Color.FromArgb((byte)(Colors.LightGray.A / 2), Colors.LightGray.R, Colors.LightGray.G, Colors.LightGray.B));

        public static Brush Invalid { get; } = Brushes.Pink;

        public static Label CreateNote(string text) => new Label()
        {
            HorizontalAlignment = HorizontalAlignment.Stretch,
            VerticalAlignment = VerticalAlignment.Top,
            HorizontalContentAlignment = HorizontalAlignment.Left,
            VerticalContentAlignment = VerticalAlignment.Center,
            Content = text,
            Foreground = Brushes.Red
        };
    }
}
