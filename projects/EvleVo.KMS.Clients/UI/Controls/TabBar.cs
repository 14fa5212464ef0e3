/*
 * Draws a row of tabs with a fixed home tab at index 0, and turns clicks, hovers and double clicks
 * on it into selecting, closing and scrolling. All tabs live in allBarList. selectIndex, stepUp,
 * showCount, currentWidth and isNeedScroll are the layout state: CheckShowItem sets them, and both
 * OnPaint and the mouse handlers read them. OnPaint draws into an off-screen BufferedGraphics and
 * also sizes tempRect and closeBtnRect, which the mouse handlers reuse as hit-test rectangles by
 * moving only their X, so hit testing depends on an earlier paint. New tabs arrive through the
 * application's AddView event, and selection or close changes are pushed back to EvleVoApplication
 * as the current view, selected option and selected bibliography.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using EvleVo.KMS.Clients.Model;
namespace EvleVo.KMS.Clients.UI.Controls
{
    public class TabBar : Control
    {
        /// <summary>
        /// Seeds the list with the home tab, so allBarList is never empty. IsClo 0 keeps OnPaint
        /// from drawing a close button on it, and the x != 0 checks in the mouse handlers keep it
        /// from being closed. Full-text tabs are added through the AddView subscription made here.
        /// </summary>
        public TabBar()
        {
            InitializeComponent();
            ScrollBarItem item = new ScrollBarItem();
            item.BarType = ViewType.HomeView;
            item.Text = "My EvleVo";
            item.IsClo = 0;
            allBarList = new List<ScrollBarItem>();
            allBarList.Add(item);
            tooltip = new ToolTip();
            EvleVoApplication.Application.AddView += new AddViewHandle(Application_AddView);
        }

        /// <summary>
        /// 鼠标经过时关闭按钮图片
        /// </summary>
        [Browsable(true)]
        [Description("鼠标经过时关闭按钮图片")]
        public Image MouseOverCloseBtnImage
        {
            get
            {
                return mouseOverCloseBtnImage;
            }
            // OnPaint draws this image instead of CloseBtnImage on the tab whose index equals
            // mouseOverCloseIndex.
            set
            {
                mouseOverCloseBtnImage = value;
            }
        }
        /// <summary>
        /// 默认的关闭按钮图片
        /// </summary>
        [Browsable(true)]
        [Description("默认的关闭按钮图片")]
        public Image CloseBtnImage
        {
            get
            {
                return closeBtnImage;
            }
            // OnPaint draws this for every tab whose IsClo is 1. AddTabBar also copies the value
            // current at add time into items that use default images.
            set
            {
                closeBtnImage = value;
            }
        }
        /// <summary>
        /// 按钮较长时的宽度
        /// </summary>
        [Browsable(true)]
        [Description("按钮较长时的宽度")]
        public int BtnWidthLong
        {
            get
            {
                return btnWidthLong;
            }
            // Setting this does not lay out again. CheckShowItem reads it only on resize, add or
            // close, and uses it as the tab width when every tab fits at this width.
            set
            {
                btnWidthLong = value;
            }
        }
        /// <summary>
        /// 按钮较短时的宽度
        /// </summary>
        [Browsable(true)]
        [Description("按钮较短时的宽度")]
        public int BtnWidthShort
        {
            get
            {
                return btnWidthShort;
            }
            // The short width is used as soon as the tabs no longer all fit at the long width. It
            // also sets how many slots fit when scrolling is on.
            set
            {
                btnWidthShort = value;
            }
        }
        /// <summary>
        /// 按钮的间距
        /// </summary>
        [Browsable(true)]
        [Description("按钮的间距")]
        public int BtnSpacing
        {
            get
            {
                return btnSpacing;
            }
            // The spacing is part of the slot pitch currentWidth + btnSpacing. The mouse handlers
            // divide e.X by this pitch to find a slot.
            set
            {
                btnSpacing = value;
            }
        }

        /// <summary>
        /// Bar 选中时的背景图片
        /// </summary>
        [Browsable(true)]
        [Description("Bar 选中时的背景图片")]
        public Image SelectedBackgroundImage
        {
            get
            {
                return selectedBackgroundImage;
            }
            set
            {
                // Drawn over the selectedBrush fill when not null. The mouse-over and default
                // images below work the same way over their own brushes.
                selectedBackgroundImage = value;
            }
        }

        /// <summary>
        /// 鼠标经过时的背景图片
        /// </summary>
        [Browsable(true)]
        [Description("鼠标经过时的背景图片")]
        public Image MouseOverBackgroundImage
        {
            get
            {
                return mouseOverBackgroundImage;
            }
            set
            {
                mouseOverBackgroundImage = value;
            }
        }

        /// <summary>
        /// 默认的背景图片
        /// </summary>
        [Browsable(true)]
        [Description("默认的背景图片")]
        public Image DefaultBackgroundImage
        {
            get
            {
                return defaultBackgroundImage;
            }
            set
            {
                defaultBackgroundImage = value;
            }
        }

        /// <summary>
        /// Read-only index into allBarList, not a slot position; 0 is the home tab.
        /// </summary>
        public int SelectIndex
        {
            get
            {
                return selectIndex;
            }
        }
        /// <summary>
        /// Paints the visible tabs left to right at a pitch of currentWidth + btnSpacing, then the
        /// two scroll buttons at the right edge when scrolling is on. With currentWidth 100 and
        /// btnSpacing 2, the slots start at X 0, 102 and 204. Everything goes to the off-screen
        /// buffer and reaches the screen only through Render at the end.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            // Creates the buffer if painting happens before OnResize has made one. OnResize
            // replaces it on each size change.
            if (gBuffer == null)
            {
                gContext = new BufferedGraphicsContext();
                gBuffer = gContext.Allocate(CreateGraphics(), new Rectangle(0, 0, this.Width, this.Height));
            }
            gBuffer.Graphics.Clear(this.BackColor);

            ScrollBarItem tempItem = null;

            //Bar背景矩形区域
            tempRect = new Rectangle(0, 0, currentWidth, this.Height);
            //图标区域
            Rectangle iconRect = new Rectangle(0, (this.Height - 16) / 2, 16, 16);
            //文字区域
            closeBtnRect = new Rectangle(0, (this.Height - 16) / 2, 16, 16);
            // Only this rectangle's location is passed to DrawString. The text length is limited
            // by the CutStrBaseWidth call below, which gets the same currentWidth - 50 width.
            Rectangle textRect = new Rectangle(0, 5,
                currentWidth - 50, this.Height - 10);

            int posX = 0;
            bool hiddenTabsSkipped = false;
            // The bound adds stepUp because the skip below advances i by stepUp inside the loop.
            // The loop therefore still draws showCount tabs, capped at allBarList.Count.
            for (int i = startIndex;
                i < (startIndex + showCount + stepUp > allBarList.Count ? allBarList.Count : startIndex + showCount + stepUp);
                i++)
            {
                tempItem = allBarList[i];

                tempRect.X = posX;

                // Selection wins over hover: the selected tab never gets the mouse-over fill.
                if (selectIndex == i)
                {
                    gBuffer.Graphics.DrawRectangle(selectedBorderPen, tempRect);
                    gBuffer.Graphics.FillRectangle(selectedBrush, tempRect);
                    if (selectedBackgroundImage != null)
                    {
                        gBuffer.Graphics.DrawImage(selectedBackgroundImage, tempRect);
                    }
                }
                else
                {
                    gBuffer.Graphics.DrawRectangle(borderPen, tempRect);
                    if (mouseOverIndex == i)
                    {
                        gBuffer.Graphics.FillRectangle(mouseOverBrush, tempRect);
                        if (mouseOverBackgroundImage != null)
                        {
                            gBuffer.Graphics.DrawImage(mouseOverBackgroundImage, tempRect);
                        }
                    }
                    else
                    {
                        gBuffer.Graphics.FillRectangle(commonBrush, tempRect);
                        if (defaultBackgroundImage != null)
                        {
                            gBuffer.Graphics.DrawImage(defaultBackgroundImage, tempRect);
                        }
                    }
                }
                // The icon sits at posX + 5, the text at posX + 25 and the close button at posX +
                // currentWidth - 18. The 50 px taken from the text width leaves room for the icon
                // on the left and the close button on the right.
                Image icoImage = GetIconImageByBarType(tempItem.BarType);
                iconRect.X = posX + 5;
                gBuffer.Graphics.DrawImage(icoImage, iconRect);

                string s = Ixririo.EvleVo.Tool.StringTool.CutStrBaseWidth(
                    tempItem.Text, currentWidth - 50, this);

                textRect.X = posX + 25;
                gBuffer.Graphics.DrawString(s, Font, Brushes.Black, textRect.Location);

                // Only tabs with IsClo 1 get a close button drawn. Example: with currentWidth 100,
                // the tab in slot 1 (posX 102) has its button at X 184 to 200.
                if (tempItem.IsClo == 1)
                {
                    closeBtnRect.X = posX + currentWidth - 18;
                    if (mouseOverCloseIndex == i)
                    {
                        gBuffer.Graphics.DrawImage(mouseOverCloseBtnImage, closeBtnRect);
                    }
                    else
                    {
                        gBuffer.Graphics.DrawImage(closeBtnImage, closeBtnRect);
                    }
                }

                if (!hiddenTabsSkipped && isNeedScroll)
                {
                    // With scrolling on, the first slot keeps showing the home tab and the other
                    // slots skip the stepUp tabs hidden on the left. With showCount 4 and stepUp 2
                    // it draws tabs 0, 3, 4, 5. hiddenTabsSkipped makes the skip happen once, right after
                    // the first drawn tab.
                    i = i + stepUp;
                    hiddenTabsSkipped = true;
                }

                posX += currentWidth + btnSpacing;
              }

            // The left button is at Width - 44 and the right one at Width - 22, each 22 px wide.
            // CheckShowItem reserves these 44 px when it computes showCount. l2 and r2 are drawn
            // when tabs are hidden on that side; l1 and r1 are drawn otherwise.
            if (isNeedScroll)
            {
                scrollBtnRect = new Rectangle(this.Width - 44, 0, 22, 24);
                if (stepUp > 0)
                {
                    gBuffer.Graphics.DrawImage(Resources.l2, scrollBtnRect);
                }
                else
                {
                    gBuffer.Graphics.DrawImage(Resources.l1, scrollBtnRect);
                }
                scrollBtnRect.X = this.Width - 22;
                if (stepUp + showCount < allBarList.Count)
                {
                    gBuffer.Graphics.DrawImage(Resources.r2, scrollBtnRect);
                }
                else
                {
                    gBuffer.Graphics.DrawImage(Resources.r1, scrollBtnRect);
                }
            }


            gBuffer.Render(pe.Graphics);
        }

        /// <summary>
        /// Maps the click to slot x = e.X / pitch, then to list index i = x + stepUp when
        /// scrolling. Example: with pitch 102, a click at X 250 gives x 2. With stepUp 3 that is
        /// allBarList[5], the same tab OnPaint drew in slot 2 (it draws tabs 0, 4, 5, 6).
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Presses in the top 2 px are ignored. The same check is made by the move and
            // double-click handlers.
            if (e.Y > 2)//2 相当于Bar的上边距
            {
                int x = e.X / (currentWidth + btnSpacing);
                int i = x;
                if (isNeedScroll && stepUp != 0)
                {
                    i = i + stepUp;
                }
                // Slots past showCount - 1 are the scroll-button area, or empty space after the
                // last tab when scrolling is off.
                if (x > showCount - 1)
                {
                    //ScrollBar按钮区域
                    if (isNeedScroll)
                    {
                        scrollBtnRect = new Rectangle(this.Width - 44, 2, 22, 22);
                        scrollBtnRect.X = this.Width - 44;
                        if (scrollBtnRect.Contains(e.Location))
                        {
                            // A press on the left button at stepUp 0 still repaints but changes
                            // nothing.
                            if (stepUp > 0)
                            {
                                stepUp--;
                            }
                            Refresh();
                            return;
                        }
                        scrollBtnRect.X = this.Width - 22;
                        // Scrolling right stops once the last tab is in the last slot.
                        if (scrollBtnRect.Contains(e.Location) && stepUp + showCount < allBarList.Count)
                        {
                            stepUp++;
                            Refresh();
                            return;
                        }
                    }
                }
                else
                {
                    // Only X is moved. The width and height of tempRect and closeBtnRect come from
                    // the last OnPaint.
                    tempRect.X = x * (currentWidth + btnSpacing);

                    closeBtnRect.X = tempRect.X + currentWidth - 18;
                    if (x != 0 && closeBtnRect.Contains(e.Location))
                    {
                        // The second press of a double click on a close button is ignored. Without
                        // this, the tab that slid into the slot after the first close would close
                        // as well.
                        if (e.Clicks > 1)
                        {
                            return;
                        }
                        // A slot past the last tab has nothing to close.
                        if ((startIndex + i) >= allBarList.Count)
                        {
                            return;
                        }
                        removedItem = allBarList[startIndex + i];

                        allBarList.RemoveAt(startIndex + i);

                        // Closing a tab left of the selection lowers selectIndex by one, so the
                        // same tab stays selected. Closing the selected tab leaves selectIndex on
                        // the tab that took its place, or on the new last tab. Example: with tabs
                        // 0 to 4, tab 4 selected, closing 2 selects 3 (the same tab); closing 4
                        // itself also gives 3.
                        if (startIndex + i < selectIndex)
                        {
                            selectIndex--;
                        }
                        else if (selectIndex > allBarList.Count - 1)
                        {
                            selectIndex = allBarList.Count - 1;
                        }
                        // CheckShowItem runs before onBarClose, so the layout and stepUp already
                        // fit the shorter list. onBarClose indexes allBarList with selectIndex, so
                        // that index must already be valid here.
                        CheckShowItem();
                        onBarClose(startIndex + i);
                        Refresh();
                        return;
                    }
                    //bar区域
                    if (tempRect.Contains(e.Location))
                    {
                        int realSel = 0;
                        // Slot 0 always means the home tab, because OnPaint draws tab 0 there
                        // whatever stepUp is.
                        if (x == 0)
                        {
                            realSel = 0;
                        }
                        else
                        {
                            if ((startIndex + i) >= allBarList.Count)
                            {
                                return;
                            }

                            realSel = startIndex + i;
                        }

                        if (realSel != selectIndex)
                        {
                            // Leaving the home tab raises KnowledgeCard, and returning to it
                            // raises DefaultKnowledgeCard. Switching between two non-home tabs
                            // raises neither.
                            if (selectIndex == 0) //点击的是个人知识库
                            {
                                EvleVoApplication.Application.OnFullTextViewTypeChange(ViewType.KnowledgeCard);
                            }
                            else if (realSel == 0)
                            {
                                EvleVoApplication.Application.OnFullTextViewTypeChange(ViewType.DefaultKnowledgeCard);
                            }

                            selectIndex = realSel;
                            // onBarClick runs after selectIndex is updated. The page it saves
                            // first belongs to the application's CurrentSelectedOption, not to
                            // this index.
                            onBarClick(selectIndex);
                        }
                        // Repaints even when the tab pressed was already selected.
                        Refresh();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// The last position OnMouseMove handled. It starts at (0, 0), so a first move exactly at
        /// that point is dropped.
        /// </summary>
        Point _lastPoint = new Point();
        /// <summary>
        /// Tracks which slot and which close button are under the pointer and updates the tooltip.
        /// It invalidates only the union of the old and new hovered slots, not the whole control.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // 如果当前鼠标的位置和最后一次的位置相同
            // 那么关闭按钮会出现在两个按钮位置上
            // 这是因为两个按钮都接收到 MouseMove 事件所致
            // 因此必须过滤掉相同地点的鼠标移动事件
            if (_lastPoint.X == e.Location.X && _lastPoint.Y == e.Location.Y)
            {
                return;
            }

            _lastPoint = e.Location;

            bool bMouseOverCloseButton = false;
            bool isReDraw = false;
            if (e.Y > 2)//2 相当于Bar的上边距
            {
                int x = e.X / (currentWidth + btnSpacing);
                int i = x;
                if (isNeedScroll && stepUp != 0)
                {
                    i = i + stepUp;
                }
                if (x <= showCount - 1)
                {
                    tempRect.X = x * (currentWidth + btnSpacing);
                    // The union with preMouseOver makes the slot hovered before repaint without
                    // its hover fill. Example: with width 100 and pitch 102, moving from slot 1 to
                    // slot 2 invalidates X 102 to 304.
                    invalidateRect = Rectangle.Union(tempRect, preMouseOver);
                    if (preMouseOver != tempRect)
                    {
                        isReDraw = true;
                        preMouseOver = tempRect;
                    }
                    closeBtnRect.X = tempRect.X + currentWidth - 18;
                    if (x != 0 && closeBtnRect.Contains(e.Location))
                    {
                        if (mouseOverCloseIndex != (startIndex + i))
                        {
                            isReDraw = true;
                            mouseOverCloseIndex = startIndex + i;
                        }
                        tooltip.SetToolTip(this, "关闭");
                        bMouseOverCloseButton = true;

                    }
                    else
                    {
                        if (mouseOverCloseIndex != -1)
                        {
                            isReDraw = true;
                            mouseOverCloseIndex = -1;
                        }
                    }

                    //bar区域
                    if (tempRect.Contains(e.Location))
                    {
                        if (mouseOverIndex != (startIndex + i))
                        {
                            isReDraw = true;
                            mouseOverIndex = startIndex + i;
                        }
                        //Tooltip
                        if (bMouseOverCloseButton == false && i < allBarList.Count)
                        {
                            // The tooltip shows only the text after the last backslash, so a tab
                            // labelled with a path shows its file name. Text with no backslash is
                            // shown whole, because LastIndexOf returns -1 and Substring(0)
                            // follows.
                            tooltip.SetToolTip(this, allBarList[mouseOverIndex].Text.Substring(allBarList[mouseOverIndex].Text.LastIndexOf('\\') + 1));
                        }
                    }
                    else
                    {
                        if (mouseOverIndex != -1)
                        {
                            isReDraw = true;
                            mouseOverIndex = -1;
                        }
                    }
                    if (isReDraw)
                    {
                        Invalidate(invalidateRect);
                        return;
                    }
                }
                else
                {
                    // Over the scroll area both hover indices are cleared without an Invalidate
                    // here; the next paint picks up the cleared state.
                    mouseOverIndex = -1;
                    mouseOverCloseIndex = -1;
                    //ScrollBar按钮区域
                    if (isNeedScroll)
                    {
                        scrollBtnRect = new Rectangle(this.Width - 44, 2, 22, 22);
                        if (scrollBtnRect.Contains(e.Location))
                        {
                            tooltip.SetToolTip(this, "显示左边隐藏的选项卡");
                        }
                        scrollBtnRect.X = this.Width - 22;
                        if (scrollBtnRect.Contains(e.Location))
                        {
                            tooltip.SetToolTip(this, "显示右边隐藏的选项卡");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears both hover states and repaints the whole control, since the pointer could have
        /// left from any slot.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            mouseOverCloseIndex = -1;
            mouseOverIndex = -1;
            this.Invalidate();
        }

        /// <summary>
        /// Replaces the buffer with one of the new size and disposes the old one. It then
        /// recomputes the layout and sets stepUp so that a selected tab past the window lands in
        /// the last visible slot. Example: showCount 4 and selectIndex 6 give stepUp 3, so tabs 0,
        /// 4, 5 and 6 are shown.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (gContext == null)
            {
                gContext = new BufferedGraphicsContext();
            }
            if (gBuffer != null)
            {
                gBuffer.Dispose();
            }
            gBuffer = gContext.Allocate(CreateGraphics(), new Rectangle(0, 0, this.Width, this.Height));

            CheckShowItem();
            // This overrides the stepUp that CheckShowItem just clamped, and resets it to 0 when
            // the selection already fits.
            if (selectIndex > showCount - 1)
            {
                stepUp = selectIndex - showCount + 1;
            }
            else
            {
                stepUp = 0;
            }

            this.Refresh();
        }

        /// <summary>
        /// Double-clicking the body of any tab except the home tab closes it. The close-button area
        /// is excluded because OnMouseDown handles it. Here selectIndex is only clamped to the new
        /// last index; it is not lowered when a tab to its left closes.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (e.Y > 2)//2 相当于Bar的上边距
            {
                int x = e.X / (currentWidth + btnSpacing);
                int i = x;
                if (isNeedScroll && stepUp != 0)
                {
                    i = i + stepUp;
                }
                if (x <= showCount - 1 && x != 0)
                {
                    tempRect.X = x * (currentWidth + btnSpacing);
                    closeBtnRect.X = tempRect.X + currentWidth - 18;
                    //bar区域
                    if (tempRect.Contains(e.Location) && !closeBtnRect.Contains(e.Location))
                    {

                        if ((startIndex + i) >= allBarList.Count)
                        {
                            return;
                        }
                        removedItem = allBarList[startIndex + i];

                        allBarList.RemoveAt(startIndex + i);

                        // The clamp keeps selectIndex valid for onBarClose, which indexes
                        // allBarList with it.
                        if (selectIndex > allBarList.Count - 1)
                        {
                            selectIndex = allBarList.Count - 1;
                        }
                        CheckShowItem();
                        onBarClose(startIndex + i);
                        Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// FullTextView tabs get the pdf icon and the home tab gets its own icon; every other type
        /// falls back to arrow_down.
        /// </summary>
        private Image GetIconImageByBarType(ViewType barType)
        {
            Image img;
            switch (barType)
            {
                case ViewType.FullTextView:
                    img = Resources.pdf;
                    break;
                case ViewType.HomeView:
                    img = Resources.GoEvleVo_07;
                    break;
                default:
                    img = Resources.arrow_down;
                    break;
            }
            return img;
        }

        /// <summary>
        /// Chooses the tab width and visible count from the tab count and control width, then
        /// clamps stepUp. Example with Width 500, short 100, long 150, spacing 2: five tabs need
        /// 510 &gt; 500, so scrolling is on with showCount (500 - 44) / 102 = 4. Four tabs need 408
        /// at the short width but 608 at the long one, so they use the short width without
        /// scrolling. Three tabs fit at the long width (456).
        /// </summary>
        private void CheckShowItem()
        {
            if (allBarList.Count * (btnWidthShort + btnSpacing) > this.Width)//windows可以显示的内容
            {
                currentWidth = btnWidthShort;
                isNeedScroll = true;
                showCount = (this.Width - 44) / (btnWidthShort + btnSpacing);
            }
            else if (allBarList.Count * (btnWidthLong + btnSpacing) > this.Width)
            {
                currentWidth = btnWidthShort;
                isNeedScroll = false;
                showCount = allBarList.Count;
            }
            else
            {
                currentWidth = btnWidthLong;
                isNeedScroll = false;
                showCount = allBarList.Count;
            }
            // Stops the window from running past the last tab. Example: Count 5, showCount 4 and
            // stepUp 3 give stepUp 1. Without scrolling showCount equals Count, so stepUp becomes
            // 0.
            if (showCount + stepUp > allBarList.Count)
            {
                stepUp = allBarList.Count - showCount;
                if (stepUp < 0)
                {
                    stepUp = 0;
                }
            }
        }

        /// <summary>
        /// Brings the application in line with the tab now selected after a removal. It hides the
        /// bar when only the home tab is left, and saves the reader's notes if the reader still
        /// shows the removed tab's file. It then sets the current view and option and publishes a
        /// bibliography list. Callers must set removedItem and a valid selectIndex first.
        /// </summary>
        private void onBarClose(int index)
        {
            if (allBarList.Count == 1)
            {
                EvleVoApplication.Application.HideTabBar();
            }
            if (removedItem != null)
            {
                if (EvleVoApplication.Application.HomePDFReaderControl.FilePath == removedItem.FullTextPath)
                {
                    //保存当前书的批注信息
                    EvleVoApplication.Application.HomePDFReaderControl.SavaNoteChanges();
                }
            }
            EvleVoApplication.Application.CurrentView = allBarList[selectIndex].BarType;
            EvleVoApplication.Application.CurrentSelectedOption = allBarList[selectIndex];

            List<Bibliography> thelist = new List<Bibliography>();

            // When the newly selected tab has no bibliography, the removed tab's bibliography is
            // published instead.
            if (allBarList[selectIndex].MyBibliography != null)
            {
                thelist.Add(allBarList[selectIndex].MyBibliography);
            }
            else
            {
                thelist.Add(removedItem.MyBibliography);
            }
            EvleVoApplication.Application.OnSelectedBibliographyChange(thelist);
        }

        /// <summary>
        /// Before switching, stores the reader's current page in the previously selected option
        /// when that option is a ScrollBarItem, so that tab keeps its page. It then sets the view
        /// and option for the tab at index. A bibliography change is raised only when the new tab
        /// has a bibliography.
        /// </summary>
        private void onBarClick(int index)
        {
            if (EvleVoApplication.Application.CurrentSelectedOption != null)
            {
                    ScrollBarItem item = EvleVoApplication.Application.CurrentSelectedOption as ScrollBarItem;

                    if (item != null)
                    {
                        item.CurrPageIndex = EvleVoApplication.Application.HomePDFReaderControl.CurPage;
                    }
            }

            EvleVoApplication.Application.CurrentView = allBarList[index].BarType;
            EvleVoApplication.Application.CurrentSelectedOption = allBarList[index];
           
            if (allBarList[index].MyBibliography != null)
            {
                List<Bibliography> thelist = new List<Bibliography>();
                thelist.Add(allBarList[index].MyBibliography);
                EvleVoApplication.Application.OnSelectedBibliographyChange(thelist);
            }
        }

        /// <summary>
        /// Linear search: returns the first tab whose BibId matches, or -1 when none does.
        /// </summary>
        private int FindBib(Guid bibId)
        {
            int returnValue = -1;

            for (int i = 0; i < allBarList.Count; i++)
            {
                if (allBarList[i].BibId == bibId)
                {
                    returnValue = i;
                    break;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// 添加一个Bar
        /// </summary>
        /// <param name="item">Bar Item</param>
        public void AddTabBar(ScrollBarItem item)
        {
            // Fills in default button, icon and close images when the item asks for them. The
            // close images are taken from this control's properties as they are at that moment.
            if (item.UseDefaultImage)
            {
                item.BtnBackImg = Resources.NotSelected;
                item.BtnMouseDownImg = Resources.Selected;
                item.BtnMoveUpImg = Resources.Selected;
                item.BtnMouseSelectImg = Resources.Selected;
                Image img = GetIconImageByBarType(item.BarType);
                item.IcoBackImg = img;
                item.IcoMouseDown = img;
                item.IcoMoveUpImg = img;
                item.IcoMouseSelect = img;
                item.CloMouseBakcImg = Resources.DeleteAll;
                item.CloMouseDownImg = this.closeBtnImage;
                item.CloMoveUp = this.mouseOverCloseBtnImage;
            }
            // Appends the tab, lays out again and selects it. stepUp is not changed here, and no
            // application events are raised; Application_AddView raises those itself.
            allBarList.Add(item);

            CheckShowItem();
            // IndexOf finds the first occurrence of this same object.
            selectIndex = allBarList.IndexOf(item);
            Refresh();
        }

        /// <summary>
        /// 判断电子书是否已打开
        /// </summary>
        /// <param name="fullTextPath">电子书的绝对路径</param>
        /// <returns>true：打开，false：未打开</returns>
        public bool IsFullTextOpened(string fullTextPath)
        {
            // Only FullTextView tabs count, and their paths are compared by exact string equality.
            bool returnValue = false;

            foreach (ScrollBarItem item in allBarList)
            {
                if ((item.BarType == ViewType.FullTextView) && (item.FullTextPath == fullTextPath))
                {
                    returnValue = true;
                    break;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Keeps only the tab at index 0, which the close paths never remove. onBarClose runs only
        /// when a non-home tab was selected, so closing all tabs while on the home tab raises no
        /// view or bibliography change.
        /// </summary>
        public void CloseAllBar()
        {
            removedItem = allBarList[selectIndex];
            ScrollBarItem tempItem = allBarList[0];    //保留 My EvleVo Bar
            allBarList.Clear();
            allBarList.Add(tempItem);

            if (selectIndex != 0)
            {
                selectIndex = 0;
                this.onBarClose(0);
            }
            CheckShowItem();
            this.Refresh();
        }

        /// <summary>
        /// Closes the selected tab unless it is the home tab or out of range. The selection moves
        /// to the tab that took its place, or to the new last tab.
        /// </summary>
        public void DeleteCurrentBar()
        {
            if (selectIndex > 0 && selectIndex < allBarList.Count)
            {
                removedItem = allBarList[selectIndex];
                allBarList.RemoveAt(selectIndex);
                if (selectIndex > allBarList.Count - 1)
                {
                    selectIndex = allBarList.Count - 1;
                }
                CheckShowItem();
                this.onBarClose(selectIndex);
                this.Refresh();
            }
        }

        /// <summary>
        /// Acts only on FullTextView events whose source is a ScrollBarItem with an existing file;
        /// anything else is ignored. Tabs are matched by BibId, so a bibliography already open
        /// reselects its tab instead of adding a second one.
        /// </summary>
        private void Application_AddView(ViewType viewType, object source)
        {
            switch (viewType)
            {
                case ViewType.FullTextView:
                    ScrollBarItem item = source as ScrollBarItem;

                    if (item != null)
                    {
                        if (!File.Exists(item.FullTextPath))
                            return;

                        // The bar is shown when only the home tab exists, that is, when this is
                        // the first document tab.
                        if (allBarList.Count == 1)
                        {
                            EvleVoApplication.Application.ShowTabBar();
                        }

                        int index = FindBib(item.BibId);
                        List<Bibliography> thelist;
                        if (index == -1)
                        {
                            AddTabBar(item);
                            EvleVoApplication.Application.CurrentView = item.BarType;
                            thelist = new List<Bibliography>();
                            thelist.Add(item.MyBibliography);
                            EvleVoApplication.Application.OnSelectedBibliographyChange(thelist);
                        }
                        else
                        {
                            // The reselect path sets selectIndex directly and leaves stepUp as it
                            // is.
                            selectIndex = index;
                            this.Refresh();
                            EvleVoApplication.Application.CurrentView = allBarList[index].BarType;
                            thelist = new List<Bibliography>();
                            thelist.Add(allBarList[index].MyBibliography);
                            EvleVoApplication.Application.OnSelectedBibliographyChange(thelist);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Disposes the components container made in InitializeComponent before the base Control
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        private int btnWidthLong = 150;
        private int btnWidthShort = 100;
        private int btnSpacing = 2;
        /// <summary>
        /// Number of slots drawn, home slot included. When scrolling is off it equals
        /// allBarList.Count.
        /// </summary>
        private int showCount = 1;  //可以显示的Bar个数
        /// <summary>
        /// Starts at the long width; CheckShowItem switches it between btnWidthLong and
        /// btnWidthShort.
        /// </summary>
        private int currentWidth = 150;
        /// <summary>
        /// -1 means nothing is hovered; otherwise this is an allBarList index. mouseOverCloseIndex
        /// below uses the same convention for close buttons.
        /// </summary>
        private int mouseOverIndex = -1;
        private int mouseOverCloseIndex = -1;
        /// <summary>
        /// The slot rectangle hovered last. OnMouseMove unions it with the current slot to build
        /// the invalidate area.
        /// </summary>
        private Rectangle preMouseOver = new Rectangle(0, 0, 0, 0);
        private Pen selectedBorderPen = new Pen(Color.FromArgb(181, 212, 233));
        private Pen borderPen = new Pen(Color.FromArgb(137, 181, 216));
        private Brush selectedBrush = new SolidBrush(Color.FromArgb(237, 244, 250));
        private Brush commonBrush = new SolidBrush(Color.FromArgb(201, 227, 244));
        private Brush mouseOverBrush = new SolidBrush(Color.FromArgb(220, 230, 245));
        private Image defaultBackgroundImage;
        private Image mouseOverBackgroundImage;
        private Image selectedBackgroundImage;
        private Image closeBtnImage;
        private Image mouseOverCloseBtnImage;
        /// <summary>
        /// 自定义tip
        /// </summary>
        private ToolTip tooltip;
        /// <summary>
        /// Sized to the whole control and recreated by OnResize. gContext below is created once and
        /// reused for each allocation.
        /// </summary>
        private BufferedGraphics gBuffer = null;
        private BufferedGraphicsContext gContext = null;
        private List<ScrollBarItem> allBarList;
        /// <summary>
        /// 被移除的Item
        /// </summary>
        private ScrollBarItem removedItem;
        /// <summary>
        /// Offset added to every index derived from a slot, and the first index in OnPaint's loop.
        /// </summary>
        private int startIndex;
        /// <summary>
        /// Set by CheckShowItem when the tabs do not fit even at the short width. It turns on the
        /// home-plus-window layout and the scroll buttons.
        /// </summary>
        private bool isNeedScroll;
        /// <summary>
        /// Index into allBarList. It starts at 0, the home tab, and every path that shrinks the
        /// list keeps it at or below the last index.
        /// </summary>
        private int selectIndex;
        /// <summary>
        /// 滚动多少Item
        /// </summary>
        private int stepUp;
        private Rectangle invalidateRect;
        /// <summary>
        /// Scratch rectangle shared by paint and mouse code. OnPaint gives it width currentWidth
        /// and full height, and the mouse handlers only move its X to the slot being tested.
        /// </summary>
        private Rectangle tempRect;
        /// <summary>
        /// A 16 x 16 rectangle, vertically centred and inset 2 px from a tab's right edge. It is
        /// positioned the same way when painting and when hit testing.
        /// </summary>
        private Rectangle closeBtnRect;
        /// <summary>
        /// OnPaint draws the buttons 24 px tall from Y 0, while the mouse handlers test a 22 x 22
        /// rectangle from Y 2.
        /// </summary>
        private Rectangle scrollBtnRect;
        private System.ComponentModel.IContainer components;
    }
}
