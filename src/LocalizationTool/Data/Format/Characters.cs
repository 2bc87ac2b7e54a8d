using Dranovel.Alletra.LocalizationTool.Data.Expression;

namespace Dranovel.Alletra.LocalizationTool.Data.Format
{
    /// <summary>
    /// Data for character pairs used in format specifiers.
    /// </summary>
    internal class Characters : CharacterPairs
    {
        /// <seealso cref="CharacterPairs.Name"/>
        protected override string Name
        {
            get;
        } = "characters";

        /// <seealso cref="CharacterPairs.Entry"/>
        protected override string Entry
        {
            get;
        } = "character";

        /// <seealso cref="CharacterPairs.Id"/>
        protected override string Id
        {
            // This is the attribute name used to tell entries apart within each character element.
            get;
        } = "dbcs";
    }
}
