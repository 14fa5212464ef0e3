using System.Drawing;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 简单容器接口
    /// </summary>
    public interface IMyPictureBoxContainer
    {
        /// <summary>
        /// 容器的背景图像
        /// </summary>
        Bitmap BackImage { get; }

        /// <summary>
        /// 容器的绘图图层
        /// </summary>
        Graphics Graphic { get; }

        /// <summary>
        /// 重绘容器
        /// </summary>
        void ReDraw();

        /// <summary>
        /// 刷新容器
        /// </summary>
        void Refresh();
    }
}
