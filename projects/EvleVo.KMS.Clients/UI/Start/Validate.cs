using System.IO;
using System.Xml;
using Ixririo.EvleVo.Tool;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>
    /// Checks Data\SignIn.xml, the organisation's client settings: the Sign element must be the
    /// signature of the Data element's content under the key it holds. A missing or changed file fails.
    /// </summary>
    public static class Validate
    {
        public static bool ValiDateFile(string filePath)
        {
            try
            {
                if (!File.Exists(filePath))
                    return false;
                XmlDocument doc = new XmlDocument { XmlResolver = null };
                doc.Load(filePath);
                XmlNode sign = doc.SelectSingleNode("/root/Sign");
                XmlNode data = doc.SelectSingleNode("/root/Data");
                XmlNode key = doc.SelectSingleNode("/root/Data/PubKey");
                if (sign == null || data == null || key == null || string.IsNullOrEmpty(sign.InnerText))
                    return false;
                RsaTool rsa = new RsaTool(key.InnerText);
                return rsa.VerifyData(data.InnerXml, sign.InnerText);
            }
            catch
            {
                return false;
            }
        }
    }
}
