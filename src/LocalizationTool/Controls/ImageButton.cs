/*
 * Dims a button's content to 30% opacity while the button is disabled; content that is not a
 * FrameworkElement is left alone, and only changes to IsEnabled trigger this.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dranovel.Alletra.LocalizationTool.Controls
{
    internal class ImageButton : Button
    {
        public ImageButton()
        {
            IsEnabledChanged += ImageButton_IsEnabledChanged;
        }

        private void ImageButton_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (Content is not FrameworkElement element)
            {
                return;
            }

            if (IsEnabled)
            {
                element.Opacity = 1;
            }
            else
            {
                element.Opacity = 0.3;
            }
        }
    }
}
