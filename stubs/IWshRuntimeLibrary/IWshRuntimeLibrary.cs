// Stand-in for the Windows Script Host interop (no COM here): a shortcut is saved as a desktop-entry text file at its path.
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
    public interface WshShell
    {
        object CreateShortcut(string PathLink);
    }

    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        int WindowStyle { get; set; }
        string Description { get; set; }
        string IconLocation { get; set; }
        void Save();
    }

    public class WshShellClass : WshShell
    {
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }
    }

    /// <summary>Save writes (or overwrites) the file at the shortcut's path.</summary>
    internal class WshShortcut : IWshShortcut
    {
        private readonly string path;

        internal WshShortcut(string path)
        {
            this.path = path;
        }

        public string TargetPath { get; set; } = string.Empty;
        public string WorkingDirectory { get; set; } = string.Empty;
        public int WindowStyle { get; set; } = 1;
        public string Description { get; set; } = string.Empty;
        public string IconLocation { get; set; } = string.Empty;

        public void Save()
        {
            File.WriteAllText(path, "[Desktop Entry]\nType=Application\nName=" + Path.GetFileNameWithoutExtension(path)
                + "\nComment=" + Description + "\nExec=\"" + TargetPath + "\"\nPath=" + WorkingDirectory
                + "\nIcon=" + IconLocation + "\nX-WindowStyle=" + WindowStyle + "\n", new UTF8Encoding(false));
        }
    }
}
