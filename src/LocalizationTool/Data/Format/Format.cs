using System.Linq;
using System.Xml.Linq;

namespace Dranovel.Alletra.LocalizationTool.Data.Format
{
    /// <summary>
    /// Format localization information.
    /// </summary>
    internal class Format : IDataElement
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Format"/> class.
        /// </summary>
        public Format()
        {
        }

        #endregion
        #region Properties

        /// <summary>
        /// Gets specifiers.
        /// </summary>
        public DataSets Specifiers { get; } = new Specifiers();

        /// <summary>
        /// Gets the date-time specifiers.
        /// </summary>
        public DataSets DateTimeSpecifiers { get; } = new DateTimeSpecifiers();

        /// <summary>
        /// Gets or sets the AM/PM.
        /// </summary>
        public string? AmPm { get; set; }

        /// <summary>
        /// Gets the characters.
        /// </summary>
        public Characters Characters { get; } = new Characters();

        /// <summary>
        /// Gets the double byte converter.
        /// </summary>
        public DoubleByteConverter DoubleByteConverter { get; } = new DoubleByteConverter();

        #endregion

        #region Methods

        /// <summary>
        /// Loads formatting localization information from XML.
        /// </summary>
        /// <param name="root">XML elements in formatting localization information.</param>
        public void Load(XElement? root)
        {
            // Gets the formatting localization information element.
            var element = root?.Element("format");
            // A missing format element leaves every child untouched rather than cleared, so values
            // from an earlier load survive.
            if (element == null) return;

            // Loads specifier.
            (this.Specifiers as Specifiers)?.Load(element);

            // Loads date-time specifiers.
            (this.DateTimeSpecifiers as DateTimeSpecifiers)?.Load(element);

            // Loads AM/PM.
            var ampm = element.Element("ampm");
            if (ampm != null)
            {
                var value = ampm.Value;
                // An empty ampm element is ignored, keeping whatever AmPm already held instead of
                // blanking it.
                if (!string.IsNullOrEmpty(value)) this.AmPm = value;
            }

            // Loads characters.
            this.Characters.Load(element);

            // Loads double byte converter.
            this.DoubleByteConverter.Load(element);
        }

        /// <summary>
        /// Saves the formatting localization information to XML.
        /// </summary>
        /// <param name="root">The target XML element.</param>
        public void Save(XElement? root)
        {
            if (root == null) return;

            // Children add themselves to this detached element first; it joins the root only at
            // the end.
            var element = new XElement("format");

            // Saves specifiers.
            (this.Specifiers as Specifiers)?.Save(element);

            // Saves date-time specifiers.
            (this.DateTimeSpecifiers as DateTimeSpecifiers)?.Save(element);

            // Saves AM/PM.
            if (!string.IsNullOrEmpty(this.AmPm)) element.Add(new XElement("ampm", this.AmPm));

            // Saves characters.
            this.Characters.Save(element);

            // Saves double byte converter.
            this.DoubleByteConverter.Save(element);

            // The format element is written only when some child produced output, so a document
            // with nothing localized gets no empty format node.
            if (element.Elements().Any()) root.Add(element);
        }

        #endregion
    }
}
