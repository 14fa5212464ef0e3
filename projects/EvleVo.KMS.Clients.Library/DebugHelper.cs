/*
 * Writes trace messages only on chosen machines: each caller passes host strings, and a message
 * goes out when one matches a wildcard, the current host name, or that host's alias from a static
 * map.
 */
using System.Collections.Generic;
using System.Net;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// 协助调试
    /// </summary>
    public class DebugHelper
    {
        /// <summary>
        /// Host name to alias; empty until RegisterDevelpovers runs, so alias matches fail before
        /// that.
        /// </summary>
        private static Dictionary<string,string> Host_Virtual=new Dictionary<string,string>();

        /// <summary>
        /// Calling this twice throws, since Dictionary.Add rejects keys already present.
        /// </summary>
        public static void RegisterDevelpovers()
        {
            Host_Virtual.Add("devhost1", "dev1");
            Host_Virtual.Add("devhost2", "devhost2");
            Host_Virtual.Add("devhost3", "dev3");
            Host_Virtual.Add("devhost4", "devhost4");
        }

        /// <summary>
        /// 是否调试
        /// </summary>
        public static bool IsDeny(params string[] hostes)
        {
            bool result = false;
            foreach (string host in hostes)
            {
                // On devhost1, "dev1" or "devhost1" matches; "Deny" and "*" match on any machine.
                if (host == "Deny"
                    || host=="*"
                    || host == Dns.GetHostName()
                    || (Host_Virtual.ContainsKey(Dns.GetHostName()) && Host_Virtual[Dns.GetHostName()]==host))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        public static void Lanuch(params string[] hostes)
        {
        }

        public static void Output(string message,params string[] hostes)
        {
            // No hosts passed means no output.
            if (IsDeny(hostes))
            {
                System.Diagnostics.Trace.WriteLine(string.Format("machine {0} debuger message： \n{1}", Dns.GetHostName(), message));
            }
        }

        public static void ExecuteMethod(HostMethod method,params string[] hostes)
        {
        }
    }
}
