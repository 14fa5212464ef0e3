/*
 * Appends an error record to errorText.txt in the current user's data folder; every catch block in
 * RenewDatabase16 calls it with an exception's message and stack trace.
 */
using System;
using System.IO;
using EvleVo.KMS.Clients.Configuration;
namespace EvleVo.KMS.Clients.RenewDatabase
{
    public static class PrintError
    {
        public static void OutError(string mes,string sturnt)
        {
            string filePath = Path.Combine(ConfigurationTools.GetUserData(UserContext.Current.UserId), "errorText.txt");
            if (!File.Exists(filePath))
            {
                FileStream fsCreate = File.Create(filePath);
                fsCreate.Close();
            }
            // Append mode keeps earlier records; each record is the current time, the message, the
            // stack text and a dash separator line.
            using (StreamWriter sw = new StreamWriter(filePath, true))
            {
                sw.WriteLine( "时    间: \r\n " +  DateTime.Now.ToString());
                sw.WriteLine("消    息: \r\n" + mes);
                sw.WriteLine("堆栈消息: \r\n " + sturnt);
                sw.WriteLine("-----------------------------------------------------");
            }
        }
    }
}
