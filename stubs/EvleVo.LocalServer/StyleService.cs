// Local replacement of the style server's upload/download by name (GetStyles, UpdateStyle): Style XML files in the styles folder.
using System.IO;
using System.Linq;
using Ixririo.EvleVo.Model;
using File = System.IO.File;

namespace EvleVo.LocalServer
{
    public static class StyleService
    {
        public static void Register()
        {
            NFProtocol.On("GetStyles", p =>
            {
                Accounts.User(p);
                string name = p.Str("styleName");
                return new Reply().Add("styles", NFProtocol.ToXml(Files().Select(Read).Where(s => !s.Deleted && s.Name == name).ToArray()));
            });
            // An upload replaces the style of the same name.
            NFProtocol.On("UpdateStyle", p =>
            {
                Accounts.User(p);
                Style style = NFProtocol.FromXml<Style>(p.Bin("style"));
                foreach (string f in Files().Where(f => Read(f).Name == style.Name))
                    File.Delete(f);
                File.WriteAllBytes(Path.Combine(Program.StylesDir, style.StyleId + ".xml"), NFProtocol.ToXml(style));
                return new Reply();
            });
        }

        static string[] Files() { return Directory.GetFiles(Program.StylesDir, "*.xml"); }

        static Style Read(string file) { return NFProtocol.FromXml<Style>(File.ReadAllBytes(file)); }
    }
}
