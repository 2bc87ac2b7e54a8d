/*
 * Gives a 25-by-25 button that draws an arrow shape and, when clicked, turns tab-separated
 * clipboard text into rows of fields for subscribers of Read. The click handler wraps the
 * clipboard text in a StringReader and a TextFieldParser. It hands a lazily read sequence of rows
 * to Read and closes both once the handlers return.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.VisualBasic.FileIO;

namespace Dranovel.Alletra.LocalizationTool.Controls
{
    internal class PasteButton : ImageButton
    {
        #region 公開プロパティ・イベント

        /// <summary>
        /// Raised once per click that finds non-empty clipboard text; the rows can be read only
        /// while the handler runs, because the parser is closed right after.
        /// </summary>
        public event EventHandler<PasteEventArgs>? Read;

        public class PasteEventArgs : EventArgs
        {
            public PasteEventArgs(IEnumerable<string[]> rows)
            {
                Rows = rows;
            }

            public IEnumerable<string[]> Rows { get; }
        }

        #endregion
        #region コンストラクター

        public PasteButton()
        {
            HorizontalAlignment = HorizontalAlignment.Left;
            VerticalAlignment = VerticalAlignment.Top;
            HorizontalContentAlignment = HorizontalAlignment.Stretch;
            VerticalContentAlignment = VerticalAlignment.Stretch;
            Width = 25;
            Height = 25;
            ToolTip = "Read data from clipboard.";

            // The corner polyline and the diagonal line both start at the origin and together draw
            // an arrow tip; this transform turns them by -135 degrees about the grid's centre and
            // then shifts them 8 units up.
            var grid = new Grid
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                RenderTransform = new TransformGroup
                {
                    Children =
                    {
                        new RotateTransform(-45 * 3),
                        new TranslateTransform(0, -8),
                    }
                },
                RenderTransformOrigin = new(0.5, 0.5),
            };
            this.Content = grid;

            var polyline = new Polyline
            {
                Stroke = Brushes.DimGray,
                StrokeThickness = 5,
                StrokeStartLineCap = PenLineCap.Round,
                StrokeEndLineCap = PenLineCap.Round,
                StrokeLineJoin = PenLineJoin.Miter,
                Points =
                {
                    new(10, 0),
                    new(0, 0),
                    new(0, 10),
                },
            };
            grid.Children.Add(polyline);

            var line = new Line
            {
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Stroke = Brushes.DimGray,
                StrokeThickness = 5,
                StrokeEndLineCap = PenLineCap.Round,
                X1 = 0,
                Y1 = 0,
                X2 = 10,
                Y2 = 10,
            };
            grid.Children.Add(line);

            Click += PasteButton_Click;
        }

        #endregion

        /// <summary>
        /// Calls ReadFields only as the caller enumerates, so nothing is parsed until a Read
        /// handler iterates the sequence.
        /// </summary>
        private IEnumerable<string[]> GetValues(TextFieldParser parser)
        {
            while (!parser.EndOfData)
            {
                yield return parser.ReadFields();
            }
        }

        private void PasteButton_Click(object sender, RoutedEventArgs e)
        {
            var text = Clipboard.GetText();
                
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            var reader = new StringReader(text);
            // Tab is the only delimiter, spaces around fields are kept, and quoted fields may
            // contain tabs; the text a, tab, b, line break, c, tab, d gives the rows [a, b] and
            // [c, d].
            var parser = new TextFieldParser(reader)
            {
                Delimiters = ["\t"],
                TrimWhiteSpace = false,
                HasFieldsEnclosedInQuotes = true,
            };

            // An exception thrown while a handler enumerates or uses the rows ends here, and the
            // finally block still closes the parser and the reader.
            try
            {
                Read?.Invoke(this, new(GetValues(parser)));
            }
            catch
            {
            }
            finally
            {
                parser.Close();
                reader.Close();
            }
        }
    }
}
