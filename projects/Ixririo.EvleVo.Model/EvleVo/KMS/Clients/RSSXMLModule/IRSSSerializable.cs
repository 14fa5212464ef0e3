/*
 * Contract for filling an object from an XmlNode through a shared context.
 */
using System.Xml;

namespace EvleVo.KMS.Clients.RSSXMLModule
{
    public interface IRSSSerializable
    {
        void ReadXml(XmlNode reader, RSSSerializableContext context);
    }
}
