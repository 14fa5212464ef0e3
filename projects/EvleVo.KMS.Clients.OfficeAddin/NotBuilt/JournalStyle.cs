/*
 * Caches one Journal style per document name: the setter adds or replaces an entry, and the getter
 * fills a missing entry from the connection on first read.
 */
using System.Collections.Generic;
using System.IO;
using Ixririo.EvleVo.Model.RefStyle;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class JournalStyle
    {
        private Dictionary<string, Journal> journalStyles = new Dictionary<string, Journal>();
        public Journal this[string documentName]
        {
            set
            {
                if (journalStyles.ContainsKey(documentName))
                {
                    journalStyles[documentName] = value;
                }
                else
                {
                    journalStyles.Add(documentName, value);
                }
            }

            get
            {
                // On a miss, the style named in Globals.Style.UsingStyleName is fetched over the
                // connection and stored under the requested document name.
                if (!journalStyles.ContainsKey(documentName))
                {
                    WordStyle style = WordStyle.GetInstance();
                    // The fetched style depends on Globals.Style, not on documentName, so
                    // Globals.Style must be set first; once cached, the entry stays until the
                    // setter replaces it.
                    Journal j = ButtonEventController.Connection.GetStyleByName(Globals.Style.UsingStyleName);
                    if (j != null)
                    {
                        journalStyles.Add(documentName, j);
                    }
                    else
                    {
                        // Nothing is cached when the lookup returns null, so the next read tries
                        // the connection again.
                        throw new FileNotFoundException("无法找到指定的样式文件,请联系我们的技术支持协助您解决问题。");
                    }
                }
                return journalStyles[documentName];
            }
        }
    }
}
