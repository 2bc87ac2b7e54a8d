using System.Windows;
using Dranovel.Alletra.LocalizationTool.Controls;
using Dranovel.Alletra.LocalizationTool.Data.Reference;

namespace Dranovel.Alletra.LocalizationTool
{
    /// <summary>
    /// A tab for the reference settings.
    /// </summary>
    internal class ReferenceTab : System.Windows.Controls.TabItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReferenceTab"/> class.
        /// </summary>
        /// <param name="source">The reference settings.</param>
        public ReferenceTab(Reference source)
        {
            this.Header = "Reference";
            this.HorizontalAlignment = HorizontalAlignment.Stretch;
            this.VerticalAlignment = VerticalAlignment.Stretch;
            // All of the reference settings are shown in a single grid that is built from the data
            // sets of the Reference object.
            Content = new SingleGrid(source);
        }
    }
}
