/*
 * Picks the citation manager for the current note mode. If no mode is passed, it reads the global
 * footnote flag. True gives the footnote manager and false the endnote manager, with a separate
 * factory for Word and for WPS.
 */
namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// 文献引用处理基类工厂
    /// </summary>
    public class BibliographyFactory
    {
        /// <summary>
        /// 创建一个文献引用处理对象
        /// </summary>
        /// <param name="isFootNote"></param>
        /// <returns></returns>
        public static AbstractBibliographyManage CreateBibliographyManageInstance(bool? isFootNote = null)
        {
            // 如果没有传递是否是脚注模式，则调用global的静态字段
            if (isFootNote == null) isFootNote = Globals.IsFootNote;
            if (isFootNote.Value)
            {
                // 脚注按序制
                return new FootNoteBibliographyManage();
            }
            else
            {
                // 尾注按引用次序
                return new BibliographyManage();
            }
        }

        /// <summary>
        /// WPS version of the method above. When no mode is passed it reads WpsGlobals.IsFootNote
        /// instead of Globals.IsFootNote, so each host follows its own flag.
        /// </summary>
        public static WpsBibliographyManageAbstract CreateBibliographyManageInstanceForWps(bool? isFootNote = null)
        {
            // 如果没有传递是否是脚注模式，则调用global的静态字段
            if (isFootNote == null)
            {
                isFootNote = WpsGlobals.IsFootNote;
            }
            if (isFootNote.Value)
            {
                // 脚注按序制
                return new WpsFootNoteBibliographyManage();
            }
            else
            {
                // 尾注按引用次序
                return new WpsBibliographyManage();
            }
        }
    }
}
