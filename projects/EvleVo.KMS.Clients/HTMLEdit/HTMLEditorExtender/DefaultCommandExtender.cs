/*
 * Runs MSHTML editing commands against the editor core's document by calling execCommand on it as
 * a DispHTMLDocument. Six pairs of typed SendCommand overloads, one pair per command enum, turn
 * the enum value into its name and send it either with no value or with a caller-given value,
 * always with the user-interface flag off. A string-based overload lets the caller name the
 * command, choose whether a dialog may show and pass an optional value. HTMLEditorCore must be set
 * first, each call reads BaseHTMLDocument at call time, and any exception becomes a false result.
 */
using System;
using MSHTML;

namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorExtender
{
    /// <summary>
    /// Default Command Impl Class
    /// 
    /// 实现HTML Document Command
    /// </summary>
    public class DefaultCommandExtender : HTMLEditorInterface.IHTMLEditorCoreCommandExtender, HTMLEditorInterface.IHTMLEditorCoreExtender
    {
        #region IHTMLEditorCoreCommandExtender Members

        /// <summary>
        /// command.ToString() yields the enum member name, so each member must be spelled exactly
        /// like the MSHTML command identifier; a member named Bold would send "Bold". Missing.Value
        /// fills the COM optional value argument as if it were omitted. If BaseHTMLDocument is not
        /// a DispHTMLDocument the cast gives null, the call throws, and the catch turns that into
        /// false.
        /// </summary>
        public bool SendCommand(HTMLEditorCommon.Command_Html command)
        {
            try
            {
                return (this.HTMLEditorCore.BaseHTMLDocument as DispHTMLDocument).execCommand(command.ToString(), false, System.Reflection.Missing.Value);
            }
            catch (Exception e)
            {

            }
            return false;
        }

        /// <summary>
        /// Same path as the Command_Html overload; only the enum type differs, as in the overloads
        /// that follow.
        /// </summary>
        public bool SendCommand(HTMLEditorCommon.Command_Zoom command)
        {
            try
            {
                return (this.HTMLEditorCore.BaseHTMLDocument as DispHTMLDocument).execCommand(command.ToString(), false, System.Reflection.Missing.Value);
            }
            catch (Exception e)
            {

            }
            return false;
        }

        public bool SendCommand(HTMLEditorCommon.Command_Text command)
        {
            try
            {
                return (this.HTMLEditorCore.BaseHTMLDocument as DispHTMLDocument).execCommand(command.ToString(), false, System.Reflection.Missing.Value);
            }
            catch (Exception e)
            {

            }
            return false;
        }

        public bool SendCommand(HTMLEditorCommon.Command_View command)
        {
            try
            {
                return (this.HTMLEditorCore.BaseHTMLDocument as DispHTMLDocument).execCommand(command.ToString(), false, System.Reflection.Missing.Value);
            }
            catch (Exception e)
            {

            }
            return false;
        }

        public bool SendCommand(HTMLEditorCommon.Command_Editing command)
        {
            try
            {
                return (this.HTMLEditorCore.BaseHTMLDocument as DispHTMLDocument).execCommand(command.ToString(), false, System.Reflection.Missing.Value);
            }
            catch (Exception e)
            {

            }
            return false;
        }

        public bool SendCommand(HTMLEditorCommon.Command_Standard command)
        {
            try
            {
                return (this.HTMLEditorCore.BaseHTMLDocument as DispHTMLDocument).execCommand(command.ToString(), false, System.Reflection.Missing.Value);
            }
            catch (Exception e)
            {

            }
            return false;
        }

        /// <summary>
        /// The value-carrying forms pass cmdValue straight through, null included, unlike the
        /// string overload below, which swaps null for Missing.Value.
        /// </summary>
        public bool SendCommand(HTMLEditorCommon.Command_Html command, object cmdValue)
        {
            try
            {
                return (this.HTMLEditorCore.BaseHTMLDocument as DispHTMLDocument).execCommand(command.ToString(), false, cmdValue);
            }
            catch (Exception e)
            {

            }
            return false;
        }

        public bool SendCommand(HTMLEditorCommon.Command_Zoom command, object cmdValue)
        {
            try
            {
                return (this.HTMLEditorCore.BaseHTMLDocument as DispHTMLDocument).execCommand(command.ToString(), false, cmdValue);
            }
            catch (Exception e)
            {

            }
            return false;
        }

        public bool SendCommand(HTMLEditorCommon.Command_Text command, object cmdValue)
        {
            try
            {
                return (this.HTMLEditorCore.BaseHTMLDocument as DispHTMLDocument).execCommand(command.ToString(), false, cmdValue);
            }
            catch (Exception e)
            {

            }
            return false;
        }

        public bool SendCommand(HTMLEditorCommon.Command_View command, object cmdValue)
        {
            try
            {
                return (this.HTMLEditorCore.BaseHTMLDocument as DispHTMLDocument).execCommand(command.ToString(), false, cmdValue);
            }
            catch (Exception e)
            {

            }
            return false;
        }

        public bool SendCommand(HTMLEditorCommon.Command_Editing command, object cmdValue)
        {
            try
            {
                return (this.HTMLEditorCore.BaseHTMLDocument as DispHTMLDocument).execCommand(command.ToString(), false, cmdValue);
            }
            catch (Exception e)
            {

            }
            return false;
        }

        public bool SendCommand(HTMLEditorCommon.Command_Standard command, object cmdValue)
        {
            try
            {
                return (this.HTMLEditorCore.BaseHTMLDocument as DispHTMLDocument).execCommand(command.ToString(), false, cmdValue);
            }
            catch (Exception e)
            {

            }
            return false;
        }

        #endregion

        #region IHTMLEditorCoreExtender Members

        /// <summary>
        /// Get or set the HTML Editor core 
        /// </summary>
        public HTMLEditorInterface.IHTMLEditorCore HTMLEditorCore
        {
            get
            {
                return _HTMLEditorCore;
            }
            set
            {
                _HTMLEditorCore = value;
            }
        }
        HTMLEditorInterface.IHTMLEditorCore _HTMLEditorCore;

        #endregion

        

        #region ExtendInterface For UIView

        /// <summary>
        /// Lets callers send any command string outside the typed enums; showDiag goes to
        /// execCommand's showUI argument, so true may let MSHTML show its own dialog for commands
        /// that have one.
        /// </summary>
        public bool SendCommand(string command, bool showDiag, object cmdValue)
        {
            bool result = false;
            try
            {
                // A null value is sent as Missing.Value so the command receives no argument rather
                // than a null one.
                if (cmdValue == null)
                {
                    result =  (this.HTMLEditorCore.BaseHTMLDocument as DispHTMLDocument).execCommand(command, showDiag, System.Reflection.Missing.Value);
                }
                else
                {
                    result = (this.HTMLEditorCore.BaseHTMLDocument as DispHTMLDocument).execCommand(command, showDiag, cmdValue);
                }
            }
            catch (Exception e)
            {
                // Any failure, including an unset core or a document of another type, leaves the
                // result false instead of reaching the caller.
                result = false;
            }
            return result;
        }

        #endregion

    }
}
