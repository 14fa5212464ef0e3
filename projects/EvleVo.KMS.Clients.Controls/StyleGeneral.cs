using Ixririo.EvleVo.Model.RefStyle;

namespace EvleVo.KMS.Clients.Controls
{
    // Written for the build: the style under edit that the Style* editors read and write, set by the style manager.
    public static class StyleGeneral
    {
        public static Journal Journal { get; set; }

        public static bool IsChanged { get; set; }

        public static bool IsFirst { get; set; }
    }
}
