namespace Dranovel.Alletra.LocalizationTool.Data.Expression
{
    /// <summary>
    /// Ascii pattern.
    /// </summary>
    internal class Ascii : CharacterPairs
    {
        #region Properties

        /// <summary>
        /// Gets the element name.
        /// </summary>
        protected override string Name { get; } = "ascii";

        /// <summary>
        /// Gets the element name of the entry.
        /// </summary>
        protected override string Entry { get; } = "character";

        /// <summary>
        /// Gets the ID attribute name.
        /// </summary>
        protected override string Id { get; } = "dbcs";

        #endregion
    }
}
