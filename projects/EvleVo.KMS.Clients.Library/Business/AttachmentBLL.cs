/*
 * Keeps the attachment records of bibliography entries in the current user's local store. It looks
 * them up by id, type, address or bibliography, and it creates, edits, deletes and reconciles
 * them. Local files are copied into the configured attachment folder under a name that no existing
 * file there uses. The owning bibliography's local full text, URL and FileId are filled in as part
 * of the same work. Writes that touch both records run in a TransactionScope so the two saves
 * commit together. Outbound synchronization is skipped for sample bibliographies and, per
 * attachment, for File and FullText types.
 */
namespace EvleVo.KMS.Clients.Business
{
    using EvleVo.KMS.Clients.Configuration;
    using EvleVo.KMS.Clients.Model;
    using Ixririo.EvleVo.Model;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Transactions;
    using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
    using File = System.IO.File;

    /// <summary>
    /// Instances keep no state of their own, and every read and write goes through the two per-user
    /// data access properties below.
    /// </summary>
    public class AttachmentBLL
    {
        /// <summary>
        /// Both data access objects are resolved for the user current at each use, so a user
        /// switch is followed.
        /// </summary>
        private static PhysicalData<Attachment> attachmentDAL { get { return PhysicalData<Attachment>.GetInstance(UserContext.Current.UserId); } }
        private static PhysicalData<Bibliography> bibliographyDAL { get { return PhysicalData<Bibliography>.GetInstance(UserContext.Current.UserId); } }

        /// <summary>
        /// Returns the record with this id from the current user's store.
        /// </summary>
        public Attachment GetAttachment(Guid attachmentId)
        {
            return attachmentDAL.SelectItemByItemId(attachmentId);
        }
        /// <summary>
        /// Adds an attachment to a bibliography. If a record with the same type, address and
        /// bibliography already exists, it returns at once and changes nothing, neither the
        /// bibliography nor any file.
        /// </summary>
        public void Create(Attachment attachment,Bibliography bibliography)
        {
            if (attachment == null)
            {
                throw new ArgumentNullException("attachment");
            }
            if (bibliography == null)
            {
                throw new ArgumentNullException("bibliography");
            }
            List<Attachment> attachments = GetAttachmentsByAddressandType(attachment.Type,attachment.Address,bibliography.BibliographyId);
            if (attachments.Count > 0) return;
            // The link to the bibliography is set here, so any BibliographyId the caller put on
            // the attachment is overwritten.
            attachment.BibliographyId = bibliography.BibliographyId;
            attachment.LastUpdate = System.DateTime.Now;
            bool attachmentBiblioChanged = false;
            switch (attachment.Type)
            {
                // A File attachment is taken over as full text only when the bibliography has none
                // yet and the source path exists. The file is copied into the attachment folder,
                // the bibliography points at the copy with FileId cleared, and the attachment is
                // promoted to FullText and repointed at the copy. Otherwise it is stored with its
                // original address and no copy is made.
                case AttachmentType.File:
                    {
                        if (string.IsNullOrEmpty(bibliography.LocalFulltext) && File.Exists(attachment.Address))
                        {
                            string attachmentPathDafult = Setting.AttachmentPath;
                            if (!System.IO.Directory.Exists(attachmentPathDafult))
                            {
                                System.IO.Directory.CreateDirectory(attachmentPathDafult);
                            }
                            FileInfo file = new FileInfo(attachment.Address);
                            string newFullName = GetNewFileName(attachmentPathDafult, file.Name, file.Extension);
                            File.Copy(attachment.Address, newFullName);
                            bibliography.LocalFulltext = newFullName;
                            bibliography.FileId = Guid.Empty;
                            bibliography.LastUpdate = System.DateTime.Now;
                            attachmentBiblioChanged = true;
                            attachment.Type = AttachmentType.FullText;
                            attachment.Address = newFullName;
                        }
                        break;
                    }
                // An existing bibliography URL is never replaced; the link is still stored as its
                // own attachment.
                case AttachmentType.URL:
                    {
                        if (string.IsNullOrEmpty(bibliography.Url))
                        {
                            bibliography.Url = attachment.Address;
                            bibliography.LastUpdate = DateTime.Now;
                            attachmentBiblioChanged = true;
                        }
                        break;
                    }
                // Same copy and takeover as the File case, but the type stays FullText. If the
                // bibliography already has local full text, the attachment is saved with its
                // original path and the bibliography is left alone.
                case AttachmentType.FullText:
                    {
                        if (string.IsNullOrEmpty(bibliography.LocalFulltext) && File.Exists(attachment.Address))
                        {
                            string attachmentPathDafult = Setting.AttachmentPath;
                            if (!System.IO.Directory.Exists(attachmentPathDafult))
                            {
                                System.IO.Directory.CreateDirectory(attachmentPathDafult);
                            }
                            FileInfo file = new FileInfo(attachment.Address);
                            string newFullName = GetNewFileName(attachmentPathDafult, file.Name, file.Extension);
                            File.Copy(attachment.Address, newFullName);
                            bibliography.LocalFulltext = newFullName;
                            bibliography.FileId = Guid.Empty;
                            bibliography.LastUpdate = System.DateTime.Now;
                            attachment.Address = newFullName;
                            attachmentBiblioChanged = true;
                        }
                        break;
                    }
            }
            // The attachment insert and the optional bibliography update commit or roll back
            // together.
            using (TransactionScope scope = new TransactionScope())
            {
                attachmentDAL.Insert(attachment);
                // The check uses the type after the switch above, so a File attachment promoted to
                // FullText is not sent for synchronization either.
                if (!bibliography.IsSample &&
                    (attachment.Type != AttachmentType.File && attachment.Type != AttachmentType.FullText))
                {
                    Synchronization.Synchronize(ItemType.Attachment, attachment.AttachmentId, OperationType.Insert);
                }
                if (attachmentBiblioChanged)
                {
                    bibliographyDAL.Update(bibliography);
                    // Only a URL change is pushed for the bibliography; a full-text change is
                    // saved locally only.
                    if (!bibliography.IsSample && attachment.Type == AttachmentType.URL)
                    {
                        Synchronization.Synchronize(ItemType.Bibliography, bibliography.BibliographyId, OperationType.Update);
                    }
                }
                // Without Complete, disposing the scope rolls back both writes.
                scope.Complete();
            }
        }
        /// <summary>
        /// Stamps both access and update times and saves the record. bibliography must not be null,
        /// because its IsSample flag is read to decide on synchronization.
        /// </summary>
        public void Update(Attachment attachment, Bibliography bibliography)
        {
            if (attachment == null)
            {
                throw new ArgumentNullException("attachment");
            }
            attachment.LastAccessTime = System.DateTime.Now;
            attachment.LastUpdate = System.DateTime.Now;
            using (TransactionScope scope = new TransactionScope())
            {
                attachmentDAL.Update(attachment);
                if (!bibliography.IsSample &&
                    (attachment.Type != AttachmentType.File && attachment.Type != AttachmentType.FullText))
                {
                    Synchronization.Synchronize(ItemType.Attachment, attachment.AttachmentId, OperationType.Update);
                }
                scope.Complete();
            }
        }
        /// <summary>
        /// Removes only the attachment row. Any copied file in the attachment folder stays, and the
        /// bibliography's LocalFulltext or Url is not cleared.
        /// </summary>
        public void Delete(Attachment attachment, Bibliography bibliography)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                attachmentDAL.Delete(attachment.AttachmentId);
                if (!bibliography.IsSample &&
                    (attachment.Type != AttachmentType.File && attachment.Type != AttachmentType.FullText))
                {
                    Synchronization.Synchronize(ItemType.Attachment, attachment.AttachmentId, OperationType.Delete);
                }
                scope.Complete();
            }
        }
        /// <summary>
        /// Makes the attachment's address, used as is without any copy, the bibliography's local
        /// full text, and clears FileId. The bibliography is then saved and synchronized unless it
        /// is a sample.
        /// </summary>
        public void SetFullText(Attachment attachment, Bibliography bibliography)
        {
            if (attachment == null)
            {
                throw new ArgumentNullException("attachment");
            }
            if (bibliography == null)
            {
                throw new ArgumentNullException("bibliography");
            }
            bibliography.LocalFulltext = attachment.Address;
            bibliography.LastUpdate = System.DateTime.Now;
            bibliography.FileId = System.Guid.Empty;
            using (TransactionScope scope = new TransactionScope())
            {
                bibliographyDAL.Update(bibliography);
                if (!bibliography.IsSample)
                {
                    Synchronization.Synchronize(ItemType.Bibliography, bibliography.BibliographyId, OperationType.Update);
                }
                scope.Complete();
            }
        }
        /// <summary>
        /// Sets the bibliography URL from the attachment address and stamps both LastUpdate and
        /// AccessedDate. It then saves and synchronizes like SetFullText.
        /// </summary>
        public void SetUrl(Attachment attachment, Bibliography bibliography)
        {
            if (attachment == null)
            {
                throw new ArgumentNullException("attachment");
            }
            if (bibliography == null)
            {
                throw new ArgumentNullException("bibliography");
            }
            bibliography.Url = attachment.Address;
            bibliography.LastUpdate = System.DateTime.Now;
            bibliography.AccessedDate = DateTime.Now;
            using (TransactionScope scope = new TransactionScope())
            {
                bibliographyDAL.Update(bibliography);
                if (!bibliography.IsSample)
                {
                    Synchronization.Synchronize(ItemType.Bibliography, bibliography.BibliographyId, OperationType.Update);
                }
                scope.Complete();
            }

        }
        public List<Attachment> GetAttachmentsByBibliographyId(Guid bibliographyId)
        {
            // An empty SortOrder is passed, so the order of the results is left to the data layer.
            QueryTerms terms = new QueryTerms(new Term(typeof(Attachment), "BibliographyId", bibliographyId, MatchMode.Equals)); 
            return attachmentDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
        }
        public List<Attachment> GetAttachmentsByType(AttachmentType type)
        {
            // The type is matched by its enum name as text, e.g. AttachmentType.URL is matched as
            // "URL".
            QueryTerms terms = new QueryTerms(new Term(typeof(Attachment), "Type", type.ToString(), MatchMode.Equals));
            return attachmentDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
        }

        /// <summary>
        /// Runs two queries and appends the FullText results to the File list, so all File records
        /// come first. The list from the first query is the one returned.
        /// </summary>
        public List<Attachment> GetAttachments()
        {
            QueryTerms localterms = new QueryTerms(new Term(typeof(Attachment), "Type", AttachmentType.File.ToString(), MatchMode.Equals));
            QueryTerms fulltermrms = new QueryTerms(new Term(typeof(Attachment), "Type", AttachmentType.FullText.ToString(), MatchMode.Equals));

            List<Attachment> listlocal = attachmentDAL.SelectItemSetByQueryTerms(localterms, new SortOrder());
            List<Attachment> listfull = attachmentDAL.SelectItemSetByQueryTerms(fulltermrms, new SortOrder());
            for (int i = 0; i < listfull.Count; i++)
            {
                listlocal.Add(listfull[i]);
            }
            return listlocal;
        }//输出所有的本地文件和全文

        public List<Attachment> GetAttachmentsByBibliographyIdandType(AttachmentType type, Guid bibliographyId)
        {
            // Both conditions go into one QueryTerms, which is then passed to the data layer.
            QueryTerms terms = new QueryTerms(new Term(typeof(Attachment), "Type", type.ToString(), MatchMode.Equals));
            terms.Add(new Term(typeof(Attachment), "BibliographyId", bibliographyId, MatchMode.Equals));
            return attachmentDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
        }

        /// <summary>
        /// Create calls this as its duplicate check. The address is compared with MatchMode.Equals
        /// exactly as it is passed in.
        /// </summary>
        public List<Attachment> GetAttachmentsByAddressandType(AttachmentType type,string address,Guid bibliographyId)
        {
            QueryTerms terms = new QueryTerms(new Term(typeof(Attachment), "Type", type.ToString(), MatchMode.Equals));
            terms.Add(new Term(typeof(Attachment), "Address", address, MatchMode.Equals));
            terms.Add(new Term(typeof(Attachment), "BibliographyId", bibliographyId, MatchMode.Equals));
            return attachmentDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
        }

        /// <summary>
        /// Applies a received copy of an attachment to the local store. Null is ignored. A missing
        /// record is inserted unless the copy is marked deleted. An existing one is deleted if
        /// marked deleted and otherwise overwritten. No transaction is opened and no
        /// Synchronization call is made.
        /// </summary>
        public void Synchronize(Attachment attachment)
        {
            if (attachment == null)
            {
                return;
            }
            Attachment attachmentInDatabase = attachmentDAL.SelectItemByItemId(attachment.AttachmentId);
            if (attachmentInDatabase == null)
            {
                if (attachment.Deleted != ItemDeleted.Deleted)
                {
                    attachmentDAL.Insert(attachment);
                }
            }
            else
            {
                if (attachment.Deleted == ItemDeleted.Deleted)
                {
                    attachmentDAL.Delete(attachment.AttachmentId);
                }
                else
                {
                    attachmentDAL.Update(attachment);
                }
            }
        }
        /// <summary>
        /// Applies one received change by id. Delete removes the record only if it exists and
        /// ignores the attachment argument. Insert and Update both act as an upsert, and do nothing
        /// when attachment is null. Any other operation value does nothing.
        /// </summary>
        public void Synchronize(Guid attachmentId, Attachment attachment, ChangeOperationType operation)
        {
            Attachment attachmentInDatabase = attachmentDAL.SelectItemByItemId(attachmentId);
            switch (operation)
            {
                case ChangeOperationType.Delete:
                    {
                        if (attachmentInDatabase != null)
                        {
                            attachmentDAL.Delete(attachmentId);
                        }
                        break;
                    }
                case ChangeOperationType.Insert:
                    {
                        if (attachment != null)
                        {
                            if (attachmentInDatabase != null)
                            {
                                attachmentDAL.Update(attachment);
                            }
                            else
                            {
                                attachmentDAL.Insert(attachment);
                            }
                        }
                        break;
                    }
                case ChangeOperationType.Update:
                    {
                        if (attachment != null)
                        {
                            if (attachmentInDatabase != null)
                            {
                                attachmentDAL.Update(attachment);
                            }
                            else
                            {
                                attachmentDAL.Insert(attachment);
                            }
                        }
                        break;
                    }
            }
        }
        /// <summary>
        /// All three query arguments are null and no access-time term or order is built here, so
        /// what comes back is decided entirely by the data layer.
        /// </summary>
        public List<Attachment> SelectAttachmentByLastAccessTime()
        {
            return attachmentDAL.SelectItemSetByQueryTerms(null, null, null);
        }

        /// <summary>
        /// Attaches a file to a bibliography from a FileInfo and always copies it into the
        /// attachment folder.
        /// </summary>
        public void AddAttachment(Bibliography clientsbib, FileInfo file)
        {
            
            Attachment attachment = new Attachment();
            List<Attachment> list = GetAttachmentsByBibliographyIdandType(AttachmentType.FullText, clientsbib.BibliographyId);
            attachment.AttachmentId = Guid.NewGuid();
            attachment.Address = file.FullName;
            // The first file of a bibliography with no FullText attachment becomes FullText. Later
            // ones become URL only for the exact, case-sensitive extension ".html", so ".htm" or
            // ".HTML" become File.
            if (list.Count == 0)
            {
                attachment.Type = AttachmentType.FullText;
            }
            else
            {
                if (file.Extension == ".html")
                {
                    attachment.Type = AttachmentType.URL;
                }
                else
                {
                    attachment.Type = AttachmentType.File;
                }
            }
            attachment.Title = GetFileName(file.Name);
            attachment.DateCreated = System.DateTime.Now;
            attachment.BibliographyId = clientsbib.BibliographyId;

            string attachmentPathDafult = Setting.AttachmentPath;
            if (!System.IO.Directory.Exists(attachmentPathDafult))
            {
                System.IO.Directory.CreateDirectory(attachmentPathDafult);
            }
            string newFullName = GetNewFileName(attachmentPathDafult, file.Name, file.Extension);
            // The copy is made before the switch, and Address still holds the source path there,
            // so the File.Exists checks below test the original file.
            File.Copy(attachment.Address, newFullName);
            switch (attachment.Type)
            {
                case AttachmentType.File:
                    {
                        if (string.IsNullOrEmpty(clientsbib.LocalFulltext) && File.Exists(attachment.Address))
                        {
                            clientsbib.LocalFulltext = newFullName;
                            clientsbib.FileId = Guid.Empty;
                            clientsbib.LastUpdate = System.DateTime.Now;
                        }
                        break;
                    }
                // For an .html file the bibliography URL, if empty, is set to the local copy's
                // path rather than to a web address.
                case AttachmentType.URL:
                    {
                        if (string.IsNullOrEmpty(clientsbib.Url))
                        {
                            clientsbib.Url = newFullName;
                            clientsbib.LastUpdate = DateTime.Now;
                        }
                        break;
                    }
                case AttachmentType.FullText:
                    {
                        if (string.IsNullOrEmpty(clientsbib.LocalFulltext) && File.Exists(attachment.Address))
                        {
                            clientsbib.LocalFulltext = newFullName;
                            clientsbib.FileId = Guid.Empty;
                            clientsbib.LastUpdate = System.DateTime.Now;
                        }
                        break;
                    }
            }
            // Only now is the attachment repointed at the copy, after the switch has used the
            // source path.
            attachment.Address = newFullName;
            using (TransactionScope scope = new TransactionScope())
            {
                attachmentDAL.Insert(attachment);
                bibliographyDAL.Update(clientsbib);
                scope.Complete();
            }
            // The bibliography is synchronized after the transaction, outside it. The new
            // attachment gets no synchronization call of its own.
            BibliographyBLL.SynchronizationBibliography(OperationType.Update, clientsbib.BibliographyId);
            
        }

        /// <summary>
        /// Builds a path in the folder that no existing file there takes. It returns the plain name
        /// if that name is free, otherwise name(n). n is the smallest missing number counting up
        /// from 1, or one past the highest number when there is no gap.
        /// </summary>
        private string GetNewFileName(string attachmentPathDafult, string filename, string extension)
        {
            DirectoryInfo directory = new DirectoryInfo(attachmentPathDafult);
            if (!string.IsNullOrEmpty(extension))
            {
                // Replace removes every occurrence of the extension text, not only the trailing
                // one. For example "a.pdf.pdf" with ".pdf" becomes "a".
                filename = filename.Replace(extension, "");
            }
            FileInfo[] filelist = null;
            try
            {

                // The wildcard lists the plain file and its numbered variants, but also other
                // files that share the prefix, such as "ab.pdf" for "a". Those match neither the
                // regex nor the plain name, so they do not change the result.
                string _name = filename + "*" + extension;
                filelist = directory.GetFiles(_name);
                if (filelist == null)
                {
                    return attachmentPathDafult + "\\" + filename.Replace(extension, "") + extension;
                }
                else
                {
                    if (filelist.Length != 0)
                    {
                        string name = string.Empty;
                        // Regex metacharacters in the base name are escaped so that the name
                        // matches literally in the pattern below.
                        foreach (char item in filename)
                        {
                            switch (item)
                            {
                                case '[':
                                case ']':
                                case '(':
                                case ')':
                                case '.':
                                case '?':
                                case '*':
                                case '+':
                                case '-':
                                case '^':
                                case '~':
                                case '`':
                                case '$':
                                    {

                                        name = name + "\\" + item;//路径里特殊字符替换
                                        break;
                                    }
                                default:
                                    {
                                        name += item;
                                        break;
                                    }
                            }
                        }
                        // Captures the digits inside the parentheses, ignoring case. An empty
                        // group, as in "a().pdf", makes Convert.ToInt32 throw, and the catch below
                        // handles it.
                        Regex r = new Regex(name + "\\((?<number>\\d*?)\\)" + extension, RegexOptions.IgnoreCase);
                        List<string> fileLists = new List<string>();
                        List<int> filenumbers = new List<int>();
                        for (int i = 0; i < filelist.Length; i++)//查找出所有重名文件的序号如果没有序号则为(1),如果存在序号，查找最小的不存在的序号，若返回为0
                        {
                            if (r.IsMatch(filelist[i].Name))
                            {
                                filenumbers.Add(Convert.ToInt32(r.Match(filelist[i].Name).Groups["number"].Value));
                            }
                            fileLists.Add(filelist[i].Name);
                        }
                        // Sorting lets the loop below find the first gap. For example, numbers [1,
                        // 3] give 2, numbers [2] give 1 because the list does not start at 1, and
                        // numbers [1, 2] leave number at 0.
                        filenumbers.Sort();
                        int number = 0;
                        if (filenumbers.Count != 0)
                        {
                            if (filenumbers[0] == 1)
                            {
                                // The loop stops one before the end, so number stays 0 when the
                                // sequence has no gap.
                                for (int i = 0; i < filenumbers.Count - 1; i++)
                                {
                                    if (filenumbers[i] + 1 != filenumbers[i + 1])
                                    {
                                        number = filenumbers[i] + 1;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                number = 1;
                            }
                        }

                        // Numbering is used only when the plain name itself is taken. With
                        // "a(1).pdf" present but no "a.pdf", "a.pdf" is returned.
                        if (fileLists.Contains(filename + extension))
                        {
                            // Only "a.pdf" exists, with no numbered copies, so the first numbered
                            // name "a(1).pdf" is used.
                            if (filenumbers.Count == 0)
                            {
                                return attachmentPathDafult + "\\" + filename + "(1)" + extension;

                            }
                            else if (number != 0)
                            {
                                return attachmentPathDafult + "\\" + filename + "(" + number + ")" + extension;
                            }
                            else
                            {
                                // Numbers [1, 2] leave no gap, so the next name is "a(3).pdf".
                                return attachmentPathDafult + "\\" + filename + "(" + (filenumbers[filenumbers.Count - 1] + 1) + ")" + extension;
                            }


                        }
                        else
                        {
                            return attachmentPathDafult + "\\" + filename + extension;
                        }
                    }
                    else
                    {

                        return attachmentPathDafult + "\\" + filename + extension;
                    }
                }

            }
            catch (Exception e)
            {
                // After logging, control falls to the plain name below, which may already exist.
                // File.Copy without overwrite then throws in the caller.
                EventLogProcess.Write(e);

            }
            return attachmentPathDafult + "\\" + filename.Replace(extension, "") + extension;
        }

        /// <summary>
        /// Replaces a bibliography's full text with a new file. Every current FullText attachment
        /// is first demoted to File and saved at once, outside the transaction below, so the new
        /// record is the only FullText one.
        /// </summary>
        public void AddFullText(Bibliography clientsbib, FileInfo file)
        {
            List<Attachment> Alist = GetAttachmentsByBibliographyIdandType(AttachmentType.FullText, clientsbib.BibliographyId);
            foreach (Attachment item in Alist)
            {
                item.Type = AttachmentType.File;
                attachmentDAL.Update(item);
            }

            Attachment attachment = new Attachment();
            attachment.AttachmentId = Guid.NewGuid();
            attachment.Address = file.FullName;
            attachment.Type = AttachmentType.FullText;
            attachment.Title = GetFileName(file.Name);
            attachment.DateCreated = System.DateTime.Now;
            attachment.BibliographyId = clientsbib.BibliographyId;

            clientsbib.FileId = Guid.Empty;
            clientsbib.LastUpdate = System.DateTime.Now;
            if (attachment.Type == AttachmentType.FullText || attachment.Type == AttachmentType.File)
            {
                FileInfo fileinfo = new FileInfo(attachment.Address);
                // attachment.Title already lacks its extension, so the unique name is built from
                // title plus extension.
                string newfilename = GetNewFileName(Setting.AttachmentPath, attachment.Title, fileinfo.Extension);
                // The target folder is taken from the part of the returned path before its last
                // backslash, and it is created if missing before the copy.
                if (!System.IO.Directory.Exists(newfilename.Substring(0, newfilename.LastIndexOf("\\"))))
                {
                    System.IO.Directory.CreateDirectory(newfilename.Substring(0, newfilename.LastIndexOf("\\")));
                }
                fileinfo.CopyTo(newfilename);
                attachment.Address = newfilename;
            }
            // LocalFulltext is overwritten even when already set. Create and AddAttachment only
            // fill it when it is empty.
            clientsbib.LocalFulltext = attachment.Address;
            using (TransactionScope scope = new TransactionScope())
            {
                attachmentDAL.Insert(attachment);
                bibliographyDAL.Update(clientsbib);
                scope.Complete();
            }
            BibliographyBLL.SynchronizationBibliography(OperationType.Update, clientsbib.BibliographyId);
           
        }
        /// <summary>
        /// Cuts at the last dot: "report.v2.pdf" gives "report.v2", a name with no dot is returned
        /// unchanged, and ".bashrc" gives an empty string. A null argument throws when Contains is
        /// called.
        /// </summary>
        public string GetFileName(string fullName)
        {
            if (fullName.Contains("."))
            {
                return fullName.Substring(0, fullName.LastIndexOf('.'));
            }
            return fullName;
        }
    }
}
