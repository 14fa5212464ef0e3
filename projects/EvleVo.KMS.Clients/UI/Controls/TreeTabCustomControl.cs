/*
 * Implements a tab strip. Buttons holds MyButton items, each with an inner control, and setting
 * SelectButtonIndex moves the selected button's inner control into a fill panel. Padding reserves
 * room for the buttons so the panel does not cover them. On paint each button gets its rectangle
 * and a shared Graphics through ReInit, mouse moves update hover flags and repaint only changed
 * rectangles, and clicks select a button and raise ButtonClick. SetPadding runs only in the
 * constructor, the DisplayAlignment setter and the SelectButtonIndex setter, so buttons added
 * later are reserved for only after one of those setters runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// A tab strip of MyButtons: the buttons are drawn along the top or the bottom, and the inner
    /// control of the selected button fills the rest of the control.
    /// </summary>
    public class TreeTabCustomControl : UserControl
    {
        /// <summary>
        /// -1 means no button is selected until the index is first set.
        /// </summary>
        private int selectButtonIndex = -1;
        private readonly Panel content = new Panel { Dock = DockStyle.Fill };

        public TreeTabCustomControl()
        {
            Buttons = new List<MyButton>();
            ButtonWidth = 57;
            ButtonHeight = 23;
            DisplayAlignment = TabAlignment.Top;
            Controls.Add(content);
            // Buttons is still empty here, so bottom alignment would reserve just one row.
            SetPadding();
        }

        public event SelectButtonIndexChange OnSelectIndexChange;

        public event ButtonClickHandle ButtonClick;

        public List<MyButton> Buttons { get; private set; }

        public int ButtonWidth { get; set; }

        public int ButtonHeight { get; set; }

        private TabAlignment displayAlignment;

        public TabAlignment DisplayAlignment
        {
            get { return displayAlignment; }
            set { displayAlignment = value; SetPadding(); Invalidate(); }
        }

        public MyButton MouseOnButton { get; set; }

        public int MouseOnButtonIndex { get; set; }

        public MyButton SelectButton { get; set; }

        /// <summary>Selecting a button shows its inner control and raises OnSelectIndexChange.</summary>
        public int SelectButtonIndex
        {
            get { return selectButtonIndex; }
            set
            {
                int old = selectButtonIndex;
                // Padding is refreshed from the current button count, so four bottom buttons of
                // height 26 reserve 104 pixels.
                SetPadding();
                selectButtonIndex = value;
                // An out-of-range value, including -1, leaves no button selected and the panel
                // empty, but it is still stored and reported to the event.
                SelectButton = value >= 0 && value < Buttons.Count ? Buttons[value] : null;
                for (int i = 0; i < Buttons.Count; i++)
                    Buttons[i].Selected = i == value;
                // Clearing detaches the previous inner control so only one is shown at a time;
                // Clear does not dispose the controls it removes.
                content.Controls.Clear();
                if (SelectButton != null && SelectButton.InnerControl != null)
                {
                    SelectButton.InnerControl.Dock = DockStyle.Fill;
                    content.Controls.Add(SelectButton.InnerControl);
                }
                Invalidate();
                // Handlers get the new index, then the old one, and the event fires even when the
                // value did not change.
                if (OnSelectIndexChange != null)
                    OnSelectIndexChange(value, old);
            }
        }

        private void SetPadding()
        {
            if (content == null)
                return;
            // Bottom-aligned buttons are stacked, one full-width row each, under the content.
            Padding = DisplayAlignment == TabAlignment.Bottom ? new Padding(0, 0, 0, ButtonHeight * Math.Max(1, Buttons.Count)) : new Padding(0, ButtonHeight, 0, 0);
        }

        private Rectangle ButtonRectangle(int index)
        {
            // Bottom-aligned buttons are full-width rows counted up from the bottom edge. With 4
            // buttons of height 26 in a 400-high control, index 0 is at y 296 and index 3 at y
            // 374. Top-aligned buttons sit side by side, so index 2 starts at x 114 when the width
            // is 57.
            if (DisplayAlignment == TabAlignment.Bottom)
                return new Rectangle(0, Height - (Buttons.Count - index) * ButtonHeight, Width, ButtonHeight);
            return new Rectangle(index * ButtonWidth, 0, ButtonWidth, ButtonHeight);
        }

        /// <summary>
        /// Returns the first button whose rectangle holds the point, or -1 when none does.
        /// </summary>
        private int ButtonAt(Point p)
        {
            for (int i = 0; i < Buttons.Count; i++)
                if (ButtonRectangle(i).Contains(p))
                    return i;
            return -1;
        }

        /// <summary>The buttons keep the Graphics they are given and draw on it when hovered or selected, so it must outlive the paint.</summary>
        private Graphics buttonGraphics;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The earlier Graphics is disposed before it is replaced, so only one is held at a
            // time.
            if (buttonGraphics != null)
                buttonGraphics.Dispose();
            buttonGraphics = CreateGraphics();
            for (int i = 0; i < Buttons.Count; i++)
                Buttons[i].ReInit(this, ButtonRectangle(i), buttonGraphics);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int index = ButtonAt(e.Location);
            MouseOnButtonIndex = index;
            MouseOnButton = index >= 0 ? Buttons[index] : null;
            for (int i = 0; i < Buttons.Count; i++)
            {
                bool on = i == index;
                // Only buttons whose hover state changed are invalidated, so moving within one
                // button repaints nothing.
                if (Buttons[i].MouseOn != on)
                {
                    Buttons[i].MouseOn = on;
                    Invalidate(ButtonRectangle(i));
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int index = ButtonAt(e.Location);
            if (index < 0)
                return;
            // Clicking the already selected button does not reselect it, but ButtonClick is raised
            // for every click on any button.
            if (index != SelectButtonIndex)
                SelectButtonIndex = index;
            if (ButtonClick != null)
                ButtonClick(index);
        }
    }
}
