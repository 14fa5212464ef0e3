/*
 * Holds the state of one entry on the left scroll-bar window: image sets for the title button,
 * trailing icon and close button, the display text, close flags, the kind of work content, and
 * links to a bibliography, note, knowledge card, full-text path and page, and a literature fetch
 * tab. It has no logic of its own. Every property simply stores and returns its backing field with
 * no validation, so callers must fill in whatever the drawing and closing code later reads.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Resources;
using Ixririo.EvleVo.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using KnowledgeCard = EvleVo.KMS.Clients.Model.KnowledgeCard;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 左側滾動條窗體上的條目實體
    /// </summary>
    public class ScrollBarItem
    {
        #region vars
        /// <summary>
        /// None of the image fields has an initializer, so each starts null until a caller assigns
        /// it. The setters accept null and store it unchanged.
        /// </summary>
        private Image btnBackImg;   //標題輔助按鈕 背景圖片集

        public Image BtnBackImg
        {
            get { return btnBackImg; }
            set { btnBackImg = value; }
        }
        private Image btnMoveUpImg;  //標題輔助按鈕 移動上圖片集 

        public Image BtnMoveUpImg
        {
            get { return btnMoveUpImg; }
            set { btnMoveUpImg = value; }
        }
        private Image btnMouseDownImg; //標題輔助按鈕 按下圖片集 

        public Image BtnMouseDownImg
        {
            get { return btnMouseDownImg; }
            set { btnMouseDownImg = value; }
        }

        /// <summary>
        /// Unlike its neighbours this field carries no side comment. Like them, it is only a stored
        /// image, and nothing here decides when it is shown.
        /// </summary>
        private Image btnMouseSelectImg;

        public Image BtnMouseSelectImg
        {
            get { return btnMouseSelectImg; }
            set { btnMouseSelectImg = value; }
        }
        /// <summary>
        /// The trailing-icon images follow the same pattern as the title-button images above: one
        /// image per mouse state, each null until set.
        /// </summary>
        private Image icoBackImg; //後置圖標 背景圖集

        public Image IcoBackImg
        {
            get { return icoBackImg; }
            set { icoBackImg = value; }
        }
        private Image icoMoveUpImg;  //後置圖標 移動圖集 

        public Image IcoMoveUpImg
        {
            get { return icoMoveUpImg; }
            set { icoMoveUpImg = value; }
        }
        private Image icoMouseDown; //後置圖標 按下圖集 

        public Image IcoMouseDown
        {
            get { return icoMouseDown; }
            set { icoMouseDown = value; }
        }
        private Image icoMouseSelect;

        public Image IcoMouseSelect
        {
            get { return icoMouseSelect; }
            set { icoMouseSelect = value; }
        }

        /// <summary>
        /// The close-button group has no select-state image. It holds only the move, pressed and
        /// background images.
        /// </summary>
        private Image cloMoveUp; //關閉按徵的移動檔圖像

        public Image CloMoveUp
        {
            get { return cloMoveUp; }
            set { cloMoveUp = value; }
        }
        private Image cloMouseDownImg; //關閉按徵的按下圖像

        public Image CloMouseDownImg
        {
            get { return cloMouseDownImg; }
            set { cloMouseDownImg = value; }
        }
        private Image cloMouseBakcImg; //關閉按徵的移出背景圖像

        public Image CloMouseBakcImg
        {
            get { return cloMouseBakcImg; }
            set { cloMouseBakcImg = value; }
        }

        /// <summary>
        /// Text starts null. Nothing here trims it or checks it for empty.
        /// </summary>
        private string text; //文字

        public string Text
        {
            get { return text; }
            set { text = value; }
        }
        /// <summary>
        /// IsClo is an int rather than a bool. The class places no range on it, and it starts at 0.
        /// </summary>
        private int isClo; //是否要關閉

        public int IsClo
        {
            get { return isClo; }
            set { isClo = value; }
        }
        /// <summary>
        /// IsClosing starts false. This class never changes it, so whoever begins closing the item
        /// must set it.
        /// </summary>
        private bool isClosing; //檔期的ScrollBarItem是否正在被關閉

        public bool IsClosing
        {
            get { return isClosing; }
            set { isClosing = value; }
        }
        /// <summary>
        /// BarType holds the default value of ViewType until it is assigned.
        /// </summary>
        private ViewType barType; //本ScrollBarItem對像所表示的是那一類工作內容

        public ViewType BarType
        {
            get { return barType; }
            set { barType = value; }
        }

        /// <summary>
        /// This is the only field with an explicit initializer, so items use the first image of
        /// each set unless a caller sets it to false.
        /// </summary>
        private bool useDefaultImage = true; //是否使用圖像集的第一幅圖像

        /// <summary>
        /// 是否使用圖像集的第一幅圖像
        ///  圖標資如有特殊處理時（如：全文、搜索），在這設置為false。就不能簡單使用第一幅圖
        /// </summary>
        public bool UseDefaultImage
        {
            get { return useDefaultImage; }
            set { useDefaultImage = value; }
        }

        //控制元件Guid
        private Guid bibId;

        public Guid BibId
        {
            get { return bibId; }
            set { bibId = value; }
        }
        private string fullTextPath;

        public string FullTextPath
        {
            get { return fullTextPath; }
            set { fullTextPath = value; }
        }
        private Bibliography myBibliography;
        /// <summary>
        /// 控制件中文獻對象
        /// </summary>
        public Bibliography MyBibliography
        {
            get { return myBibliography; }
            set { myBibliography = value; }
        }

        private Note myNote;
        /// <summary>
        /// 控制件中筆記對象
        /// </summary>
        public Note MyNote
        {
            get { return myNote; }
            set { myNote = value; }
        }

        //全文中的頁碼
        private int currPageIndex;

        public int CurrPageIndex
        {
            get { return currPageIndex; }
            set { currPageIndex = value; }
        }

        private KnowledgeCard knowledgeCard;

        public KnowledgeCard KnowledgeCard
        {
            get { return knowledgeCard; }
            set { knowledgeCard = value; }
        }
        /// <summary>
        /// LiteratureControlId also starts as Guid.Empty. An unset item therefore cannot be told
        /// apart from one given an empty Guid.
        /// </summary>
        private Guid literatureControlId;

        public Guid LiteratureControlId
        {
            get { return literatureControlId; }
            set { literatureControlId = value; }
        }
        /// <summary>
        /// Only the control reference is kept. This class neither adds the control to a parent nor
        /// disposes it.
        /// </summary>
        private Control literatureFetchTab;

        public Control LiteratureFetchTab
        {
            get { return literatureFetchTab; }
            set { literatureFetchTab = value; }
        }
        #endregion
    }
}
