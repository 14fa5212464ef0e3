/*
 * Receives the add-in lifecycle calls and ribbon callbacks and forwards each one to the WordAddIn
 * instance held in a field, so every call made on the same AddInSupportImpl object works on the
 * same add-in state. Each lifecycle method casts its integer mode to the matching Extensibility
 * enum, passes the shared Custom field by reference, swallows any exception and returns 0.
 * OnAction reads the shared Globals.InitComplete table under a lock and dispatches a button only
 * after the entry for Globals.MemoryDataKey exists and is true. GetCustomUI, GetImage and GetLable
 * return null when the forwarded call throws; GetImage and GetLable also return null when their
 * input matches nothing.
 */
namespace EvleVo {
    using Microsoft.Office.Core;
    using EvleVo.KMS.Clients.OfficeAddin;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using EvleVo.KMS.Clients;

    public class AddInSupportImpl {
        /// <summary>
		/// AddIn启动
		/// </summary>
		/// <param name="Application"></param>
		/// <param name="ConnectMode"></param>
		/// <param name="AddInInst"></param>
		/// <param name="custom"></param>
		/// <returns></returns>
		public int OnConnection(
            object Application, int ConnectMode, object AddInInst, IntPtr custom) {
            try {
                // Custom is passed by ref, so any array WordAddIn assigns to it stays in the field
                // and is handed to every later lifecycle call.
                this.WordInstance.OnConnection(Application, (Extensibility.ext_ConnectMode)ConnectMode, AddInInst, ref Custom);
            }
            catch (Exception) {
            }
            // Returns 0 whether or not the forwarded call threw, so the native caller never sees a
            // failure from this method.
            return 0;
        }

        /// <summary>
        /// DISp
        /// </summary>
        /// <param name="RemoveMode"></param>
        /// <param name="custom"></param>
        /// <returns></returns>
        public int OnDisconnection(int RemoveMode, IntPtr custom) {
            try {
                // The integer RemoveMode is cast straight to ext_DisconnectMode without a range
                // check, so the caller must send a value of that enum.
                this.WordInstance.OnDisconnection((Extensibility.ext_DisconnectMode)RemoveMode, ref Custom);
            }
            catch (Exception) {
            }
            return 0;
        }

        /// <summary>
        /// 不知道
        /// </summary>
        /// <param name="custom"></param>
        /// <returns></returns>
        public int OnAddInsUpdate(IntPtr custom) {
            try {
                // Uses the same shared Custom field as OnConnection, by reference.
                this.WordInstance.OnAddInsUpdate(ref Custom);
            }
            catch (Exception) {
            }
            return 0;
        }

        /// <summary>
        /// 不知道
        /// </summary>
        /// <param name="custom"></param>
        /// <returns></returns>
        public int OnStartupComplete(IntPtr custom) {
            try {
                this.WordInstance.OnStartupComplete(ref Custom);
            }
            catch (Exception) {
            }
            return 0;
        }

        /// <summary>
        /// 不知道
        /// </summary>
        /// <param name="custom"></param>
        /// <returns></returns>
        public int OnBeginShutdown(IntPtr custom) {
            try {
                // Any exception thrown while WordAddIn handles shutdown is discarded here, and 0
                // is still returned.
                this.WordInstance.OnBeginShutdown(ref Custom);

            }
            catch (Exception) {
            }
            return 0;
        }

        /// <summary>
        /// 获取ribbon
        /// </summary>
        /// <param name="RibbonID"></param>
        /// <returns></returns>
        public string GetCustomUI(string RibbonID) {
            try {
                // Returns the ribbon markup that WordAddIn builds for this ribbon id; if that call
                // throws, control falls through to the null below.
                return this.WordInstance.GetCustomUI(RibbonID);
            }
            catch (Exception) {
            }
            return null;
        }

        /// <summary>
        /// 实值按钮实现
        /// </summary>
        /// <param name="ctrl"></param>
        public void OnAction(object ctrl) {
            try {
                // Callbacks whose control is not an IRibbonControl become null here and are
                // skipped.
                IRibbonControl ribctrl = ctrl as IRibbonControl;
                if (ribctrl != null) {
                    Console.WriteLine(ribctrl.Id);
                    bool inited = false;
                    // The lock guards the shared InitComplete dictionary, which other code can
                    // change while a document initialises; only the lookup runs under the lock,
                    // and the button itself runs after it is released.
                    lock (Globals.InitComplete) {
                        if (Globals.InitComplete.ContainsKey(Globals.MemoryDataKey)) {
                            inited = Globals.InitComplete[Globals.MemoryDataKey];
                        }
                        else {
                            // With no entry for the key yet, the click starts document
                            // initialisation through WordApplication_DocumentOpen with a null
                            // argument and returns without running the button; a later click runs
                            // it only once the entry exists and is true.
                            WordInstance.WordApplication_DocumentOpen(null);
                            return;
                        }
                    }
                    // The entry exists but is still false, so initialisation has not finished; the
                    // user is asked to wait and the button is not run.
                    if (!inited) {
                        MessageBox.Show("文档正在初始化，请稍后...");
                        return;
                    }
                    #region 按钮
                    // Maps the ribbon control id to its WordAddIn handler; ids are matched
                    // exactly, and an id not listed here does nothing.
                    switch (ribctrl.Id) {
                        case "btn_GotoNF":
                            WordInstance.EvleVoWordAddIn_btn_GotoNF(ribctrl);
                            break;

                        case "btn_InsertRef":
                            WordInstance.EvleVoWordAddIn_btn_InsertRef(ribctrl);
                            break;

                        case "btn_EditRef":
                            WordInstance.EvleVoWordAddIn_btn_EditRef(ribctrl);
                            break;

                        case "btn_Format":
                            WordInstance.EvleVoWordAddIn_btn_Format(ribctrl);
                            break;

                        case "btn_ReferenceFormat":
                            WordInstance.EvleVoWordAddIn_btn_ReferenceFormat(ribctrl);
                            break;

                        case "btn_FormPostation":
                            WordInstance.EvleVoWordAddIn_btn_FormPostation(ribctrl);
                            break;
                        case "btn_SearchInDoc":
                            WordInstance.EvleVoWordAddIn_btn_SearchInDoc(ribctrl);
                            break;
                        case "btn_SearchPre":
                            WordInstance.EvleVoWordAddIn_btn_SearchPre(ribctrl);
                            break;
                        case "btn_SearchNext":
                            WordInstance.EvleVoWordAddIn_btn_SearchNext(ribctrl);
                            break;
                        case "btn_ExportToDB":
                            WordInstance.EvleVoWordAddIn_btn_ExportToDB(ribctrl);
                            break;
                        case "btn_NoFormat":
                            WordInstance.EvleVoWordAddIn_btn_NoFormat(ribctrl);
                            break;
                        case "btn_ClearFieldCode":
                            WordInstance.EvleVoWordAddIn_btn_ClearFieldCode(ribctrl);
                            break;
                        case "ProofJusttime":
                            WordInstance.EvleVoWordAddIn_ProofJusttime_Click(ribctrl);
                            break;
                        case "ProofBackground":
                            WordInstance.EvleVoWordAddIn_ProofBackground_Click(ribctrl);
                            break;
                    }
                    #endregion
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// 获取图片
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public object GetImage(string name) {
            try {
               
                     // Looks up the named resource for the current thread's culture, casts it to
                     // Image and wraps it as an IPictureDisp for the ribbon; any exception, for
                     // example from a resource that is not an Image, ends in the catch and yields
                     // null.
                     return IPictureDispHost.GetIPictureDispFromPicture((Image)EvleVo.KMS.Clients.Resources.Resources.ResourceManager.GetObject(name, System.Threading.Thread.CurrentThread.CurrentCulture));
            }
            catch (Exception) {
                return null;
            }
        }

        /// <summary>
        /// load
        /// </summary>
        /// <param name="ui"></param>
        public void Ribbon_Load(object ui) {
            try {
                // The as cast hands WordAddIn null when the argument is not an IRibbonUI.
                WordInstance.Ribbon_Load(ui as IRibbonUI);
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// 返回文本
        /// </summary>
        /// <param name="ctrl"></param>
        /// <returns></returns>
        public string GetLable(object ctrl) {
            try {
                IRibbonControl ribctrl = ctrl as IRibbonControl;
                if (ribctrl != null) {
                    // Only the control with id CurrentStyle has a label here; every other id falls
                    // through to null.
                    switch (ribctrl.Id) {
                        case "CurrentStyle":
                            // The handler's result is returned only when it is a string; any other
                            // type becomes null through the as cast.
                            return this.WordInstance.OnGetText_lbl_CurrtenStyle(ribctrl) as string;
                    }
                }
            }
            catch (Exception) {
            }
            return null;
        }

        /// <summary>
        /// One WordAddIn per instance, and every forwarding method above uses it, so all callbacks
        /// share its state.
        /// </summary>
        WordAddIn WordInstance = new WordAddIn();
        /// <summary>
        /// Not assigned in this class, so it starts as null and changes only through the ref
        /// arguments given to WordAddIn.
        /// </summary>
        System.Array Custom;
	}
}
