/*
 * Upgrades a SQLite system database and a user database by one schema step. SystemDBRenew creates
 * the ProperNoun table when DetermineVersion reports it absent, then seeds it through
 * CreateProperNouns from a newline-separated resource string. UserDBRenew adds a column to Note,
 * creates NoteTemplate and, when absent, UserConfigures. Each SQL batch runs in its own try block,
 * so a failed step is reported through PrintError and the next step still runs.
 */
namespace EvleVo.KMS.Clients.RenewDatabase
{
    using Resources = EvleVo.KMS.Clients.Resources.Resources;
    using EvleVo.KMS.Clients.Business;
    using EvleVo.KMS.Clients.Model;
    using System;
    using System.Collections.Generic;
    using System.Transactions;

    public class RenewDatabase2_2 : IRenewDatabase
    {
        /// <summary>
        /// SQLite rejects adding a column that already exists, so on a file that already has it
        /// UserDBRenew logs the error and moves on.
        /// </summary>
        private string AuserSql_Note = "ALTER TABLE Note ADD COLUMN NoteTemplateId INT;";
        private ProperNounBLL properNounBLL = new ProperNounBLL();
        private string sql21_UserConfigures = "--========================================\r\n--操作详情：新建 [UserConfigures] 表\r\n--操作时间：2011-9-24 12:22:22\r\n--========================================\r\nBEGIN TRANSACTION;\r\nCREATE TABLE [UserConfigures] (\r\n  [Key] NVARCHAR(200) NOT NULL, \r\n  [Value] NVARCHAR, \r\n  CONSTRAINT [sqlite_autoindex_UserConfigures_1] PRIMARY KEY ([Key]));\r\nCOMMIT;";
        /// <summary>
        /// The row with NID 10000 is inserted and then deleted to leave SQLite's AUTOINCREMENT
        /// counter for NoteTemplate at 10000. The first real row then gets NID 10001 rather than 1.
        /// </summary>
        private string sqlNoteTempLate = "\r\n--=========\r\n--添加NoteTemplate表\r\n--=========\r\nCREATE TABLE [NoteTemplate] (\r\n  [NID] integer primary key autoincrement NOT NULL, \r\n  [NTitle] NVARCHAR(100) NOT NULL, \r\n  [NCreateDate] DATETIME NOT NULL, \r\n  [NModifyDate] DATETIME NOT NULL, \r\n  [NContent] NVARCHAR(1000) NOT NULL, \r\n  [NDescription] NVARCHAR(255) NOT NULL, \r\n  [NIsUsed] INT NOT NULL, \r\n  [NInt] INT NOT NULL, \r\n  [NString] TEXT NOT NULL\r\n  );\r\ninsert into NoteTemplate(NID,NTitle,NCreateDate,NModifyDate,NContent,NDescription,NIsUsed,Nint,NString)values(10000,'','2011-10-19 00:00:00','2011-10-19 00:00:00','','',0,0,'');\r\ndelete from NoteTemplate where NID = 10000\r\n";
        private string systemSql = "--========\r\n--添加新表 ProperNoun\r\n--==========\r\nCREATE TABLE [ProperNoun] (\r\n  [ProperNounId] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, \r\n  [IsConfirmation] BOOL NOT NULL, \r\n  [ProperNounName] VARCHAR(100) NOT NULL);";

        /// <summary>
        /// Adds every resource name not yet stored, inside one TransactionScope. If AddProperNoun
        /// throws, Complete is never reached and any work enlisted in the scope is rolled back. The
        /// method takes no path and writes to whatever database ProperNounBLL's own data access
        /// uses.
        /// </summary>
        private void CreateProperNouns()
        {
            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    List<ProperNoun> allProperNounItems = this.properNounBLL.GetAllProperNounItems();
                    // Keyed by name. When stored rows repeat a name, the first is kept and later
                    // ones are skipped, so Add never throws here.
                    Dictionary<string, ProperNoun> dictionary = new Dictionary<string, ProperNoun>();
                    foreach (ProperNoun noun in allProperNounItems)
                    {
                        if (!dictionary.ContainsKey(noun.ProperNounName))
                        {
                            dictionary.Add(noun.ProperNounName, noun);
                        }
                    }
                    string resourcesProperNoun = Resources.ProperNoun;
                    if (string.IsNullOrEmpty(resourcesProperNoun))
                    {
                        return;
                    }
                    string properNounText = resourcesProperNoun;
                    // Splitting only on CRLF with RemoveEmptyEntries drops blank lines. Example:
                    // the text A CRLF B CRLF CRLF A, with B already stored, inserts A once,
                    // because the second A finds the dictionary entry added below.
                    string[] strArray = properNounText.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string properNounName in strArray)
                    {
                        if (!string.IsNullOrEmpty(properNounName) && !dictionary.ContainsKey(properNounName))
                        {
                            ProperNoun item = new ProperNoun {
                                IsConfirmation = false,
                                ProperNounName = properNounName
                            };
                            this.properNounBLL.AddProperNoun(item);
                            dictionary.Add(properNounName, item);
                        }
                    }
                    // Without Complete the scope rolls back when disposed. The early return above
                    // leaves it uncompleted, but nothing has been added by that point.
                    scope.Complete();
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public void SystemDBRenew(string systemFilePath, params object[] parameters)
        {
            string connectionString = string.Format("Data Source={0}", systemFilePath);
            // The table is created only when this check returns false. Seeding runs right after,
            // even if the CREATE failed and was only logged.
            if (!DetermineVersion.Determine21_UserConfig(connectionString, "ProperNoun"))
            {
                try
                {
                    SQLiteHelper.ExecuteNonQuery(connectionString, this.systemSql);
                }
                catch (Exception exception)
                {
                    PrintError.OutError(exception.Message.ToString(), exception.StackTrace.ToString());
                }
                this.CreateProperNouns();
            }
        }

        public void UserDBRenew(string userFilePath, params object[] parameters)
        {
            string connectionString = string.Format("Data Source={0}", userFilePath);
            try
            {
                try
                {
                    SQLiteHelper.ExecuteNonQuery(connectionString, this.AuserSql_Note);
                }
                catch (Exception exception)
                {
                    PrintError.OutError(exception.Message.ToString(), exception.StackTrace.ToString());
                }
                try
                {
                    SQLiteHelper.ExecuteNonQuery(connectionString, this.sqlNoteTempLate);
                }
                catch (Exception exception2)
                {
                    PrintError.OutError(exception2.Message.ToString(), exception2.StackTrace.ToString());
                }
            }
            catch (Exception)
            {
                throw;
            }
            // UserConfigures is guarded by its own check, while the Note and NoteTemplate steps
            // above run on every call.
            if (!DetermineVersion.Determine21_UserConfig(connectionString, "UserConfigures"))
            {
                try
                {
                    SQLiteHelper.ExecuteNonQuery(connectionString, this.sql21_UserConfigures);
                }
                catch (Exception exception3)
                {
                    PrintError.OutError(exception3.Message.ToString(), exception3.StackTrace.ToString());
                }
            }
        }
    }
}
