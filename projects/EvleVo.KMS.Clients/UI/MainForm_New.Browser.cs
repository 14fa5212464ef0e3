using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using Folder = Ixririo.EvleVo.Model.Folder;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>
    /// What the browser add-on (EvleVo.KMS.Clients.HtmlExtractor, or BrowerExt.exe for a protected browser) asks of the window over
    /// the client service: a reference made from a page, and a page saved.
    /// </summary>
    public partial class MainForm_New
    {
        /// <summary>Makes a reference from the page by the online databases' extractor rules into the selected folder; false when no rule matches.</summary>
        private bool CreateBibliography(string browserNameXVersion, string cookieValue, string url, string htmlString)
        {
            Ixririo.EvleVo.Model.Bibliography found = new HtmlExtractorProcess().Extractor(url, htmlString);
            if (found == null)
            {
                return false;
            }
            Folder folder = EvleVoApplication.Application.SelectedCurrentNode as Folder ?? new Folder();
            bool saved = SaveBibliographies(new[] { ModelConvertor.ConvertBibliography(found) }, folder).Count == 1;
            ShowFolder(folder);
            return saved;
        }

        /// <summary>Lists the folder again, so what was saved into it shows.</summary>
        private void ShowFolder(Folder folder)
        {
            Invoke(new MethodInvoker(delegate { EvleVoApplication.Application.OnCurrentNodeChange(folder); }));
        }

        /// <summary>Saves the page (a base64 BinaryFormatter SavePageInfo) as MHT, attached to a web page reference in the selected folder.</summary>
        private void GetSourceFileBySaveType(string savePageInfo)
        {
            SavePageInfo page;
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(savePageInfo)))
            {
                page = (SavePageInfo)new BinaryFormatter().Deserialize(ms);
            }
            SavePageUtil util = new SavePageUtil(page);
            util.DownLoad();
            string name = string.IsNullOrEmpty(page.Title) ? "page" : string.Join("_", page.Title.Split(Path.GetInvalidFileNameChars()));
            FileInfo file = new FileInfo(Path.Combine(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()), name + ".mht"));
            file.Directory.Create();
            System.IO.File.WriteAllText(file.FullName, util.ConvertToMHT());

            Bibliography bibliography = new Bibliography { BibliographyId = Guid.NewGuid(), Type = BibliographyType.WebPage, Title = page.Title, Url = page.Url, DateCreated = DateTime.Now };
            Folder folder = EvleVoApplication.Application.SelectedCurrentNode as Folder ?? new Folder();
            SaveBibliographies(new[] { bibliography }, folder);
            BuinessSpace.BLLAttachment.AddAttachment(BuinessSpace.BLLBibliography.GetBibliographyByBibliograpyId(bibliography.BibliographyId), file);
            file.Directory.Delete(true);
            ShowFolder(folder);
        }
    }
}
