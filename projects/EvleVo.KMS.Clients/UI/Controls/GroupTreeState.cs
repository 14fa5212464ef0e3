/*
 * Numbered modes for a group tree: all nodes, a single folder kind, or folders only.
 */
namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 接受文件方式
    /// </summary>
    public  enum GroupTreeState
    {
        AllNode=0,
        BibFolder=1,
        FileFolder=2,
        CardFolder=3,
        OnlyFolder=4
    }
}
