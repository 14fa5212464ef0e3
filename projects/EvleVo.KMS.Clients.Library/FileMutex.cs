using System;
using System.Collections.Generic;
using System.IO;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// A named mutex that other processes see, in place of System.Threading.Mutex's named form
    /// (process-local under Mono): an exclusive lock on the file NAME.mutex in the temp folder.
    /// createdNew is true when no other holder has the name; the name is then held until the
    /// object is closed or disposed.
    /// </summary>
    public sealed class FileMutex : IDisposable
    {
        private static readonly List<string> held = new List<string>();
        private readonly string name;
        private FileStream stream;

        public FileMutex(bool initiallyOwned, string name, out bool createdNew)
        {
            this.name = name;
            createdNew = false;
            lock (held)
            {
                // A lock this process holds already is not seen by a second lock of its own.
                if (held.Contains(name))
                    return;
                FileStream file = new FileStream(Path.Combine(Path.GetTempPath(), name + ".mutex"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                try
                {
                    file.Lock(0, 1);
                }
                catch (IOException)
                {
                    file.Dispose();
                    return;
                }
                stream = file;
                held.Add(name);
                createdNew = true;
            }
        }

        public void Close()
        {
            lock (held)
            {
                if (stream == null)
                    return;
                stream.Dispose();
                stream = null;
                held.Remove(name);
            }
        }

        public void Dispose()
        {
            Close();
        }
    }
}
