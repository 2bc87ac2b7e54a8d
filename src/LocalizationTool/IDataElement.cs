/*
 * Lets an object load its data from, and save it into, an XML element.
 */
using System.Xml.Linq;

namespace Dranovel.Alletra.LocalizationTool
{
    internal interface IDataElement
    {
        void Load(XElement root);
        void Save(XElement root);
    }
}
