/*
 * Declares an extender that is bound to an editor core through the inherited HTMLEditorCore
 * property and dispatches editor commands. Commands come from six command enumerations, each with
 * or without a value. A further overload takes a command by name with a dialog flag. Every
 * overload reports success as a bool.
 */
using EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon;

namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorInterface
{
    public interface IHTMLEditorCoreCommandExtender :
        IHTMLEditorCoreExtender
    {
        bool SendCommand(Command_Html command);

        bool SendCommand(Command_Zoom command);

        bool SendCommand(Command_Text command);

        bool SendCommand(Command_View command);

        bool SendCommand(Command_Editing command);

        bool SendCommand(Command_Standard command);

        bool SendCommand(Command_Html command, object cmdValue);

        bool SendCommand(Command_Zoom command, object cmdValue);

        bool SendCommand(Command_Text command, object cmdValue);

        bool SendCommand(Command_View command, object cmdValue);

        bool SendCommand(Command_Editing command, object cmdValue);

        bool SendCommand(Command_Standard command, object cmdValue);

        bool SendCommand(string command, bool showDiag, object cmdValue);
    }
}
