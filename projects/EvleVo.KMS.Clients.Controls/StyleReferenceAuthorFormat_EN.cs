/*
 * A user control that edits the author part of one language's reference style. The constructor
 * looks up that language's ReferenceList in StyleGeneral.Journal.ReferenceList, or creates and
 * stores an empty one, and copies its author settings into the controls. While it does this the
 * change handlers are detached, so loading never counts as an edit. After that, each handler
 * writes one setting into the shared refList, sets StyleGeneral.IsChanged, and stores refList
 * again under the language's ISO name. The tooltip is owner-drawn: Popup picks an example image
 * for the hovered control and sizes the bubble, and Draw paints that image with borders and the
 * tip text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Ixririo.EvleVo.Model.RefStyle;

namespace EvleVo.KMS.Clients.Controls
{
    public partial class StyleReferenceAuthorFormat_EN : UserControl
    {
        #region 变量
        /// <summary>
        /// Language passed to the constructor; its ISOLanguageName is the key every handler uses to
        /// store refList again.
        /// </summary>
        private LanguageSystem language;
        private ReferenceList refList;            //查找当前语种的书内参考文献样式参数
        /// <summary>
        /// Example image chosen by ttCue_Popup for the control whose tip is opening; ttCue_Draw
        /// paints it, so Popup has to set it before each Draw.
        /// </summary>
        private Bitmap bit;
        /// <summary>
        /// 保存原作者分割
        /// </summary>
        string oldSeparater = string.Empty;
        /// <summary>
        /// 保存原末尾作者分割
        /// </summary>
        string oldLastSeparater = string.Empty;
        #endregion

        #region 构造函数
        /// <summary>
        /// 指定语种构造函数
        /// </summary>
        public StyleReferenceAuthorFormat_EN(LanguageSystem lan)
        {
            // This must run first: it creates the controls and attaches the handlers that the
            // block below detaches.
            InitializeComponent();
            //1,先暂时取消监听事件，以便后面加载的数据不会触发改变事件
            #region 暂时取消事件
            rdoNameToUpper.CheckedChanged -= new System.EventHandler(this.rdoNameToUpper_CheckedChanged);
            rdoNameFirstLetterToUpper.CheckedChanged -= new System.EventHandler(this.rdoNameFirstLetterToUpper_CheckedChanged);
            rdoNameNoChange.CheckedChanged -= new System.EventHandler(this.rdoNameNoChange_CheckedChanged);

            rdoFirstLetterAndSpace.CheckedChanged -= new System.EventHandler(this.rdoFirstLetterAndSpace_CheckedChanged);
            rdoFirstLetterAndSpot.CheckedChanged -= new System.EventHandler(this.rdoFirstLetterAndSpot_CheckedChanged);
            rdoFirstLetterCapitalization.CheckedChanged -= new System.EventHandler(this.rdoFirstLetterCapitalization_CheckedChanged);
            rdoNameKeepOld.CheckedChanged -= new System.EventHandler(this.rdoNameKeepOld_CheckedChanged);

            rdoFamilyNameCommaAndName.CheckedChanged -= new System.EventHandler(this.rdoFamilyNameCommaAndName_CheckedChanged);
            rdoNameAndFamilyName.CheckedChanged -= new System.EventHandler(this.rdoNameAndFamilyName_CheckedChanged);
            rdoFamilyNameSpaceAndName.CheckedChanged -= new System.EventHandler(this.rdoFamilyNameSpaceAndName_CheckedChanged);
            rdoShowAuthorF.CheckedChanged -= new System.EventHandler(this.rdoShowAuthorF_CheckedChanged);
            rdoShowAuthorT.CheckedChanged -= new System.EventHandler(this.rdoShowAuthorT_CheckedChanged);

            // Only the value and text change events are detached, not Leave, because assigning
            // Text in code does not raise Leave.
            nupAuthorNumber.ValueChanged -= new System.EventHandler(this.nupAuthorNumber_ValueChanged);
            txtAuthroReplaceSign.TextChanged -= new System.EventHandler(this.txtAuthroReplaceSign_TextChanged);
            txtAuthorBetweenSign.TextChanged -= new System.EventHandler(this.txtAuthorBetweenSign_TextChanged);
            txtLastAuthorSign.TextChanged -= new System.EventHandler(this.txtLastAuthorSign_TextChanged);

            #endregion

            // Stored before the lookup so that the handlers, once attached again, can store
            // refList under the same key.
            language = lan;
            //2, 查找当前语种的书内引用信息并显示到界面
            if (StyleGeneral.Journal.ReferenceList.TryGetValue(lan.ISOLanguageName, out refList))
            {
                // Any show-way other than OnlyPart is loaded as listing all authors.
                if (refList.AuthorFormat.AuthorShowWayE == AuthorFormat.AuthorShowWay.OnlyPart)
                {
                    rdoShowAuthorT.Checked = true;

                    nupAuthorNumber.Enabled = true;
                    txtAuthroReplaceSign.Enabled = true;
                    //判断数值是否异常，防止数据异常造成界面不显示
                    if (refList.AuthorFormat.OnlyShowNumber < 1 || refList.AuthorFormat.OnlyShowNumber > 10)
                    {
                        // Setting Value outside the box's Minimum 1 and Maximum 10 would throw, so
                        // a stored 0 or 12 is shown as 1, while 5 is shown as 5; refList keeps the
                        // stored number because ValueChanged is detached here.
                        this.nupAuthorNumber.Value = 1;
                    }
                    else
                    {
                        this.nupAuthorNumber.Value = Convert.ToDecimal(refList.AuthorFormat.OnlyShowNumber);
                    }
                    this.txtAuthroReplaceSign.Text = refList.AuthorFormat.OmitWord;
                }
                else
                {
                    // With all authors listed, the count and the replacement word do not apply, so
                    // both inputs are disabled.
                    rdoShowAuthorF.Checked = true;
                    nupAuthorNumber.Enabled = false;// 列出所有作者时，该选项不可用
                    txtAuthroReplaceSign.Enabled = false;
                }

                this.txtAuthorBetweenSign.Text = refList.AuthorFormat.Separater;
                // These saved copies are written back into the separator boxes by the two
                // non-comma name-format handlers; nothing else changes them after construction.
                this.oldSeparater = refList.AuthorFormat.Separater;//保存原作者分割
                this.txtLastAuthorSign.Text = refList.AuthorFormat.LastSeparater;
                this.oldLastSeparater = refList.AuthorFormat.LastSeparater;//保存原末尾作者分割
                this.txtAuthroReplaceSign.Text = refList.AuthorFormat.OmitWord;
                //作者姓名显示格式
                switch (refList.AuthorNameShowWay)
                {
                    // There is no default case: a value outside these three leaves every
                    // name-format button unchecked, because the designer checks none of them.
                    case AuthorNameShowWay.FamilyNameSpaceAndName:
                        this.rdoFamilyNameSpaceAndName.Checked = true;
                        break;
                    case AuthorNameShowWay.NameAndFamilyName:
                        this.rdoNameAndFamilyName.Checked = true;
                        break;
                    case AuthorNameShowWay.FamilyNameCommaAndName:
                        this.rdoFamilyNameCommaAndName.Checked = true;
                        break;
                }
                //作者名缩写方式
                switch (refList.AuthorNameAbbr)
                {
                    // An unmatched value leaves rdoNameKeepOld checked, which is the designer's
                    // default.
                    case AuthorNameAbbreviations.KeepOld:
                        this.rdoNameKeepOld.Checked = true;
                        break;
                    case AuthorNameAbbreviations.FirstLetterAndSpot:
                        this.rdoFirstLetterAndSpot.Checked = true;
                        break;
                    case AuthorNameAbbreviations.FirstLetterCapitalization:
                        this.rdoFirstLetterCapitalization.Checked = true;
                        break;
                    case AuthorNameAbbreviations.FirstLetterAndSpace:
                        this.rdoFirstLetterAndSpace.Checked = true;
                        break;
                }
                //作者姓大小写转化
                switch (refList.NameHandle)
                {
                    // An unmatched value leaves rdoNameNoChange checked, which is the designer's
                    // default.
                    case NameCapAndAbbre.KeepOld:
                        this.rdoNameNoChange.Checked = true;
                        break;
                    case NameCapAndAbbre.NameCapitalization:
                        this.rdoNameFirstLetterToUpper.Checked = true;
                        break;
                    case NameCapAndAbbre.AllCapitalization:
                        this.rdoNameToUpper.Checked = true;
                        break;
                }
            }
            else
            {
                // There is no stored style for this language, so the controls keep their designer
                // defaults. This new list is added to the journal at once, so the handlers' Remove
                // finds it.
                refList = new ReferenceList();
                StyleGeneral.Journal.ReferenceList.Add(lan.ISOLanguageName, refList);
            }
            #region 再添加事件
            // Handlers are attached again only after every Checked, Value and Text assignment
            // above, so from here on only user changes reach refList and IsChanged.
            rdoNameToUpper.CheckedChanged += new System.EventHandler(this.rdoNameToUpper_CheckedChanged);
            rdoNameFirstLetterToUpper.CheckedChanged += new System.EventHandler(this.rdoNameFirstLetterToUpper_CheckedChanged);
            rdoNameNoChange.CheckedChanged += new System.EventHandler(this.rdoNameNoChange_CheckedChanged);

            rdoFirstLetterAndSpace.CheckedChanged += new System.EventHandler(this.rdoFirstLetterAndSpace_CheckedChanged);
            rdoFirstLetterAndSpot.CheckedChanged += new System.EventHandler(this.rdoFirstLetterAndSpot_CheckedChanged);
            rdoFirstLetterCapitalization.CheckedChanged += new System.EventHandler(this.rdoFirstLetterCapitalization_CheckedChanged);
            rdoNameKeepOld.CheckedChanged += new System.EventHandler(this.rdoNameKeepOld_CheckedChanged);

            rdoFamilyNameCommaAndName.CheckedChanged += new System.EventHandler(this.rdoFamilyNameCommaAndName_CheckedChanged);
            rdoNameAndFamilyName.CheckedChanged += new System.EventHandler(this.rdoNameAndFamilyName_CheckedChanged);
            rdoFamilyNameSpaceAndName.CheckedChanged += new System.EventHandler(this.rdoFamilyNameSpaceAndName_CheckedChanged);
            rdoShowAuthorF.CheckedChanged += new System.EventHandler(this.rdoShowAuthorF_CheckedChanged);
            rdoShowAuthorT.CheckedChanged += new System.EventHandler(this.rdoShowAuthorT_CheckedChanged);

            nupAuthorNumber.ValueChanged += new System.EventHandler(this.nupAuthorNumber_ValueChanged);
            txtAuthroReplaceSign.TextChanged += new System.EventHandler(this.txtAuthroReplaceSign_TextChanged);
            txtAuthorBetweenSign.TextChanged += new System.EventHandler(this.txtAuthorBetweenSign_TextChanged);
            txtLastAuthorSign.TextChanged += new System.EventHandler(this.txtLastAuthorSign_TextChanged);
            #endregion
        }
        #endregion

        #region 方法

        #region 作者格式
        /// <summary>
        /// Every handler in this region follows one pattern: write one field of refList, set
        /// IsChanged, then Remove and Add refList under the language key. The CheckedChanged
        /// handlers do not test Checked, so each one also runs when its button is unchecked by a
        /// sibling.
        /// </summary>
        private void rdoShowAuthorT_CheckedChanged(object sender, EventArgs e)
        {
            // The count and the replacement word apply only when just the first authors are
            // listed, so both inputs are enabled again.
            refList.AuthorFormat.AuthorShowWayE = AuthorFormat.AuthorShowWay.OnlyPart;
            StyleGeneral.IsChanged = true;
            nupAuthorNumber.Enabled = true;
            txtAuthroReplaceSign.Enabled = true;

            // The entry is removed first so that Add leaves a single one. Remove throws on a
            // missing key; the constructor has stored an entry for this language.
            StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);
            StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);

        }

        /// <summary>
        /// The box limits Value to whole numbers from 1 to 10, so Convert.ToInt32 of 3m, for
        /// example, stores 3.
        /// </summary>
        private void nupAuthorNumber_ValueChanged(object sender, EventArgs e)
        {
            StyleGeneral.IsChanged = true;
            refList.AuthorFormat.OnlyShowNumber = Convert.ToInt32(nupAuthorNumber.Value);

            StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);
            StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);
        }

        /// <summary>
        /// The word reaches refList only when focus leaves the box; typing alone just sets
        /// IsChanged through txtAuthroReplaceSign_TextChanged.
        /// </summary>
        private void txtAuthroReplaceSign_Leave(object sender, EventArgs e)
        {
            refList.AuthorFormat.OmitWord = this.txtAuthroReplaceSign.Text;

            StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);
            StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);
        }

        /// <summary>
        /// Disables the count and replacement inputs but leaves OnlyShowNumber and OmitWord in
        /// refList unchanged, so switching back to the first option shows them again.
        /// </summary>
        private void rdoShowAuthorF_CheckedChanged(object sender, EventArgs e)
        {
            refList.AuthorFormat.AuthorShowWayE = AuthorFormat.AuthorShowWay.ListAll;
            nupAuthorNumber.Enabled = false;
            StyleGeneral.IsChanged = true;
            txtAuthroReplaceSign.Enabled = false;

            StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);
            StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);
        }

        /// <summary>
        /// Also written by the three name-format handlers, which set both separators directly
        /// whenever the format changes.
        /// </summary>
        private void txtAuthorBetweenSign_Leave(object sender, EventArgs e)
        {
            refList.AuthorFormat.Separater = this.txtAuthorBetweenSign.Text;

            StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);
            StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);
        }

        /// <summary>
        /// Saved on Leave, like the separator between authors; typing only sets IsChanged.
        /// </summary>
        private void txtLastAuthorSign_Leave(object sender, EventArgs e)
        {
            refList.AuthorFormat.LastSeparater = this.txtLastAuthorSign.Text;

            StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);
            StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);
        }
        #endregion

        #region 作者姓名格式
        /// <summary>
        /// Puts back the separators saved at construction, undoing the ";" set by the comma format.
        /// For example, with ", " loaded, choosing the comma format shows ";" and this button shows
        /// ", " again. Later typed separators are not kept, because oldSeparater is set only once.
        /// Setting Text here raises TextChanged but not Leave, so refList is written from the boxes
        /// directly.
        /// </summary>
        private void rdoFamilyNameSpaceAndName_CheckedChanged(object sender, EventArgs e)
        {
            this.txtAuthorBetweenSign.Text = this.oldSeparater;
            this.txtLastAuthorSign.Text = this.oldLastSeparater;
            refList.AuthorFormat.Separater = this.txtAuthorBetweenSign.Text;
            refList.AuthorFormat.LastSeparater = this.txtLastAuthorSign.Text;
            refList.AuthorNameShowWay = AuthorNameShowWay.FamilyNameSpaceAndName;
            StyleGeneral.IsChanged = true;


            StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);
            StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);
        }

        /// <summary>
        /// Same separator restore as rdoFamilyNameSpaceAndName_CheckedChanged; only the stored name
        /// format differs.
        /// </summary>
        private void rdoNameAndFamilyName_CheckedChanged(object sender, EventArgs e)
        {
            this.txtAuthorBetweenSign.Text = this.oldSeparater;
            this.txtLastAuthorSign.Text = this.oldLastSeparater;
            refList.AuthorFormat.Separater = this.txtAuthorBetweenSign.Text;
            refList.AuthorFormat.LastSeparater = this.txtLastAuthorSign.Text;
            refList.AuthorNameShowWay = AuthorNameShowWay.NameAndFamilyName;
            StyleGeneral.IsChanged = true;


            StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);
            StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);
        }

        /// <summary>
        /// The comma format forces ";" as both separators, in the boxes and in refList, replacing
        /// whatever was typed.
        /// </summary>
        private void rdoFamilyNameCommaAndName_CheckedChanged(object sender, EventArgs e)
        {
            this.txtAuthorBetweenSign.Text = ";";
            this.txtLastAuthorSign.Text = ";";
            refList.AuthorFormat.Separater = this.txtAuthorBetweenSign.Text;
            refList.AuthorFormat.LastSeparater = this.txtLastAuthorSign.Text;
            refList.AuthorNameShowWay = AuthorNameShowWay.FamilyNameCommaAndName;
            StyleGeneral.IsChanged = true;

            StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);
            StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);
        }

        /// <summary>
        /// The four handlers below set AuthorNameAbbr from the given-name abbreviation group in
        /// panel2.
        /// </summary>
        private void rdoNameKeepOld_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.IsChanged = true;
            refList.AuthorNameAbbr = AuthorNameAbbreviations.KeepOld;

            StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);
            StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);
        }

        /// <summary>
        /// Stores FirstLetterAndSpot as the given-name abbreviation.
        /// </summary>
        private void rdoFirstLetterAndSpot_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.IsChanged = true;
            refList.AuthorNameAbbr = AuthorNameAbbreviations.FirstLetterAndSpot;


            StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);
            StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);
        }

        /// <summary>
        /// Stores FirstLetterCapitalization as the given-name abbreviation.
        /// </summary>
        private void rdoFirstLetterCapitalization_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.IsChanged = true;
            refList.AuthorNameAbbr = AuthorNameAbbreviations.FirstLetterCapitalization;


            StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);
            StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);
        }

        /// <summary>
        /// Stores FirstLetterAndSpace as the given-name abbreviation.
        /// </summary>
        private void rdoFirstLetterAndSpace_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.IsChanged = true;
            refList.AuthorNameAbbr = AuthorNameAbbreviations.FirstLetterAndSpace;


            StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);
            StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);
        }

        /// <summary>
        /// The three handlers below set NameHandle from the family-name case group in panel3.
        /// </summary>
        private void rdoNameNoChange_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.IsChanged = true;
            refList.NameHandle = NameCapAndAbbre.KeepOld;

            StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);
            StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);
        }

        /// <summary>
        /// Stores NameCapitalization as the family-name case.
        /// </summary>
        private void rdoNameFirstLetterToUpper_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.IsChanged = true;
            refList.NameHandle = NameCapAndAbbre.NameCapitalization;

            StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);
            StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);
        }

        /// <summary>
        /// Stores AllCapitalization as the family-name case.
        /// </summary>
        private void rdoNameToUpper_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.IsChanged = true;
            refList.NameHandle = NameCapAndAbbre.AllCapitalization;


            StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);
            StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);
        }
        #endregion

        #region 各控件事件监听
        /// <summary>
        /// Raised before the control is first shown; it only sets the shared StyleGeneral.IsFirst
        /// flag.
        /// </summary>
        private void StyleReferenceAuthorFormat_Load(object sender, EventArgs e)
        {
            StyleGeneral.IsFirst = true;
        }

        /// <summary>
        /// Runs because ttCue.OwnerDraw is true. The drawing order is background, light top and
        /// left border, the image at the origin, a dark bottom and right border, and then the text.
        /// </summary>
        private void ttCue_Draw(object sender, DrawToolTipEventArgs e)
        {
            e.DrawBackground();

            //给气泡加上边框
            Graphics graph = e.Graphics;
            // This pen is shared and owned by SystemPens, so it is not disposed here.
            Pen pen = SystemPens.ControlLightLight;
            //左下角、上左角、上右角线条
            graph.DrawLines(pen, new Point[] { new Point(0, e.Bounds.Height - 1), new Point(0, 0), new Point(e.Bounds.Width - 1, 0) });


            // The image is drawn at the top-left corner over the light border lines. The bubble is
            // as high as the image, so the image fills the left part from top to bottom.
            e.Graphics.DrawImage(bit, new Point(0, 0));
            e.Graphics.DrawLines(SystemPens.ControlDarkDark, new Point[] { new Point(0, e.Bounds.Height - 1), new Point(e.Bounds.Width - 1, e.Bounds.Height - 1), new Point(e.Bounds.Width - 1, 0) });//下边框

            // Right alignment puts the tip text in the strip that ttCue_Popup adds to the right of
            // the image.
            TextFormatFlags flags = TextFormatFlags.Right;
            e.DrawText(flags);//显示文字
        }

        /// <summary>
        /// Runs before Draw and chooses the example image by the hovered control's Name; several
        /// controls share one image. Each case makes a new Bitmap copy of the resource. The bubble
        /// width is the image width plus the measured tip text, and its height is the image height:
        /// a 200×60 image with text 8 wide gives a 208×60 bubble.
        /// </summary>
        private void ttCue_Popup(object sender, PopupEventArgs e)
        {
            switch (e.AssociatedControl.Name)
            {
                case "rdoShowAuthorT": bit = new Bitmap(Resources.RefListShowAuthor);
                    break;
                case "label1": bit = new Bitmap(Resources.RefListShowAuthor);
                    break;
                case "label2": bit = new Bitmap(Resources.RefListShowAuthor);
                    break;
                case "rdoShowAuthorF": bit = new Bitmap(Resources.RefListShowAuthor);
                    break;
                case "lblAuthorReplaceText": bit = new Bitmap(Resources.AuthorBetweenSign);
                    break;
                case "lblLastAuthorSign": bit = new Bitmap(Resources.LastAuthorSign);
                    break;
                case "rdoFamilyNameSpaceAndName": bit = new Bitmap(Resources.FamilyNameSpaceAndName);
                    break;
                case "rdoNameAndFamilyName": bit = new Bitmap(Resources.NameAndFamilyName);
                    break;
                case "rdoFamilyNameCommaAndName": bit = new Bitmap(Resources.FamilyNameCommaAndName);
                    break;
                case "rdoFamilyNameAndName": bit = new Bitmap(Resources.FamilyNameAndName);
                    break;
                case "rdoNameKeepOld": bit = new Bitmap(Resources.NameKeepOld);
                    break;
                case "rdoFirstLetterAndSpot": bit = new Bitmap(Resources.FirstLetterAndSpot);
                    break;
                case "rdoFirstLetterCapitalization": bit = new Bitmap(Resources.FirstLetterCapitalization);
                    break;
                case "rdoFirstLetterAndSpace": bit = new Bitmap(Resources.FirstLetterAndSpace);
                    break;
                case "lblAuthorBetweenSign": bit = new Bitmap(Resources.AuthorBetweenSign);
                    break;
            }
            // 用于保存文本宽度
            int bitWidth = TextRenderer.MeasureText(this.ttCue.GetToolTip(e.AssociatedControl), this.Font).Width;
            // 设置气泡大小=文本宽度+图片长度；气泡高度是图片高度
            e.ToolTipSize = new Size(bit.Width + bitWidth, bit.Height);
        }

        /// <summary>
        /// Only marks the style as changed; the text itself is saved in txtAuthroReplaceSign_Leave.
        /// </summary>
        private void txtAuthroReplaceSign_TextChanged(object sender, EventArgs e)
        {
            StyleGeneral.IsChanged = true;
        }

        /// <summary>
        /// This also fires when the name-format handlers set the separator text, and the value is
        /// saved in txtAuthorBetweenSign_Leave.
        /// </summary>
        private void txtAuthorBetweenSign_TextChanged(object sender, EventArgs e)
        {
            StyleGeneral.IsChanged = true;
        }

        /// <summary>
        /// This also fires when the name-format handlers set the text, and the value is saved in
        /// txtLastAuthorSign_Leave.
        /// </summary>
        private void txtLastAuthorSign_TextChanged(object sender, EventArgs e)
        {
            StyleGeneral.IsChanged = true;
        }
        #endregion

        #endregion
    }
}
