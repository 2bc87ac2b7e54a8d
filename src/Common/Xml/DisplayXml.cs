/*
 * Holds, as string constants, the root and name element names of the display XML file.
 */
namespace Dranovel.Alletra.Common.Xml
{
    public static class DisplayXml
    {
        /// <summary>
        /// displayファイルのルート。
        /// </summary>
        public const string Root = "display";

        /// <summary>
        /// エレメント種別ごとのローカライズ名称を含むエレメント。
        /// </summary>
        public const string Name = "name";
    }
}
