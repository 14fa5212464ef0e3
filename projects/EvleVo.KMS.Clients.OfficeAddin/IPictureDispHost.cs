using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// Subclasses AxHost only to reach its protected static picture converters; the private
    /// constructor means it is never instantiated as a control.
    /// </summary>
    internal sealed class IPictureDispHost : AxHost
    {
        // The AxHost constructor takes the CLSID of the control
        // (from the registry) as a parameter.
        private IPictureDispHost()
            : base(String.Empty) { }

        public static object GetIPictureDispFromPicture(Image image)
        {
            return AxHost.GetIPictureDispFromPicture(image);
        }

        public static Image GetPictureFromIPicture(object picture)
        {
            return AxHost.GetPictureFromIPicture(picture);
        }
    }
}
