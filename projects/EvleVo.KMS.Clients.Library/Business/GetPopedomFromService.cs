/*
 * Polls the service for the client's permission data on a background thread and applies it. Start
 * runs GetPopedom on that thread. GetPopedom calls GetPopedomServer in a loop, waits six seconds
 * after any exception, and aborts the stored thread once a call completes without throwing.
 * GetPopedomServer turns the reply into a single role model, hands it to Popedom, sets
 * UserContext.IsAramy and calls setMainText.
 */
using System;
using System.Threading;
using EvleVo.KMS.Clients.ClientMessage;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using System.Timers;
using Ixririo.EvleVo.Model;
using System.Collections.Generic;

namespace EvleVo.KMS.Clients.Business
{
    public static class GetPopedomFromService
    {
        /// <summary>
        /// Shared by all callers; the static constructor creates it, and GetPopedomServer recreates
        /// it if it is null.
        /// </summary>
        private static ClientMessage.ClientMessage clientMessage = null;
        private static Thread thread = null;
        /// <summary>
        /// 设置主界面提示文字
        /// </summary>
        public static SetMainText setMainText = delegate { };

        static GetPopedomFromService()
        {
            clientMessage = new ClientMessage.ClientMessage();
        }


        public static void GetPopedom()
        {
            while (true)
            {
                try
                {
                    GetPopedomServer();
                    if (thread != null)
                    {
                        // Reached after any call that doesn't throw, even when the reply had no
                        // "@@@". When the loop was launched by Start, this aborts the loop's own
                        // thread.
                        thread.Abort();
                    }
                }
                catch
                {
                    Thread.Sleep(6000);
                }

            }


        }
        public static void GetPopedomServer()
        {
            if (clientMessage == null)
            {
                clientMessage = new ClientMessage.ClientMessage();
            }
            string result = clientMessage.GetPermission();
            if (!string.IsNullOrEmpty(result) && result.Contains("@@@"))
            {
                // Splits on each "@" and drops empty pieces, so "a@@@b" gives ["a","b"] and
                // temp[1] is "b". A reply such as "@@@b" leaves only one piece, so the index
                // throws and GetPopedom retries after six seconds.
                string[] temp = result.Split(new string[] { "@", "@", "@" }, StringSplitOptions.RemoveEmptyEntries);
                RoleDataModel roleDataMode = DataFormat.StrTranslateLicense(temp[1]);
                List<RoleDataModel> listRoleModel = new List<RoleDataModel>();
                listRoleModel.Add(roleDataMode);
                Popedom.SetListRoleModel(listRoleModel);
                Popedom.UpdateLicense();

                UserContext.IsAramy = true;
                if (setMainText != null && roleDataMode != null)
                {
                    setMainText(); //设置主界面提示文字
                }
            }



        }

        public static void Start()
        {
            thread = new Thread(new ThreadStart(GetPopedom));
            thread.IsBackground = true;
            thread.Start();

        }

    }
}
