/*
 * Tiles one image repeatedly across a new bitmap of a given size to produce a background.
 */
using System.Drawing;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// 图片处理工具类
    /// </summary>
    public class ImageTools
    {
        /// <summary>
        /// 创建一个指定宽度，高度的背景图
        /// </summary>
        /// <param name="souces">重复的背景图</param>
        /// <param name="width"></param>
        /// <param name="heigth"></param>
        /// <returns></returns>
        public static Image DrawNewImage(Image souces, int width, int heigth)
        {
            Image result = new Bitmap(width, heigth);

            using (Graphics gra = Graphics.FromImage(result))
            {
                // Rows start at y = 0 and step by the source height; columns step by the source
                // width. Tiles at the right and bottom edges are clipped. Example: width 100 with
                // a 30-pixel-wide source draws at x = 0, 30, 60 and 90.
                for (int i = 0; i < result.Height; i += souces.Height)
                {
                    for (int m = 0; m < result.Width; m += souces.Width)

                    {
                        gra.DrawImage(souces, new Point(m, i));
                    }
                }
            }
            return result;
        }
    }
}
