/*
 * Caches a reference style per document name for WPS, as JournalStyle does for Word, but takes the
 * style name from WpsGlobals.Style after WpsStyle.GetInstance(). An unknown document triggers a
 * server lookup through ButtonEventController.Connection. A null result throws
 * FileNotFoundException and caches nothing, so the next read retries. The setter adds or replaces
 * a style without any lookup.
 */
using Ixririo.EvleVo.Model.RefStyle;
using System.Collections.Generic;
using System.IO;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// 参考文献样式
    /// </summary>
    public class WpsJournalStyle
    {
        Dictionary<string, Journal> journalStyles = new Dictionary<string, Journal>();

        public Journal this[string documentName]
        {
            get
            {
                if (!journalStyles.ContainsKey(documentName))
                {
                    //载入样式文件的信息
                    WpsStyle.GetInstance();
                    // Every document first read while the same style is selected gets that style.
                    Journal journal = ButtonEventController.Connection.GetStyleByName(WpsGlobals.Style.UsingStyleName);
                    if (journal != null)
                    {
                        // The style is stored and read back
                        // under documentName.
                        journalStyles.Add(documentName, journal);
                    }
                    else
                    {
                        throw new FileNotFoundException("无法找到指定的样式文件,请联系我们的技术支持协助您解决问题。");
                    }
                }

                return journalStyles[documentName];
            }
            set
            {
                // Keeps one entry per document name, so a later read returns the assigned style
                // instead of fetching one.
                if (journalStyles.ContainsKey(documentName))
                {
                    journalStyles[documentName] = value;
                }
                else
                {
                    journalStyles.Add(documentName, value);
                }
            }
        }
    }
}
