/*
 * Backs up each user's Database.nfdb and then queues an Update synchronization record for each
 * local item so the items are sent again. RecoverProcess copies the database files from
 * Documents\EvleVo\Data\<id> into Documents\EvleVo_backup\<id>. It then resets the change-log
 * version and queues records for the current user through the business-layer objects and the
 * static Synchronization.Synchronize. PrivateDataRecover and GroupDataRecover instead read a given
 * user's stores directly and queue records through the private Synchronize, which writes into that
 * same user's store. Items are queued in a fixed order: folders, bibliographies, card folders,
 * cards, notes, attachments, then groups.
 */
using System;
using System.Collections.Generic;
using System.Text;
using EvleVo.KMS.Clients.Configuration;
using System.IO;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using File = System.IO.File;

namespace EvleVo.KMS.Clients.Business
{
    public class DataRecover
    {
        /// <summary>
        /// Business-layer objects created once per DataRecover instance; RecoverProcess reads the
        /// current user's items through them.
        /// </summary>
        private FolderBLL folderBll = new FolderBLL();
        private BibliographyBLL bibBll = new BibliographyBLL();
        private KnowledgeCardFolderBLL cardFolderBll = new KnowledgeCardFolderBLL();
        private KnowledgeCardBLL cardBll = new KnowledgeCardBLL();
        private NoteBLL noteBll = new NoteBLL();
        private AttachmentBLL attachBll = new AttachmentBLL();
        private GroupBLL groupBll = new GroupBLL();

        private string reportFilePath = string.Format("{0}\\EvleVo\\Settings\\DataUpdateReeport.txt", Environment.GetFolderPath(Environment.SpecialFolder.Personal));

        private System.IO.StreamWriter sw;

        /// <summary>
        /// Built once for the User type and reused by GetUserFromLocalFile to turn the decrypted
        /// text back into a User.
        /// </summary>
        private System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Ixririo.EvleVo.Model.User));

        /// <summary>
        /// Decrypts the stored user information before it is deserialized.
        /// </summary>
        SymmetricEncrypt symm = new SymmetricEncrypt();

        public void RecoverProcess()
        {
            try
            {
                // Backup root under the Personal (Documents) folder; it is created if absent, so
                // the copy below has a target.
                string rootFilePath = string.Format("{0}\\EvleVo_backup", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                if (!Directory.Exists(rootFilePath))
                {
                    Directory.CreateDirectory(rootFilePath);
                }
                string originalDataPath = string.Format("{0}\\EvleVo\\Data", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                foreach (string path in Directory.GetDirectories(originalDataPath))
                {
                    // Takes the 36 characters after the last separator, the length of a GUID in
                    // its hyphenated form. For ...\Data\3f2504e0-4f89-11d3-9a0c-0305e82c3301 this
                    // gives that GUID. A shorter folder name makes Substring throw, which ends the
                    // backup loop through the catch below.
                    string UserId = path.Substring(path.LastIndexOf(Path.DirectorySeparatorChar) + 1, 36);
                    // Folders named with the empty GUID are not backed up.
                    if (UserId != Guid.Empty.ToString())
                    {
                        string newFileDir = string.Format("{0}\\{1}", rootFilePath, UserId);
                        if (!Directory.Exists(newFileDir))
                        {
                            Directory.CreateDirectory(newFileDir);
                        }
                        string oldDBPath = string.Format("{0}\\{1}\\Database.nfdb", originalDataPath, UserId);
                        string newDBPath = string.Format("{0}\\{1}\\Database.nfdb", rootFilePath, UserId);
                        // Overwrite is true, so a later run replaces an earlier backup. A missing
                        // source database throws and stops the remaining copies.
                        System.IO.File.Copy(oldDBPath, newDBPath, true);
                    }
                }
            }
            catch
            {
            }

            // Any exception in the backup step is swallowed so that this reset and the requeueing
            // below still run.
            Setting.UserDataChangeLogVersion = 0;

            //folder
            {

                // The nested blocks only scope the locals; they do not change the order, which is
                // strictly sequential.
                List<Folder> folders = folderBll.Display();
                foreach (Folder folder in folders)
                {
                    Synchronization.Synchronize(ItemType.Folder, folder.FolderId, OperationType.Update);
                }


                //bib
                {
                    List<EvleVo.KMS.Clients.Model.Bibliography> bibs = bibBll.GetAllBibliographiesNotDeletedAndRecycleBin(EvleVo.KMS.Clients.Configuration.UserContext.Current.UserId);
                    foreach (EvleVo.KMS.Clients.Model.Bibliography bib in bibs)
                    {
                        // A bibliography that still links a file has its FileId cleared and saved
                        // before its update is queued.
                        if (bib.FileId != Guid.Empty)
                        {
                            bib.FileId = Guid.Empty;
                            bibBll.UpdateBibliographyFileId(bib);
                        }
                        Synchronization.Synchronize(ItemType.Bibliography, bib.BibliographyId, OperationType.Update);
                    }

                    //card-folder
                    {
                        List<EvleVo.KMS.Clients.Model.KnowledgeCardFolder> cardFolders = cardFolderBll.GetKnowledgeCaredFolders();
                        foreach (EvleVo.KMS.Clients.Model.KnowledgeCardFolder cardFolder in cardFolders)
                        {
                            Synchronization.Synchronize(ItemType.KnowledgeCardFolder, cardFolder.FolderId, OperationType.Update);
                        }



                        //card
                        {
                            List<EvleVo.KMS.Clients.Model.KnowledgeCard> cards = cardBll.GetKnowledgeCardsByNoDel();
                            foreach (EvleVo.KMS.Clients.Model.KnowledgeCard card in cards)
                            {
                                Synchronization.Synchronize(ItemType.KnowledgeCard, card.CardId, OperationType.Update);
                            }

                            //note
                            {
                                List<Note> notes = noteBll.GetAllNotes();
                                foreach (Note note in notes)
                                {
                                    Synchronization.Synchronize(ItemType.Note, note.NoteId, OperationType.Update);
                                }

                                //attachment
                                {
                                    // Only attachments of the KnowledgeCard type are requeued
                                    // here.
                                    List<Attachment> attachments = attachBll.GetAttachmentsByType(AttachmentType.KnowledgeCard);
                                    foreach (Attachment attach in attachments)
                                    {
                                        Synchronization.Synchronize(ItemType.Attachment, attach.AttachmentId, OperationType.Update);
                                    }


                                    //group
                                    {
                                        // Only groups returned by GetLocalGroups are requeued.
                                        List<Group> groups = groupBll.GetLocalGroups();
                                        foreach (Group group in groups)
                                        {
                                            Synchronization.Synchronize(ItemType.Group, group.GroupId, OperationType.Update);
                                        }


                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Requeues the same item kinds as RecoverProcess, except groups, for the user passed in.
        /// Each store is queried with empty terms and sort order, and each record goes into that
        /// user's synchronization store.
        /// </summary>
        public void PrivateDataRecover(Guid userId)
        {
            //folder
            {
                PhysicalData<Folder> fDal = PhysicalData<Folder>.GetInstance(userId);
                List<Folder> fs = fDal.SelectItemSetByQueryTerms(new QueryTerms(), new SortOrder());
                foreach (Folder f in fs)
                {
                    Synchronize(ItemType.Folder, f.FolderId, OperationType.Update, userId);
                }

                //bib
                {
                    PhysicalData<Ixririo.EvleVo.Model.Bibliography> bibDal = PhysicalData<Ixririo.EvleVo.Model.Bibliography>.GetInstance(userId);
                    {
                        List<Ixririo.EvleVo.Model.Bibliography> bibs = bibDal.SelectItemSetByQueryTerms(new QueryTerms(), new SortOrder());
                        foreach (Ixririo.EvleVo.Model.Bibliography bib in bibs)
                        {
                            Synchronize(ItemType.Bibliography, bib.BibliographyId, OperationType.Update, userId);
                        }

                        //card-folder
                        {
                            PhysicalData<Ixririo.EvleVo.Model.KnowledgeCardFolder> cardFolderDal = PhysicalData<Ixririo.EvleVo.Model.KnowledgeCardFolder>.GetInstance(userId);
                            {
                                List<Ixririo.EvleVo.Model.KnowledgeCardFolder> cardFolders = cardFolderDal.SelectItemSetByQueryTerms(new QueryTerms(), new SortOrder());
                                foreach (Ixririo.EvleVo.Model.KnowledgeCardFolder cardFolder in cardFolders)
                                {
                                    Synchronize(ItemType.KnowledgeCardFolder, cardFolder.FolderId, OperationType.Update, userId);
                                }

                                //card
                                {
                                    PhysicalData<Ixririo.EvleVo.Model.KnowledgeCard> cardDal = PhysicalData<Ixririo.EvleVo.Model.KnowledgeCard>.GetInstance(userId);
                                    {
                                        List<Ixririo.EvleVo.Model.KnowledgeCard> cards = cardDal.SelectItemSetByQueryTerms(new QueryTerms(), new SortOrder());
                                        foreach (Ixririo.EvleVo.Model.KnowledgeCard card in cards)
                                        {
                                            Synchronize(ItemType.KnowledgeCard, card.CardId, OperationType.Update, userId);
                                        }

                                        //note
                                        {
                                            PhysicalData<Note> noteDal = PhysicalData<Note>.GetInstance(userId);
                                            {
                                                List<Note> notes = noteDal.SelectItemSetByQueryTerms(new QueryTerms(), new SortOrder());
                                                foreach (Note note in notes)
                                                {
                                                    Synchronize(ItemType.Note, note.NoteId, OperationType.Update, userId);
                                                }

                                                //attachment
                                                {
                                                    PhysicalData<Attachment> attachDal = PhysicalData<Attachment>.GetInstance(userId);
                                                    {
                                                        List<Attachment> attachments = attachDal.SelectItemSetByQueryTerms(new QueryTerms(), new SortOrder());
                                                        foreach (Attachment attach in attachments)
                                                        {
                                                            Synchronize(ItemType.Attachment, attach.AttachmentId, OperationType.Update, userId);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        public void GroupDataRecover(Guid userId)
        {
            PhysicalData<Group> groupDal = PhysicalData<Group>.GetInstance(userId);
            // Rows whose Deleted field equals ItemDeleted.Deleted are excluded. The rest are
            // sorted newest Timestamp first, so their records are inserted in that order.
            List<Group> groups = groupDal.SelectItemSetByQueryTerms(new QueryTerms(new Term(typeof(Group), "Deleted", ItemDeleted.Deleted, MatchMode.Unequals))
                , new SortOrder(new SortField(typeof(Group), "Timestamp", SortDirection.Descending)));
            foreach (Group group in groups)
            {
                Synchronize(ItemType.Group, group.GroupId, OperationType.Update, userId);
            }
        }

        /// <summary>
        /// Reads the file at the path ConfigurationTools gives for the user as UTF-8 text, decrypts
        /// it, and XML-deserializes it. Returns null when the file does not exist or the result is
        /// not a User.
        /// </summary>
        private User GetUserFromLocalFile(Guid userId)
        {
            User user = null;
            string userJsonPath = ConfigurationTools.GetUserInformation(userId);
            if (File.Exists(userJsonPath))
            {
                string secStr = File.ReadAllText(userJsonPath, Encoding.UTF8);
                secStr = symm.DecryptString(secStr);
                StringReader reader = new StringReader(secStr);
                user = serializer.Deserialize(reader) as User;
            }
            return user;
        }

        /// <summary>
        /// Each call builds a new record with a fresh id and a local-time creation stamp. It
        /// inserts the record into the store of the given user rather than the current one.
        /// </summary>
        private void Synchronize(ItemType itemType, Guid itemId, OperationType operationType, Guid userId)
        {
            EvleVo.KMS.Clients.Model.Synchronization sync = new EvleVo.KMS.Clients.Model.Synchronization();
            sync.SynchronizationId = Guid.NewGuid();
            sync.ItemType = itemType;
            sync.ItemId = itemId;
            sync.OperationType = operationType;
            sync.DateCreated = DateTime.Now;
            PhysicalData<EvleVo.KMS.Clients.Model.Synchronization> syncDAL = PhysicalData<EvleVo.KMS.Clients.Model.Synchronization>.GetInstance(userId);
            syncDAL.Insert(sync);
        }
    }
}
