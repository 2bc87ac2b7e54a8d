namespace Dranovel.Alletra.Common.Xml
{
    /// <summary>
    /// Element names for a language descriptor file.
    /// </summary>
    internal static class Language
    {
        /// <summary>
        /// Xmlのルートエレメント名。
        /// </summary>
        public const string Root = "language";

        /// <summary>
        /// 言語の表示名を含むエレメント。
        /// </summary>
        public const string Name = "name";

        /// <summary>
        /// 言語モードのタグを含むエレメント。
        /// </summary>
        public const string Tag = "tag";
    }
}
