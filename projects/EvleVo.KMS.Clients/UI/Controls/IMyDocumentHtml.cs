using System.Runtime.InteropServices;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 完成文档事件
    /// </summary>
    [ComVisible(true)]
    public interface IMyDocumentHtml
    {
        /// <summary>
        /// 编辑笔记
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="obj"></param>
        void EditNote(object sender, object obj);

        /// <summary>
        /// 删除笔记
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="obj"></param>
        void DelNote(object sender, object obj);

        /// <summary>
        /// 查看笔记
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="obj"></param>
        void SeeNote(object sender, object obj);

        /// <summary>
        /// 查看全文
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="obj"></param>
        void OpenFullNote(object sender, object obj);
    }
}
