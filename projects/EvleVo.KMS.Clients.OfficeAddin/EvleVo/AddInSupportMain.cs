/*
 * Gives native code raw function pointers to the add-in's lifecycle and ribbon callbacks.
 * GetAddress maps a callback name to one of the static delegates, each bound to a method of a
 * single shared AddInSupportImpl, and converts it with Marshal.GetFunctionPointerForDelegate. The
 * nested delegate types declare stdcall and marshal COM objects as IDispatch and strings as BSTR,
 * so native callers can invoke them as plain C-style functions. The delegates live in static
 * fields because a pointer from GetFunctionPointerForDelegate stays valid only while its delegate
 * is still reachable.
 */
namespace EvleVo {
    using Microsoft.Office.Core;
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public class AddInSupportMain {
		/// <summary>
		/// 获取指定方法的指针
		/// </summary>
		/// <param name="MethodName"></param>
		/// <returns></returns>
		public static int GetAddress(string MethodName) {
            // Names are matched exactly; the name OnLoad resolves to AddInSupportImpl.Ribbon_Load
            // and GetImage to GetImageHandle, while any other unlisted name skips the switch and
            // ends at the return of 0.
            switch (MethodName) {
                case "OnConnection":
                {
                    // The static delegate is used, not a new one, so the pointer handed out keeps
                    // pointing at a delegate that stays reachable.
                    IntPtr ptr1 = Marshal.GetFunctionPointerForDelegate(OnConnectionmethodInvoke);
                    // ToInt32 narrows the pointer to the int that GetAddress returns; every case
                    // below does the same.
                    return ptr1.ToInt32();
                   }
                case "OnDisconnection":
                {
                    IntPtr ptr2 = Marshal.GetFunctionPointerForDelegate(OnDisconnectionmethodInvoke);
                    return ptr2.ToInt32();
                   }
                case "OnAddInsUpdate":
                {
                    IntPtr ptr3 = Marshal.GetFunctionPointerForDelegate(OnAddInsUpdatemethodInvoke);
                    return ptr3.ToInt32();
                   }
                case "OnStartupComplete":
                {
                        IntPtr ptr4 = Marshal.GetFunctionPointerForDelegate(OnStartupCompletemethodInvoke);

                    return ptr4.ToInt32();
                   }
                case "OnBeginShutdown":
                {
                        IntPtr ptr5 = Marshal.GetFunctionPointerForDelegate(OnBeginShutdownmethodInvoke);
                    return ptr5.ToInt32();

                   }
                case "GetCustomUI":
                {
                        IntPtr ptr6 = Marshal.GetFunctionPointerForDelegate(GetCustomUIInvoke);
                    return ptr6.ToInt32();

                   }
                case "OnAction":
                {
                        IntPtr ptr7 = Marshal.GetFunctionPointerForDelegate(OnActionInvoke);
                    return ptr7.ToInt32();

                   }
                case "GetImage":
                {
                        IntPtr ptr8 = Marshal.GetFunctionPointerForDelegate(GetImageHandle);
                    return ptr8.ToInt32();

                   }
                case "OnLoad":
                {
                    IntPtr ptr9 = Marshal.GetFunctionPointerForDelegate(OnLoadInvoke);
                    return ptr9.ToInt32();
                   }
                case "GetLable":
                    // Same conversion as the cases above, written in one expression.
                    return Marshal.GetFunctionPointerForDelegate(GetLableInvoke).ToInt32();
            }
			// 0 means no callback is registered under the requested name.
			return 0;
		}
        #region 类内部使用的变量，需要长期存留，避免GC回收
		//要生成包含类对象的全局静态变量，不然工作一段时间后，变量就会被GC回收
		static AddInSupportImpl impl = new AddInSupportImpl();
		/// <summary>
		/// Static field initialisers run in textual order, so impl, declared just above, is already
		/// set when these delegates bind to it; moving these lines above impl would bind to a null
		/// instance and make the type's static initialisation fail.
		/// </summary>
		static OnAddInsUpdateHandel OnAddInsUpdatemethodInvoke = new OnAddInsUpdateHandel(impl.OnAddInsUpdate);
		static OnBeginShutdownHandel OnBeginShutdownmethodInvoke = new OnBeginShutdownHandel(impl.OnBeginShutdown);
		static OnConnectionHandel OnConnectionmethodInvoke = new OnConnectionHandel(impl.OnConnection);
		static OnDisconnectionHandel OnDisconnectionmethodInvoke = new OnDisconnectionHandel(impl.OnDisconnection);
		static OnStartupCompleteHandel OnStartupCompletemethodInvoke = new OnStartupCompleteHandel(impl.OnStartupComplete);
		/// <summary>
		/// All ten delegates target the same impl, so every callback reaches the same WordAddIn and
		/// its Custom field.
		/// </summary>
		static GetCustomUIHandel GetCustomUIInvoke = new GetCustomUIHandel(impl.GetCustomUI);
		static OnActionHandel OnActionInvoke = new OnActionHandel(impl.OnAction);
		static GetImageHandel GetImageHandle = new GetImageHandel(impl.GetImage);
		/// <summary>
		/// The delegate named for OnLoad is bound to Ribbon_Load, which is why GetAddress returns
		/// it for the name OnLoad.
		/// </summary>
		static OnLoadHandel OnLoadInvoke = new OnLoadHandel(impl.Ribbon_Load);
		static GetLableHandel GetLableInvoke = new GetLableHandel(impl.GetLable);
		#endregion
        //为了减少调用交叉，刻意搞了各种委托
		/// <summary>
		/// 加载
		/// </summary>
		/// <param name="Ctrl"></param>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate void OnLoadHandel([MarshalAs(UnmanagedType.IDispatch)] object Ctrl);
		/// <summary>
		/// 回调
		/// </summary>
		/// <param name="Ctrl"></param>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate void OnActionHandel([MarshalAs(UnmanagedType.IDispatch)] object Ctrl);
		/// <summary>
		/// 获取ribbon
		/// </summary>
		/// <param name="RibbonID"></param>
		/// <returns></returns>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public delegate string GetCustomUIHandel([MarshalAs(UnmanagedType.BStr)] string RibbonID);
		/// <summary>
		/// 启动
		/// </summary>
		/// <param name="Application"></param>
		/// <param name="ConnectMode"></param>
		/// <param name="AddInInst"></param>
		/// <param name="custom"></param>
		/// <returns></returns>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate int OnConnectionHandel(
			[MarshalAs(UnmanagedType.IDispatch)] object Application,
			int ConnectMode,
			[MarshalAs(UnmanagedType.IDispatch)] object AddInInst,
			IntPtr custom);
		/// <summary>
		/// 图标
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		public delegate object GetImageHandel([MarshalAs(UnmanagedType.BStr)] string name);
		/// <summary>
		/// 停止
		/// </summary>
		/// <param name="RemoveMode"></param>
		/// <param name="custom"></param>
		/// <returns></returns>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate int OnDisconnectionHandel(int RemoveMode, IntPtr custom);
		/// <summary>
		/// other
		/// </summary>
		/// <param name="custom"></param>
		/// <returns></returns>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate int OnStartupCompleteHandel(IntPtr custom);
		/// <summary>
		/// other
		/// </summary>
		/// <param name="custom"></param>
		/// <returns></returns>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate int OnAddInsUpdateHandel(IntPtr custom);
		/// <summary>
		/// 退栓
		/// </summary>
		/// <param name="custom"></param>
		/// <returns></returns>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate int OnBeginShutdownHandel(IntPtr custom);
		/// <summary>
		/// 文本返回
		/// </summary>
		/// <param name="Ctrl"></param>
		/// <returns></returns>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public delegate string GetLableHandel([MarshalAs(UnmanagedType.IDispatch)] object Ctrl);
    }
}
