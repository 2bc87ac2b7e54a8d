/*
 * Names the root element of the reference XML file.
 */
namespace Dranovel.Alletra.Common.Xml
{
    public static class ReferenceXml
    {
        /// <summary>
        /// referenceファイルのルート。
        /// </summary>
        public const string Root = "reference";
    }
}
