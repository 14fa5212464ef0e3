/*
 * Upgrades the schema of two pairs of SQLite files to the version the program reports. The first
 * pair is the current user's data file and the system data file; the second is the copies under
 * the install directory's Data folder. For each file, a loop reads the stored version, runs the
 * IRenewDatabase step for it, writes the next version back with VersionBLL.UpdateVersion and reads
 * again. It stops when the stored version equals the program's or is not listed. Because the
 * version is written after each step, a later run continues from the last version recorded.
 */
namespace EvleVo.KMS.Clients.RenewDatabase
{
    using EvleVo.KMS.Clients.Business;
    using EvleVo.KMS.Clients.Model;
    using System;
    using System.IO;

    public class RenewDatabaseProcess
    {
        public static void Process()
        {
            string dBVersion = Configuration.Configuration.DBVersion;
            string userData = Path.Combine(Configuration.ConfigurationTools.GetUserData(Configuration.UserContext.Current.UserId), "Database.nfdb");
            string systemData = Path.Combine(Configuration.ConfigurationTools.GetSystemData(), "SystemData.nfdb");
            string installPath = Configuration.Configuration.InstallPath;
            // Ensures a trailing separator so the Data suffix joins correctly. For example, an
            // install path ending in App becomes App\ and then App\Data\Database.nfdb.
            if (!installPath.EndsWith(@"\"))
            {
                installPath = installPath + @"\";
            }
            string installUserData = installPath + @"Data\Database.nfdb";
            string installSystemData = installPath + @"Data\SystemData.nfdb";
            Console.WriteLine("开始更新用户数据库信息");
            // These two upgrades run outside any try, so an exception here ends Process before the
            // install-directory copies are touched.
            UserDBRenew(dBVersion, userData);
            Console.WriteLine("用户数据库已更新完成");
            Console.WriteLine("开始更新系统数据库信息");
            SystemDBRenew(dBVersion, systemData);
            Console.WriteLine("开始更新系统数据库信息");
            // Failures on the install-directory copies are only written to the console. If the
            // user copy throws, its system copy is not upgraded, since both share this try.
            try
            {
                Console.WriteLine("安装目录下用户数据库的更新开始");
                UserDBRenew(dBVersion, installUserData);
                Console.WriteLine("安装目录下用户数据库的更新完成");
                Console.WriteLine("安装目录下系统数据库的更新开始");
                SystemDBRenew(dBVersion, installSystemData);
                Console.WriteLine("安装目录下系统数据库的更新完成");
            }
            catch (Exception exception)
            {
                Console.WriteLine(string.Concat(new object[] { exception.Message, "\r\n", exception.Source, "\r\n", exception.StackTrace }));
            }
        }

        public static void SystemDBRenew(string programVersion, string systemFilePath)
        {
            // Each pass rereads the version from the file, so the loop relies on GetCurrntVersion
            // returning what UpdateVersion wrote in the previous pass.
            while (true)
            {
                IRenewDatabase database;
                VersionModel model = VersionBLL.GetCurrntVersion(systemFilePath);
                if (programVersion == model.Version)
                {
                    break;
                }
                // A null version is treated as empty so that the empty-string case below can seed
                // it.
                if (model.Version == null)
                {
                    model.Version = "";
                }
                Console.WriteLine("开始更新系统数据库信息===当前数据库版本" + model.Version);
                // Example: a file at 0.2 runs RenewDatabase16, then RenewDatabase2_2, then
                // RenewDatabase2_3, which sets the version RenewDatabase2_4 handles. After
                // RenewDatabase2_4 the stored version equals programVersion, and the fifth pass
                // breaks.
                switch (model.Version)
                {
                    case "":
                        // CreateVersion writes the starting version itself, so continue skips
                        // UpdateVersion. The next pass reads that version and enters the first
                        // migration case.
                        VersionBLL.CreateVersion("0.2", systemFilePath);
                        continue;

                    case "0.2":
                    case "2.0.2011.0902":
                        database = new RenewDatabase16();
                        database.SystemDBRenew(systemFilePath, new object[0]);
                        model.Version = "2.0.1.2011.0924";
                        break;

                    case "2.0.1.2011.0924":
                        database = new RenewDatabase2_2();
                        database.SystemDBRenew(systemFilePath, new object[0]);
                        model.Version = "2.0.2.2011.1020";
                        break;

                    case "2.0.2.2011.1020":
                        database = new RenewDatabase2_3();
                        database.SystemDBRenew(systemFilePath, new object[0]);
                        model.Version = "3.1.3.2013.0110";
                        break;

                    // These versions have no schema step of their own and are relabelled to the
                    // version RenewDatabase2_4 starts from.
                    case "3.0.2012.0310":
                    case "3.0.1.2012.0405":
                    case "3.0.2.2012.0406":
                    case "3.1.2012.0518":
                    case "3.1.2.2012.0730":
                        model.Version = "3.1.3.2013.0110";
                        break;

                    case "3.1.3.2013.0110":
                        database = new RenewDatabase2_4();
                        database.SystemDBRenew(systemFilePath, new object[0]);
                        model.Version = programVersion;
                        break;

                    case "3.2.0.2013.0221":
                    case "3.2.0.2013.0510":
                    case "4.0.2015.0318":
                    case "4.1.2015.0929":
                    case "4.2.2016.0801":
                        model.Version = programVersion;
                        break;

                    // An unlisted version, including one newer than the program knows, stops the
                    // loop without writing anything.
                    default:
                        return;
                }
                model.CreateDate = DateTime.Now;
                VersionBLL.UpdateVersion(systemFilePath, model);
            }
        }

        /// <summary>
        /// Follows the same chain as SystemDBRenew with the user-side steps, but has no
        /// empty-version case. A null or empty stored version falls to default and the file is left
        /// unchanged.
        /// </summary>
        public static void UserDBRenew(string programVersion, string userFilePath)
        {
            while (true)
            {
                IRenewDatabase database;
                VersionModel model = VersionBLL.GetCurrntVersion(userFilePath);
                if (programVersion == model.Version)
                {
                    break;
                }
                Console.WriteLine("开始更新用户数据库信息===当前数据库版本" + model.Version);
                // Every pass whose stored version differs from this one label sets IsSynFullText,
                // including passes that then reach default.
                if (model.Version != "3.2.0.2013.0510")
                {
                    Setting.IsSynFullText = true;
                }
                switch (model.Version)
                {
                    case "0.2":
                    case "2.0.2011.0902":
                        database = new RenewDatabase16();
                        database.UserDBRenew(userFilePath, new object[0]);
                        model.Version = "2.0.1.2011.0924";
                        break;

                    case "2.0.1.2011.0924":
                        database = new RenewDatabase2_2();
                        database.UserDBRenew(userFilePath, new object[0]);
                        model.Version = "2.0.2.2011.1020";
                        break;

                    case "2.0.2.2011.1020":
                        database = new RenewDatabase2_3();
                        database.UserDBRenew(userFilePath, new object[0]);
                        model.Version = "3.1.3.2013.0110";
                        break;

                    case "3.0.2012.0310":
                        model.Version = "3.1.3.2013.0110";
                        break;

                    case "3.0.1.2012.0405":
                        model.Version = "3.1.3.2013.0110";
                        break;

                    case "3.0.2.2012.0406":
                        model.Version = "3.1.3.2013.0110";
                        break;

                    case "3.1.2012.0518":
                        model.Version = "3.1.3.2013.0110";
                        break;

                    case "3.1.2.2012.0730":
                        model.Version = "3.1.3.2013.0110";
                        break;

                    case "3.1.3.2013.0110":
                        database = new RenewDatabase2_4();
                        database.UserDBRenew(userFilePath, new object[0]);
                        model.Version = programVersion;
                        break;

                    case "3.2.0.2013.0221":
                        model.Version = programVersion;
                        break;

                    case "3.2.0.2013.0510":
                        model.Version = programVersion;
                        break;

                    case "4.0.2015.0318":
                        model.Version = programVersion;
                        break;

                    case "4.1.2015.0929":
                        model.Version = programVersion;
                        break;

                    case "4.2.2016.0801":
                        model.Version = programVersion;
                        break;

                    default:
                        return;
                }
                model.CreateDate = DateTime.Now;
                VersionBLL.UpdateVersion(userFilePath, model);
            }
        }
    }
}
