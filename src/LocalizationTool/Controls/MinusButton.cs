/*
 * Builds a 25 by 25 remove button, aligned top-left and carrying a tooltip, whose content is a
 * grid holding one centred navy bar, 17 wide and 5 high, as its minus sign. It adds no behaviour
 * of its own beyond its appearance.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Dranovel.Alletra.LocalizationTool.Controls
{
    /// <summary>
    /// MinusButtonクラスは、"-"の形をしたボタンです。
    /// </summary>
    internal class MinusButton : ImageButton
    {
        /// <summary>
        /// MinusButtonクラスの新しいインスタンスを生成します
        /// </summary>
        public MinusButton()
        {
            HorizontalAlignment = HorizontalAlignment.Left;
            VerticalAlignment = VerticalAlignment.Top;

            Width = 25;
            Height = 25;
            ToolTip = "Delete entries.";

            // The stretched grid fills the button, so the bar is centred in the full 25 by 25
            // area.
            var grid = new Grid() { HorizontalAlignment = HorizontalAlignment.Stretch, VerticalAlignment= VerticalAlignment.Stretch, };

            Content = grid;

            grid.Children.Add(new Rectangle()
            {
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment   = VerticalAlignment.Center,
                Fill                = Brushes.Navy,
                Width               = 17,
                Height              = 5,
            });
        }
    }
}
