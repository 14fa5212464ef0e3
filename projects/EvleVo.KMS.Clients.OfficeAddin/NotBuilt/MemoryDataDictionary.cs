/*
 * Keeps an integer per document name: the setter adds or replaces a value, and the getter supplies
 * a default only for the active document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EvleVo.KMS.Clients.OfficeAddin;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class MemoryDataDictionary
    {
        private Dictionary<string, Int32> BibTotalInDoc = new Dictionary<string, int>();
        public int this[string documentName]
        {
            set
            {
                if (BibTotalInDoc.ContainsKey(documentName))
                {
                    BibTotalInDoc[documentName] = value;
                }
                else
                {
                    BibTotalInDoc.Add(documentName, value);
                }
            }

            get
            {
                if (!BibTotalInDoc.ContainsKey(documentName))
                {
                    // A missing entry is seeded with 20 only when the name equals the active
                    // document's key, so the first read for that key returns 20; any other unknown
                    // name throws.
                    if (documentName == Globals.MemoryDataKey)
                    {
                        BibTotalInDoc.Add(Globals.MemoryDataKey, 20);
                    }
                    else
                    {
                        string _exceptionDescription = "要插入的题录个数已经是最大的了";
                        throw new FileNotFoundException(_exceptionDescription);
                    }
                }
                return BibTotalInDoc[documentName];
            }
        }
    }
}
