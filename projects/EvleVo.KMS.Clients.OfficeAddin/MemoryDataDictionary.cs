/*
 * Keeps an int count per document name. Reading a name that is not yet stored stores the default
 * 20 and returns it, and the setter adds or overwrites a count.
 */
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model.RefStyle;
using System.Collections.Generic;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// 记录一篇文档的插入题录的个数
    /// </summary>
    public class MemoryDataDictionary
    {
        Dictionary<string, int> BibTotalInDoc = new Dictionary<string, int>();

        public int this[string documentName]
        {
            get
            {
                if (!BibTotalInDoc.ContainsKey(documentName))
                {
                    if(!BibTotalInDoc.ContainsKey(documentName))
                    {
                        // The default is stored, not just returned, so later reads see 20 until
                        // the setter changes it.
                        BibTotalInDoc.Add(documentName, 20);
                    }
                    else
                    {
                        throw new System.IO.FileNotFoundException("要插入的题录个数已经是最大的了");
                    }
                }
                return BibTotalInDoc[documentName];
            }
            set
            {
                if (BibTotalInDoc.ContainsKey(documentName))
                {
                    BibTotalInDoc[documentName] = value;
                }
                else
                {
                    // Setting a name that was never read adds it directly and skips the default.
                    BibTotalInDoc.Add(documentName, value); 
                }
            }
        }
    }
}
