// Local replacement of the exception-report server (SendExceptionProcess): keeps each report as a file under DATA/exceptions.
using System;
using System.IO;

namespace EvleVo.LocalServer
{
    public static class ExceptionReports
    {
        static int count;

        static void Keep(string operations, string kind)
        {
            NFProtocol.On(operations, p =>
            {
                string dir = Path.Combine(Program.DataDir, "exceptions");
                Directory.CreateDirectory(dir);
                string name = string.Format("{0}-{1:yyyyMMdd-HHmmss}-{2}.xml", kind, DateTime.Now, ++count);
                File.WriteAllBytes(Path.Combine(dir, name), p.Bin("exceptionInfo"));
                return new Reply().Add("result", name);
            });
        }

        public static void Register()
        {
            Keep("SendClickException", "client");
            Keep("IEPulgCatchExcpeion", "ieplugin");
        }
    }
}
