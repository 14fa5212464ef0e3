// Local replacement of the software update server (Updating.exe: GetVersion.ashx, GetUpdate.ashx): versions are the subfolders of the updates folder.
using System;
using System.IO;
using System.Linq;

namespace EvleVo.LocalServer
{
    public static class UpdateService
    {
        static Version Parse(string s)
        {
            Version v;
            return Version.TryParse(s, out v) ? v : null;
        }

        /// <summary>GET /GetVersion.ashx?Version=V&amp;Product=..&amp;sysVersion=..: empty when V is the newest, else the package path,
        /// two U+E666 and the tip (Function.txt of the newest version folder, else its file list).</summary>
        public static string GetVersion(string clientVersion)
        {
            var newest = Directory.GetDirectories(Program.UpdatesDir).Select(d => new { d, v = Parse(Path.GetFileName(d)) })
                .Where(x => x.v != null).OrderByDescending(x => x.v).FirstOrDefault();
            Version current = Parse(clientVersion);
            if (newest == null || (current != null && current >= newest.v)) return string.Empty;
            string function = Path.Combine(newest.d, "Function.txt");
            string tip = File.Exists(function) ? File.ReadAllText(function)
                : "#CurrentVersion# -> " + newest.v + Environment.NewLine + string.Join(Environment.NewLine, Directory.GetFiles(newest.d).Select(Path.GetFileName).ToArray());
            return "\\EvleVo\\Package\\EvleVo-" + newest.v + ".zip\uE666\uE666" + tip;
        }

        /// <summary>GET /GetUpdate.ashx?Uri=\EvleVo\Package\EvleVo-V.zip&amp;Product=..: the update packet of version V:
        /// the file V.SP of the updates folder when one is given, else an UpdateSDK.Packet built from the files of folder V.</summary>
        public static byte[] GetPackage(string uri)
        {
            if (uri == null) return null;
            string name = uri.Substring(uri.LastIndexOfAny(new[] { '\\', '/' }) + 1);
            int dash = name.LastIndexOf('-');
            Version v = name.EndsWith(".zip") && dash >= 0 ? Parse(name.Substring(dash + 1, name.Length - dash - 5)) : null;
            if (v == null) return null;
            string path = Path.Combine(Program.UpdatesDir, v + ".SP"), folder = Path.Combine(Program.UpdatesDir, v.ToString());
            return File.Exists(path) ? File.ReadAllBytes(path) : Directory.Exists(folder) ? UpdateSDK.Packet.FromFolder(folder).ToArray() : null;
        }
    }
}
