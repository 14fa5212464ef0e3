// Setup of a new installer's packet ("newinstaller MD5 SHA1"), fetched from Configuration.UpdateSetup.
using System;
using System.Net;

namespace EvleVo.KMS.Clients.Updating
{
    public static class UpdateProcess
    {
        /// <summary>Downloads the packet named by MD5 and SHA1 and sets it up; false when it failed (and was reverted).</summary>
        public static bool ProcessVersionUpdate(string updateSetup)
        {
            string[] args = updateSetup.Split(' ');
            Service service = new Service();
            try
            {
                new WebClient().DownloadFile(string.Format(Configuration.UpdateSetup, args[1], args[2]), Configuration.SPFullname);
            }
            catch (Exception ex)
            {
                service.ExceptionLog(ex);
                return false;
            }
            string result = null;
            service.SetupSP(message => result = message, (message, current, all) => { });
            return result != "失败";
        }
    }
}
