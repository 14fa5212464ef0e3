/*
 * Creates an "EvleVo" folder under the current user's Startup folder, which does nothing if it
 * already exists.
 */
using System;
using System.IO;

namespace EvleVo.KMS.Clients.Updating
{
    public class PrimaryFunction
    {
        public static void CreateLink(string installPath, string dllFullName)
        {
            Directory.CreateDirectory(string.Format("{0}\\EvleVo", Environment.GetFolderPath(Environment.SpecialFolder.Startup)));
        }
    }
}
