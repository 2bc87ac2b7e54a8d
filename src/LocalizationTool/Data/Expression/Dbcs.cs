namespace Dranovel.Alletra.LocalizationTool.Data.Expression
{
    /// <summary>
    /// DBCS pattern.
    /// </summary>
    internal class Dbcs : CharacterPairs
    {
        #region Properties

        /// <summary>
        /// Gets the element name.
        /// </summary>
        protected override string Name { get; } = "dbcs";

        /// <summary>
        /// Gets the element name of the entry.
        /// </summary>
        protected override string Entry { get; } = "character";

        /// <summary>
        /// Gets the ID attribute name.
        /// </summary>
        protected override string Id { get; } = "ascii";

        #endregion
    }
}
