// Stand-in for the Office shared library (office.dll, Microsoft.Office.Core): the ribbon callbacks' types and Word 2003 command bars, kept in memory.
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    public interface IRibbonControl
    {
        string Id { get; }
    }

    public interface IRibbonUI
    {
        void Invalidate();
        void InvalidateControl(string ControlID);
    }

    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }

    public enum MsoControlType { msoControlButton = 1, msoControlComboBox = 4 }
    public enum MsoButtonStyle { msoButtonIcon = 1 }
    public enum MsoComboStyle { msoComboNormal = 0, msoComboLabel = 1 }
    public enum MsoBarPosition { msoBarLeft = 0, msoBarTop = 1, msoBarRight = 2, msoBarBottom = 3, msoBarFloating = 4 }
    public enum MsoBarProtection { msoBarNoProtection = 0 }

    public interface _CommandBars
    {
        CommandBar Add(object Name, object Position, object MenuBar, object Temporary);
    }

    /// <summary>The host's command bars: Add makes a bar (or returns the one of that name).</summary>
    public class CommandBars : _CommandBars
    {
        readonly List<CommandBar> bars = new List<CommandBar>();

        public CommandBar Add(object Name, object Position, object MenuBar, object Temporary)
        {
            string name = Name as string ?? "Custom " + (bars.Count + 1);
            // A name already in use gives back that bar here, where Office raises an error
            // instead.
            CommandBar bar = bars.Find(b => b.Name == name);
            if (bar == null)
            {
                bar = new CommandBar { Name = name, Position = Position is MsoBarPosition ? (MsoBarPosition)Position : MsoBarPosition.msoBarFloating };
                bars.Add(bar);
            }
            return bar;
        }
    }

    public class CommandBar
    {
        public string Name { get; set; }
        public MsoBarPosition Position { get; set; }
        public bool Visible { get; set; }
        public MsoBarProtection Protection { get; set; }
        public CommandBarControls Controls { get; } = new CommandBarControls();
    }

    public class CommandBarControls : List<CommandBarControl>
    {
        /// <summary>Adds a button or a combo box to the bar and returns it.</summary>
        public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
        {
            // Any type but the combo box gives a button, and Id, Parameter and Temporary are
            // ignored; Office builds the type asked for.
            CommandBarControl control = Type is MsoControlType && (MsoControlType)Type == MsoControlType.msoControlComboBox
                ? new CommandBarComboBox() : new CommandBarButton();
            if (Before is int && (int)Before >= 1 && (int)Before <= Count) Insert((int)Before - 1, control); else Add(control);
            return control;
        }
    }

    public class CommandBarControl
    {
        public string Caption { get; set; }
        public string TooltipText { get; set; }
        public string Tag { get; set; }
        public bool Visible { get; set; }
        public int Width { get; set; }
    }

    public class CommandBarButton : CommandBarControl
    {
        public MsoButtonStyle Style { get; set; }
        /// <summary>The face pasted from the clipboard's picture.</summary>
        public System.Drawing.Image Picture { get; set; }

        public void PasteFace()
        {
            // The clipboard image is only stored; in Office, PasteFace sets the button face, and
            // Picture there is an IPictureDisp.
            Picture = System.Windows.Forms.Clipboard.GetImage();
        }
    }

    public class CommandBarComboBox : CommandBarControl
    {
        public string Text { get; set; }
        public MsoComboStyle Style { get; set; }
    }
}
