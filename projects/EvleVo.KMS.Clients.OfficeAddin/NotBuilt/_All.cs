/*
 * Exposes five add-in lifecycle callbacks as native stdcall function pointers, so unmanaged code
 * can look each one up by name and call into managed code. GetAddress maps a callback name to a
 * pointer built from a static delegate. Every delegate forwards to one shared IAddInSupportImpl,
 * which converts the integer mode arguments to Extensibility enums, hands the call to a single
 * WordAddIn and returns 0. The delegates live in static fields so they stay reachable, which a
 * native pointer made from a delegate needs in order to stay valid.
 */
using Extensibility;
using System;
namespace EvleVo.KMS.Clients.OfficeAddin
{
    //定义委托，将非托管代码指针关联到托管代码
    public class AddInSupportMain
    {
        /// <summary>
        /// StdCall fixes the calling convention of the generated native pointer. The custom pointer
        /// is accepted by every callback but is not passed on by the implementation.
        /// </summary>
        [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)]
        public delegate int OnAddInsUpdateHandel(IntPtr custom);
        [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)]
        public delegate int OnBeginShutdownHandel(IntPtr custom);
        /// <summary>
        /// Application and AddInInst arrive as COM IDispatch interfaces and are marshalled to
        /// managed objects.
        /// </summary>
        [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)]
        public delegate int OnConnectionHandel([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]object Application, int ConnectMode, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]object AddInInst, IntPtr custom);
        [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)]
        public delegate int OnDisconnectionHandel(int RemoveMode, IntPtr custom);
        [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)]
        public delegate int OnStartupCompleteHandel(IntPtr custom);


        /// <summary>
        /// Static fields initialize in textual order, so impl must stay above the delegate fields
        /// that bind to its methods, or their creation would fail.
        /// </summary>
        private static IAddInSupportImpl impl = new IAddInSupportImpl();
        /// <summary>
        /// Kept in static fields so the garbage collector cannot reclaim a delegate while native
        /// code still holds its pointer.
        /// </summary>
        private static OnAddInsUpdateHandel OnAddInsUpdatemethodInvoke = new OnAddInsUpdateHandel(impl.OnAddInsUpdate);
        private static OnBeginShutdownHandel OnBeginShutdownmethodInvoke = new OnBeginShutdownHandel(impl.OnBeginShutdown);
        private static OnConnectionHandel OnConnectionmethodInvoke = new OnConnectionHandel(impl.OnConnection);
        private static OnDisconnectionHandel OnDisconnectionmethodInvoke = new OnDisconnectionHandel(impl.OnDisconnection);
        private static OnStartupCompleteHandel OnStartupCompletemethodInvoke = new OnStartupCompleteHandel(impl.OnStartupComplete);

        /// <summary>
        /// Returns the pointer as an int, or 0 for a name it does not know. ToInt32 throws
        /// OverflowException if the address is outside Int32 range.
        /// </summary>
        public static int GetAddress(string MethodName)
        {

            // Matching is exact and case-sensitive, so "onconnection" falls through and yields 0.
            switch (MethodName)
            {
                //Marshal.GetFunctionPointerForDelegate获取入口点
                case "OnConnection":
                    {
                        var returnValue__AddinDesigner = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(OnConnectionmethodInvoke);
                        return returnValue__AddinDesigner.ToInt32();
                    }

                case "OnDisconnection":
                    {
                        var returnValue__AddinDesigner = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(OnDisconnectionmethodInvoke);
                        return returnValue__AddinDesigner.ToInt32();
                    }

                case "OnAddInsUpdate":
                    {
                        var returnValue__AddinDesigner = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(OnAddInsUpdatemethodInvoke);
                        return returnValue__AddinDesigner.ToInt32();
                    }

                case "OnStartupComplete":
                    {
                        var returnValue__AddinDesigner = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(OnStartupCompletemethodInvoke);
                        return returnValue__AddinDesigner.ToInt32();
                    }

                case "OnBeginShutdown":
                    {
                        var returnValue__AddinDesigner = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(OnBeginShutdownmethodInvoke);
                        return returnValue__AddinDesigner.ToInt32();
                    }

            }
            return 0;

        }
    }

    public class IAddInSupportImpl
    {
        /// <summary>
        /// Passed by ref on every call, so if WordAddIn assigns a new array to it, later callbacks
        /// receive that array instead of null.
        /// </summary>
        private Array DefaultValue = null;//用于包装C#中默认无参形式
        /// <summary>
        /// One WordAddIn receives all five callbacks, so any state it keeps carries over from
        /// connection to shutdown.
        /// </summary>
        private WordAddIn WordInstance = new WordAddIn();

        public int OnConnection(object Application, int ConnectMode, object AddInInst, IntPtr custom)
        {
            // The int-to-enum cast does no range check, so an out-of-range mode is passed on
            // unchanged.
            WordInstance.OnConnection(Application, (Extensibility.ext_ConnectMode)ConnectMode, AddInInst, ref this.DefaultValue);//当实例化后调用用户类 
            return 0;
        }

        public int OnDisconnection(int RemoveMode, IntPtr custom)
        {
            WordInstance.OnDisconnection((Extensibility.ext_DisconnectMode)RemoveMode, ref this.DefaultValue);
            return 0;
        }

        public int OnAddInsUpdate(IntPtr custom)
        {
            WordInstance.OnAddInsUpdate(ref this.DefaultValue);
            return 0;
        }

        public int OnStartupComplete(IntPtr custom)
        {
            WordInstance.OnStartupComplete(ref this.DefaultValue);
            return 0;
        }

        public int OnBeginShutdown(IntPtr custom)
        {
            WordInstance.OnBeginShutdown(ref this.DefaultValue);
            return 0;
        }
    }
}
