// Written for the add-in (no file held it): the class Word creates by its ProgId (WordInstaller registers it), connected through IDTExtensibility2 and asked for its ribbon, whose buttons call back here.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Extensibility;
using Microsoft.Office.Core;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// Word 插件入口：连接宿主、提供功能区并分派按钮动作。
    /// </summary>
    [ComVisible(true)]
    [Guid("9D06D9F4-6787-4009-B29B-B1598FCB549D")]
    [ProgId("EvleVo.KMS.Clients.OfficeAddin.WordAddIn")]
    public class WordAddIn : IDTExtensibility2, IRibbonExtensibility
    {
        /// <summary>
        /// One assistant and one ribbon for the Word process: the commands make new WordAddIn
        /// objects only to refresh the current style.
        /// </summary>
        static IWordAddInAssistant assistant;
        /// <summary>
        /// Ribbon_Load sets this when Office loads the custom UI. It is null until then, which is
        /// why the style-change callback checks it before invalidating.
        /// </summary>
        static IRibbonUI ribbon;

        /// <summary>
        /// Each callback name in this XML (Ribbon_Load, GetImage, GetLable, OnAction) must match a
        /// public method of this class. Each button id must match a case in OnAction, or clicking
        /// that button does nothing. The CurrentStyle label gets its text through GetLable.
        /// </summary>
        const string RibbonXml =
@"<customUI xmlns=""http://schemas.microsoft.com/office/2006/01/customui"" onLoad=""Ribbon_Load"" loadImage=""GetImage"">
  <ribbon>
    <tabs>
      <tab id=""tab_EvleVo"" label=""EvleVo"">
        <group id=""grp_Cite"" label=""引文"">
          <button id=""btn_GotoNF"" label=""转到EvleVo"" size=""large"" onAction=""OnAction"" />
          <button id=""btn_InsertRef"" label=""插入引文"" size=""large"" onAction=""OnAction"" />
          <button id=""btn_EditRef"" label=""编辑引文"" onAction=""OnAction"" />
          <button id=""btn_FormPostation"" label=""定位"" onAction=""OnAction"" />
        </group>
        <group id=""grp_Format"" label=""格式化"">
          <button id=""btn_Format"" label=""格式化"" size=""large"" onAction=""OnAction"" />
          <button id=""btn_ReferenceFormat"" label=""全文格式化"" onAction=""OnAction"" />
          <button id=""btn_NoFormat"" label=""隐藏引文"" onAction=""OnAction"" />
          <button id=""btn_ClearFieldCode"" label=""清除标记"" onAction=""OnAction"" />
          <labelControl id=""CurrentStyle"" getLabel=""GetLable"" />
        </group>
        <group id=""grp_Search"" label=""查找"">
          <button id=""btn_SearchInDoc"" label=""查找引文"" onAction=""OnAction"" />
          <button id=""btn_SearchPre"" label=""上一个"" onAction=""OnAction"" />
          <button id=""btn_SearchNext"" label=""下一个"" onAction=""OnAction"" />
          <button id=""btn_InDBSearch"" label=""在库中查找"" onAction=""OnAction"" />
          <button id=""btn_ExportToDB"" label=""导入数据库"" onAction=""OnAction"" />
        </group>
        <group id=""grp_Proof"" label=""校对"">
          <button id=""ProofJusttime"" label=""实时校对"" onAction=""OnAction"" />
          <button id=""ProofBackground"" label=""后台校对"" onAction=""OnAction"" />
        </group>
      </tab>
    </tabs>
  </ribbon>
</customUI>";

        #region IDTExtensibility2

        /// <summary>
        /// Word calls OnConnection before OnStartupComplete, so the shared assistant exists before
        /// StartUp runs. The subscribed callback invalidates only the CurrentStyle label, which
        /// makes Office call GetLable again to show the new style name.
        /// </summary>
        public void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom)
        {
            assistant = WordFactory.GetWordAddInAssistant();
            assistant.Connection(Application);
            assistant.SubscibeChangeStyleEvent(() =>
            {
                if (ribbon != null)
                {
                    ribbon.InvalidateControl("CurrentStyle");
                }
            });
        }

        public void OnStartupComplete(ref Array custom)
        {
            // Starts the assistant with Globals.WordApplication rather than the Application object
            // passed to OnConnection.
            assistant.StartUp(Globals.WordApplication);
        }

        public void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom)
        {
            // Stops the remoting service when Word unloads the add-in.
            Service.StopRemotingService(3);
        }

        public void OnAddInsUpdate(ref Array custom)
        {
        }

        public void OnBeginShutdown(ref Array custom)
        {
        }

        #endregion

        #region Ribbon

        public string GetCustomUI(string RibbonID)
        {
            // Returns the same XML whatever ribbon id Office asks for.
            return RibbonXml;
        }

        public void Ribbon_Load(IRibbonUI ui)
        {
            ribbon = ui;
        }

        public object GetImage(string name)
        {
            try
            {
                // Looks up the requested name in the shared resources. Any failure, such as a
                // resource that is not an Image, returns null instead of throwing into Office.
                return IPictureDispHost.GetIPictureDispFromPicture((Image)EvleVo.KMS.Clients.Resources.Resources.ResourceManager.GetObject(name));
            }
            catch (Exception)
            {
                return null;
            }
        }

        public string GetLable(IRibbonControl control)
        {
            // Only the CurrentStyle label gets text. The as-cast turns a result that is not a
            // string into null.
            return control.Id == "CurrentStyle" ? OnGetText_lbl_CurrtenStyle(control) as string : null;
        }

        public object OnGetText_lbl_CurrtenStyle(IRibbonControl control)
        {
            return assistant.GetCurrtenStyle();
        }

        /// <summary>
        /// 功能区按钮动作
        /// </summary>
        public void OnAction(IRibbonControl control)
        {
            // Ids with no matching case are ignored. Each handler below forwards to the shared
            // assistant with no checks of its own.
            switch (control.Id)
            {
                case "btn_GotoNF": EvleVoWordAddIn_btn_GotoNF(control); break;
                case "btn_InsertRef": EvleVoWordAddIn_btn_InsertRef(control); break;
                case "btn_EditRef": EvleVoWordAddIn_btn_EditRef(control); break;
                case "btn_Format": EvleVoWordAddIn_btn_Format(control); break;
                case "btn_ReferenceFormat": EvleVoWordAddIn_btn_ReferenceFormat(control); break;
                case "btn_FormPostation": EvleVoWordAddIn_btn_FormPostation(control); break;
                case "btn_SearchInDoc": EvleVoWordAddIn_btn_SearchInDoc(control); break;
                case "btn_SearchPre": EvleVoWordAddIn_btn_SearchPre(control); break;
                case "btn_SearchNext": EvleVoWordAddIn_btn_SearchNext(control); break;
                case "btn_InDBSearch": EvleVoWordAddIn_btn_InDBSearch(control); break;
                case "btn_ExportToDB": EvleVoWordAddIn_btn_ExportToDB(control); break;
                case "btn_NoFormat": EvleVoWordAddIn_btn_NoFormat(control); break;
                case "btn_ClearFieldCode": EvleVoWordAddIn_btn_ClearFieldCode(control); break;
                case "ProofJusttime": EvleVoWordAddIn_ProofJusttime_Click(control); break;
                case "ProofBackground": EvleVoWordAddIn_ProofBackground_Click(control); break;
            }
        }

        public void EvleVoWordAddIn_btn_GotoNF(IRibbonControl control) { assistant.GoToEvleVo(); }
        public void EvleVoWordAddIn_btn_InsertRef(IRibbonControl control) { assistant.InsertBibilography(); }
        public void EvleVoWordAddIn_btn_EditRef(IRibbonControl control) { assistant.EditBibilography(); }
        public void EvleVoWordAddIn_btn_Format(IRibbonControl control) { assistant.FormatBibilography(); }
        public void EvleVoWordAddIn_btn_ReferenceFormat(IRibbonControl control) { assistant.ReferenceFormatBibilography(); }
        public void EvleVoWordAddIn_btn_FormPostation(IRibbonControl control) { assistant.IndexBibilography(); }
        public void EvleVoWordAddIn_btn_SearchInDoc(IRibbonControl control) { assistant.SearchBibilography(); }
        public void EvleVoWordAddIn_btn_SearchPre(IRibbonControl control) { assistant.SearchForPre(); }
        public void EvleVoWordAddIn_btn_SearchNext(IRibbonControl control) { assistant.SearchForNext(); }
        public void EvleVoWordAddIn_btn_InDBSearch(IRibbonControl control) { assistant.InDBSearch(); }
        public void EvleVoWordAddIn_btn_ExportToDB(IRibbonControl control) { assistant.ImportToDB(); }
        public void EvleVoWordAddIn_btn_NoFormat(IRibbonControl control) { assistant.NoFormat(); }
        public void EvleVoWordAddIn_btn_ClearFieldCode(IRibbonControl control) { assistant.ClearFieldCode(); }
        public void EvleVoWordAddIn_ProofJusttime_Click(IRibbonControl control) { assistant.ProofJusttime(); }
        public void EvleVoWordAddIn_ProofBackground_Click(IRibbonControl control) { assistant.ProofBackground(); }

        #endregion

        /// <summary>
        /// 重新读取当前文档使用的样式
        /// </summary>
        public void ChangeCurrentStyle()
        {
            // Works on any WordAddIn instance because assistant is static.
            assistant.ChangeCurrentStyle();
        }

        /// <summary>
        /// 文档打开时初始化（Word 2003 的按钮在文档未初始化时调用）
        /// </summary>
        public void WordApplication_DocumentOpen(Microsoft.Office.Interop.Word.Document document)
        {
            // Uses a new WordAddInAssistant rather than the shared assistant field.
            new WordAddInAssistant().WordApplication_DocumentOpen(document);
        }
    }
}
