// The updater's icons and picture, plain placeholders (the project's resource files are not in the tree).
using System.Drawing;

namespace EvleVo.KMS.Clients.Updating.Properties
{
    internal class Resources
    {
        internal static Icon App { get { return SystemIcons.Application; } }

        internal static Icon EvleVo { get { return SystemIcons.Application; } }

        internal static Bitmap Updating { get { return new Bitmap(115, 240); } }
    }
}
