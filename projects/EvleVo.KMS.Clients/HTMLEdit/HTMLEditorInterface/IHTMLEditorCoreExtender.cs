/*
 * Base contract that gives each editor extender a settable reference to its editor core.
 */
namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorInterface
{
    public interface IHTMLEditorCoreExtender
    {
        IHTMLEditorCore HTMLEditorCore { get; set; }
    }
}
