/*
 * Registers a document for proofreading by turning the mapped template strings into editor-group
 * objects keyed by id, collecting report strings by id, and passing both with a new ProofRead
 * record to ProofReadBLL.CreateProofRead. The remaining members expose static state to callers: a
 * shared run-state list plus flags held by Synchronization and Popedom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Business;
using System.IO;
using EvleVo.KMS.Clients.Resources;
using EvleVo.KMS.Clients.Model;


namespace EvleVo.KMS.Clients.UI
{
    public partial class MainForm : Form
    {
        public static Form _MainForm = null;
        public static List<EvleVoRunstate> StateList = new List<EvleVoRunstate>();
        static int NoReadState = 0;

        public void Proofread(string document, ProofreadMapping[] id_templete, string[] argument, ProofreadMapping[] reports)
        {
            // A null or empty path returns before any template is converted or any record is
            // created.
            if (string.IsNullOrEmpty(document))
            {
                return;
            }
            Dictionary<Guid, Ixririo.EvleVo.Model.RefStyle.EditorGroups> groups = new Dictionary<Guid, Ixririo.EvleVo.Model.RefStyle.EditorGroups>();
            foreach (var item in id_templete)
            {
                Ixririo.EvleVo.Model.RefStyle.EditorGroups temp = EvleVoConvert.ConvertToObject(item.Templete, typeof(Ixririo.EvleVo.Model.RefStyle.EditorGroups)) as Ixririo.EvleVo.Model.RefStyle.EditorGroups;
                // Dictionary.Add throws on a repeated Id, so every mapping must carry a distinct
                // id.
                groups.Add(item.Id, temp);
            }
            Dictionary<Guid, string> reportList = new Dictionary<Guid, string>();
            foreach (var item in reports)
            {
                reportList.Add(item.Id, item.Templete);
            }
            // Only the first argument is used as the accompanying report; a null or empty array
            // gives an empty string.
            string audualReport = argument == null || argument.Length <= 0 ? string.Empty : argument[0];
            // Each call gets a fresh id and starts as Checking and UnRead, stamped with the local
            // submit time.
            ProofRead proofRead = new ProofRead()
            {
                ProofReadId = Guid.NewGuid(),
                FilePath = document,
                OffhandReport = audualReport,
                ProofReadState = ProofReadState.Checking,
                ReadState = EvleVo.KMS.Clients.Model.ReadState.UnRead,
                SubmitDate = DateTime.Now,
                FileName = this.GetFileName(document)
            };
            ProofReadBLL proofReadBLL = new ProofReadBLL();
            proofReadBLL.CreateProofRead(proofRead, groups, reportList);
        }

        public EvleVoRunstate[] GetStateList()
        {
            // ToArray hands back a copy, so callers can enumerate it while StateList changes.
            return StateList.ToArray();
        }

        public string GetFileName(string filePath)
        {
            try
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(filePath);
                // The name minus its extension, e.g. C:\docs\paper.docx gives paper; if FileInfo
                // throws, the catch returns string.Empty.
                return fi.Name.Replace(fi.Extension, "");
            }
            catch { return string.Empty; }
        }

        static MethodInvoker nd = () => { };


        public bool IsAutoBibliography()
        {
            return Synchronization.Download;
        }

        public void IsShowInformation(bool isShowInformation)
        {
            Synchronization.IsShowInformation = isShowInformation;
        }

        public bool IsProofRead()
        {
            return Popedom.IsProofRead;
        }

        public void ActiveDocument(string documents)
        {
        }
    }
}
