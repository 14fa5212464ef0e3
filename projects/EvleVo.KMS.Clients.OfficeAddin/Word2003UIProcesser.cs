/*
 * Builds the Word 2003-style toolbar for the add-in and routes its button clicks. One helper
 * creates a top-docked command bar named by _NF_COMMONDBAR_NAME. Two others add icon buttons and a
 * label-style combo box to a bar that is passed in, all as temporary controls through
 * TemplateMode. The bar must therefore be created first and then handed to those helpers. The
 * click handlers hold no logic of their own: each forwards to a matching static
 * ButtonEventController method, and the formatting handler also calls ChangeCurrentStyle. The
 * toolbar reference is static and shared, while the button fields belong to each instance.
 */
using System.Reflection;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Resources;
using Word = Microsoft.Office.Interop.Word;
using Office = Microsoft.Office.Core;


namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class Word2003UIProcesser
    {


        #region 2003 UI
        /// <summary>
        /// Static, so a single toolbar reference is shared by every instance and reachable from
        /// other classes; it stays null until something assigns it.
        /// </summary>
        public static Office.CommandBar _cmdBarMyBar = null;

        /// <summary>
        /// Each control is kept in a field so its interop wrapper stays referenced for as long as
        /// this object lives, since Click handlers attached to a wrapper stop firing once that
        /// wrapper is collected.
        /// </summary>
        private Office.CommandBarButton _cmdBarMyBarBtnGotoClient;
        private Office.CommandBarButton _cmdBarMyBarBtnInsertBibilography;
        private Office.CommandBarButton _cmdBarMyBarBtnEditBibilography;
        private Office.CommandBarButton _cmdBarMyBarBtnFormatBibilography;
        private Office.CommandBarButton _cmdBarMyBarBtnReferenceFormatBibilography;
        private Office.CommandBarButton _cmdBarMyBarBtnAlterTip;
        private Office.CommandBarButton _cmdBarMyBarBtnNoFormat;
        private Office.CommandBarButton _cmdBarMyBarBtnIndexBibilography;
        private Office.CommandBarButton _cmdBarMyBarBtnSearchBibilography;
        private Office.CommandBarButton _cmdBarMyBarBtnSearchForPre;
        private Office.CommandBarButton _cmdBarMyBarBtnSearchForNext;
        private Office.CommandBarButton _cmdBarMyBarBtnClearFieldCode;
        //导入文件到NF数据库
        private Office.CommandBarButton _cmdBarMyBarBtnImportToDB;
        //实时校对
        private Office.CommandBarButton _cmdBarMyBarBtnProofJusttime;
        //后台校对
        private Office.CommandBarButton _cmdBarMyBarBtnProofBackground;
        //样式列表
        private Office.CommandBarComboBox _cmdBarCurrentStyle;

        //connection service
        RemotingClient Connection = new RemotingClient();

        //argument object
        private static object missing = System.Reflection.Missing.Value;
        /// <summary>
        /// Passed as the Temporary argument of both Controls.Add and CommandBars.Add; true makes
        /// Word drop the bar and its controls when the application closes instead of keeping them
        /// in the template.
        /// </summary>
        private object TemplateMode = true; //template is same as Document

        /// <summary>
        /// the instance of word application
        /// </summary>
        internal static Microsoft.Office.Interop.Word.Application WordApplication;

        /// <summary>
        /// generate a cmdBtn
        /// </summary>
        /// <param name="cmdBars"></param>
        /// <param name="Missing"></param>
        /// <param name="Caption"></param>
        /// <param name="TooltipText"></param>
        /// <param name="Tag"></param>
        /// <param name="bitmap"></param>
        /// <returns></returns>
        private Office.CommandBarButton GenerateCommandBarButton(Office.CommandBar cmdBars, object Missing,
            string Caption, string TooltipText, string Tag, System.Drawing.Bitmap bitmap)
        {
            Office.CommandBarButton cmdBarButton;

            // Missing fills the Id, Parameter and Before arguments, so a new custom button is
            // appended after the controls already on the bar.
            cmdBarButton = (Office.CommandBarButton)cmdBars.Controls.Add(Office.MsoControlType.msoControlButton,
                Missing, Missing, Missing, TemplateMode);

            cmdBarButton.Caption = Caption;
            cmdBarButton.TooltipText = TooltipText;
            cmdBarButton.Tag = Tag;
            // Icon-only style: the caption is not drawn on the button, so the tooltip is what
            // names it to the user.
            cmdBarButton.Style = Office.MsoButtonStyle.msoButtonIcon;

            // PasteFace takes the button image from the clipboard, so the bitmap has to be placed
            // there before the paste.
            System.Windows.Forms.Clipboard.SetDataObject(bitmap);
            cmdBarButton.PasteFace();

            cmdBarButton.Visible = true;

            return cmdBarButton;
        }

        /// <summary>
        /// Follows the same Controls.Add pattern as the button helper, with temporary placement and
        /// appending, but builds a combo box and writes Caption into its Text.
        /// </summary>
        private Office.CommandBarComboBox CreateCommandBarComboBox(Office.CommandBar cmdBars, object Missing, string Caption, string TooltipText, string Tag)
        {
            Office.CommandBarComboBox cmdBarCombox;
            cmdBarCombox = (Office.CommandBarComboBox)cmdBars.Controls.Add(Office.MsoControlType.msoControlComboBox,
               Missing, Missing, Missing, TemplateMode);
            cmdBarCombox.Text = Caption;
            cmdBarCombox.TooltipText = TooltipText;
            cmdBarCombox.Tag = Tag;
            cmdBarCombox.Visible = true;
            // A fixed width of 150 is set here; the control does not size itself to its content.
            cmdBarCombox.Width = 150;
            cmdBarCombox.Style = Office.MsoComboStyle.msoComboLabel;
            return cmdBarCombox;

        }

        /// <summary>
        /// generate a cmdBars
        /// </summary>
        /// <param name="app"></param>
        /// <param name="Missing"></param>
        /// <returns></returns>
        private Office.CommandBar GenerateCommandbar(Word.Application app, object Missing)
        {
            // The bar's name comes from the shared constant below, so the same string identifies
            // this toolbar among app.CommandBars.
            object menuBarNamne = _NF_COMMONDBAR_NAME; //command bar name;
            object menuBarPossition = Office.MsoBarPosition.msoBarTop;//command bar show on screen possition

            if (app == null)
            {
                EventLogProcess.Write("app为空");
            }
            // The collection is cast to _CommandBars to call Add. Missing in the MenuBar slot adds
            // an ordinary toolbar rather than replacing the menu bar, and TemplateMode makes it
            // temporary.
            Office.CommandBar cmdBars = ((app.CommandBars) as Office._CommandBars).Add(menuBarNamne, menuBarPossition, Missing, TemplateMode);
            if (cmdBars == null)
            {
                EventLogProcess.Write("cmdBars为空");
            }
            cmdBars.Visible = true;
            // With no protection, the user can move, dock, resize and customize the bar.
            cmdBars.Protection = Office.MsoBarProtection.msoBarNoProtection;

            return cmdBars;
        }

        /// <summary>
        /// Used as the command bar's name by GenerateCommandbar.
        /// </summary>
        public static readonly string _NF_COMMONDBAR_NAME = "EvleVo";
        #endregion

        #region wordUI Event
        /// <summary>
        /// Matches the CommandBarButton Click delegate; CancelDefault is never changed, and the
        /// work happens in ButtonEventController.
        /// </summary>
        private void EvleVoWordAddIn_ClearFieldCode_Click(Office.CommandBarButton cmdBtn, ref bool CancelDefault)
        {
            ButtonEventController.EvleVoWordAddIn_ClearFieldCode_Click();
        }

        private void EvleVoWordAddIn_ImportToDB_Click(Office.CommandBarButton cmdBtn, ref bool CancelDefault)
        {
            ButtonEventController.EvleVoWordAddIn_ImportToDB_Click();
        }


        /// <summary>
        /// 浏览器访问EvleVo网站
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        private void EvleVoWordAddIn_GoToEvleVo_Click(
            Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            // Forwards to the controller with no arguments; the clicked control and CancelDefault
            // are not used.
            ButtonEventController.EvleVoWordAddIn_GoToEvleVo_Click();
        }


        /// <summary>
        /// 在数据库中搜索加亮
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        private void EvleVoWordAddIn_InDBSearch_Click(
            Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            ButtonEventController.EvleVoWordAddIn_InDBSearch_Click();
        }

        /// <summary>
        /// 插入参考文献
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        private void EvleVoWordAddIn_InsertBibilography_Click(
            Office.CommandBarButton cmdBtn, ref bool CancelDefault)
        {
            ButtonEventController.EvleVoWordAddIn_InsertBibilography();
        }

        /// <summary>
        /// 引文格式化
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        private void EvleVoWordAddIn_ReferenceFormatBibilography_Click(
            Office.CommandBarButton cmdBtn, ref bool CancelDefault)
        {
            ButtonEventController.EvleVoWordAddIn_ReferenceFormatBibilography_Click();
        }

        /// <summary>
        /// 文献格式化
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        private void EvleVoWordAddIn_FormatBibilography_Click(
            Office.CommandBarButton cmdBtn, ref bool CancelDefault)
        {
            // After formatting, ChangeCurrentStyle is called on a newly created WordAddIn. This
            // extra step is taken only by this handler.
            ButtonEventController.EvleVoWordAddIn_FormatBibilography_Click();
            var temp = new WordAddIn();
            temp.ChangeCurrentStyle();
        }

        /// <summary>
        /// 编辑文献库
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        private void EvleVoWordAddIn_EditBibilography_Click(
            Office.CommandBarButton cmdBtn, ref bool CancelDefault)
        {
            ButtonEventController.EvleVoWordAddIn_EditBibilography_Click();

        }

        /// <summary>
        /// 不排版
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        private void EvleVoWordAddIn_NoFormat_Click(
            Office.CommandBarButton cmdBtn, ref bool CancelDefault)
        {
            ButtonEventController.EvleVoWordAddIn_NoFormat_Click();
        }

        /// <summary>
        /// 建立索引
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        private void EvleVoWordAddIn_IndexBibilography_Click(
            Office.CommandBarButton cmdBtn, ref bool CancelDefault)
        {
            ButtonEventController.EvleVoWordAddIn_IndexBibilography_Click();
        }

        /// <summary>
        /// 联机搜索
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        private void EvleVoWordAddIn_SearchBibilography_Click(
            Office.CommandBarButton cmdBtn, ref bool CancelDefault)
        {
            ButtonEventController.EvleVoWordAddIn_SearchBibilography_Click();
        }

        /// <summary>
        /// 后搜
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        private void EvleVoWordAddIn_SearchForPre_Click(
            Office.CommandBarButton cmdBtn, ref bool CancelDefault)
        {
            // The Pre button routes to SearchForPre and the Next button below to SearchForNext, so
            // the two directions stay in separate controller methods.
            ButtonEventController.EvleVoWordAddIn_SearchForPre_Click();
        }

        /// <summary>
        /// 前搜
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        private void EvleVoWordAddIn_SearchForNext_Click(
            Office.CommandBarButton cmdBtn, ref bool CancelDefault)
        {
            ButtonEventController.EvleVoWordAddIn_SearchForNext_Click();
        }

        /// <summary>
        /// 实时校对
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        private void EvleVoWordAddIn__cmdBarMyBarBtnProofJusttime_Click
            (Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            // The handler name is built from its button field's name, and it calls the
            // just-in-time proofing method on the controller.
            ButtonEventController.EvleVoWordAddIn_ProofJusttime_Click();
        }

        /// <summary>
        /// 后台校对
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        private void EvleVoWordAddIn__cmdBarMyBarBtnProofBackground_Click
            (Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            // Background proofing has its own controller entry point, separate from the
            // just-in-time proofing handler above.
            ButtonEventController.EvleVoWordAddIn_ProofBackground_Click();
        }



        #endregion

    }
}
