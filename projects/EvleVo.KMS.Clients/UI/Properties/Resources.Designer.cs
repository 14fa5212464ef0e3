using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace EvleVo.KMS.Clients.UI.Properties
{
    /// <summary>
    /// 强类型资源访问类
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("EvleVo.KMS.Clients.UI.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static Bitmap collapseSearch
        {
            get
            {
                object obj = ResourceManager.GetObject("collapseSearch", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap expandSearch
        {
            get
            {
                object obj = ResourceManager.GetObject("expandSearch", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap ServerError
        {
            get
            {
                object obj = ResourceManager.GetObject("ServerError", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap ServerError1
        {
            get
            {
                object obj = ResourceManager.GetObject("ServerError1", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap sortAsc
        {
            get
            {
                object obj = ResourceManager.GetObject("sortAsc", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap sortDesc
        {
            get
            {
                object obj = ResourceManager.GetObject("sortDesc", resourceCulture);
                return (Bitmap)obj;
            }
        }
    }
}
