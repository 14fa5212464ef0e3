/*
 * Reads, writes and queries note templates in the current user's local store through one static
 * data object. Lookup by int id goes through a Guid built from the id, while deletion by int
 * passes the int as it is. GetNewId hands out ids from 10001 upward, above any existing id. The
 * query methods filter on IsUsed (1 or 0) and sort by a field name the caller supplies, descending
 * or ascending.
 */
using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Clients.Business
{
    public class NoteTemplateBLL
    {

        /// <summary>
        /// 通过Id获取笔述模板实体
        /// </summary>
        /// <param name="itemId">一个笔述ID</param>
        /// <returns>返回一个笔述模板实体</returns>
        public NoteTemplate GetTemplateById(int itemId)
        {
            // The int id is turned into a Guid first; an id that cannot be converted becomes
            // Guid.Empty.
            return noteDAL.SelectItemByItemId(IntToGuid(itemId));
        }

        /// <summary>
        ///新建一个笔述模板
        /// </summary>
        /// <param name="item">一个笔述模板实体</param>
        public void CreateTemplate(NoteTemplate item)
        {
            noteDAL.Insert(item);
        }
        /// <summary>
        /// 修改一个笔述模板
        /// </summary>
        /// <param name="item">一个笔述模板实体</param>
        public void Update(NoteTemplate item)
        {
            noteDAL.Update(item);
        }

        /// <summary>
        /// 通过Id删除该笔述模板
        /// </summary>
        /// <param name="itemId">一个笔述模板的ID</param>
        public void Delete(int itemId)
        {
            // The int is passed straight to the data object, with no Guid conversion.
            noteDAL.Delete(itemId);
        }

        /// <summary>
        /// 通过Guid删除该笔述模板
        /// </summary>
        /// <param name="itemId">一个笔述模板的ID</param>
        public void Delete(Guid itemId)
        {
            noteDAL.Delete(itemId);
        }

        /// <summary>
        /// 获取本地所有笔述模板的实体集合
        /// </summary>
        /// <returns>本地所有笔述模板的实体集合</returns>
        public List<NoteTemplate> GetAllNoteTemplates()
        {
            // An empty QueryTerms and a default SortOrder select every stored template.
            return noteDAL.SelectItemSetByQueryTerms(new QueryTerms(), new SortOrder());
        }

        /// <summary>
        /// 判断一个笔述模板是否已经在列表中存在
        /// </summary>
        /// <param name="title">一个笔述模板名字</param>
        /// <returns>已经存在返回true,不存在返回false</returns>
        public bool isCopy(string title)
        {
            // Loads every template on each call, then compares trimmed titles by exact,
            // case-sensitive equality. A null title or null argument throws
            // NullReferenceException.
            List<NoteTemplate> l = GetAllNoteTemplates();
            foreach (NoteTemplate nt in l)
            {
                if (title.Trim() == nt.Title.Trim())
                    return true;
            }
            return false;

        }

        /// <summary>
        /// 获取一个用户标识笔述模板的起始ID
        /// </summary>
        /// <returns>返回用户标识笔述模板的Id</returns>
        public int GetNewId()
        {
            // Sorting by Id in descending order puts the largest id at index 0.
            SortOrder ord = new SortOrder(new SortField(typeof(NoteTemplate), "Id", SortDirection.Descending));
            List<NoteTemplate> s = noteDAL.SelectItemSetByQueryTerms(new QueryTerms(), ord);
            // Examples: no templates gives 10001; a largest id of 500 gives 10001; a largest id of
            // 10005 gives 10006.
            if (s.Count < 1)
            {
                return 10001;
            }
            if (s[0].Id <= 10000)
            {
                return 10001;
            }
            else
            {
                return s[0].Id + 1;
            }

        }

        /// <summary>
        /// 获取所有笔述模板的集合按照修改时间排序
        /// </summary>
        /// <returns>笔述模板的集合</returns>
        public List<NoteTemplate> GetAllNoteTemplatesOrder()
        {
            SortOrder ord = new SortOrder(new SortField(typeof(NoteTemplate), "ModifyDate", SortDirection.Descending));
            return noteDAL.SelectItemSetByQueryTerms(new QueryTerms(), ord);
        }

        /// <summary>
        /// 获取已经使用的笔述模板集合按照某一属性进行排序
        /// </summary>
        /// <param name="OrderName">排序follow的属性名字(如：类型:Type、模板名：Name..)</param>
        /// <returns>已使用的笔述模板集合</returns>
        public List<NoteTemplate> GetAllNoteTemplatesUsedOrder(string OrderName)
        {
            QueryTerms qTerms = new QueryTerms(new Term(typeof(NoteTemplate), "IsUsed", 1, MatchMode.Equals));
            // OrderName is used as the sort field name and the order is always descending. An
            // unknown name is left to the data object to handle.
            SortOrder so = new SortOrder(new SortField(typeof(NoteTemplate), OrderName, SortDirection.Descending));
            return noteDAL.SelectItemSetByQueryTerms(qTerms, so);
        }

        /// <summary>
        /// 获取已经使用的笔述模板集合按照某一属性进行排序
        /// </summary>
        /// <param name="OrderName">排序follow的属性名字(如：类型:Type、模板名：Name..;时间：ModifyDate)</param>
        /// <param name="ShunXu">true：降序；false：升序</param>
        /// <returns>已使用的笔述模板集合</returns>
        public List<NoteTemplate> GetAllNoteTemplatesUsedOrder(string OrderName, bool ShunXu)
        {
            QueryTerms qTerms = new QueryTerms(new Term(typeof(NoteTemplate), "IsUsed", 1, MatchMode.Equals));
            SortOrder so = null;
            // ShunXu true means descending and false means ascending.
            if (ShunXu)
            {
                so = new SortOrder(new SortField(typeof(NoteTemplate), OrderName, SortDirection.Descending));
            }
            else
            {
                so = new SortOrder(new SortField(typeof(NoteTemplate), OrderName, SortDirection.Ascending));
            }
            return noteDAL.SelectItemSetByQueryTerms(qTerms, so);
        }


        /// <summary>
        /// 获取未使用的笔述模板集合按照某一属性进行排序
        /// </summary>
        /// <param name="OrderName">排序follow的属性名字(如：类型:Type、模板名：Name..;时间：ModifyDate)</param>
        /// <param name="ShunXu">true：降序；false：升序</param>
        /// <returns>未使用的笔述模板集合</returns>
        public List<NoteTemplate> GetAllNoteTemplatesNotUsedOrder(string OrderName, bool ShunXu)
        {
            // IsUsed 0 selects unused templates, as opposed to the 1 used by the methods above.
            QueryTerms qTerms = new QueryTerms(new Term(typeof(NoteTemplate), "IsUsed", 0, MatchMode.Equals));
            SortOrder so = null;
            if (ShunXu)
            {
                so = new SortOrder(new SortField(typeof(NoteTemplate), OrderName, SortDirection.Descending));
            }
            else
            {
                so = new SortOrder(new SortField(typeof(NoteTemplate), OrderName, SortDirection.Ascending));
            }
            return noteDAL.SelectItemSetByQueryTerms(qTerms, so);
        }

        /// <summary>
        /// 通过itemid获取guid
        /// </summary>
        /// <param name="itemId">笔述模板ID</param>
        /// <returns>笔述模板Guid</returns>
        private Guid IntToGuid(int itemId)
        {
            try
            {
                // The id is left-padded with zeros to 12 digits and placed in the last Guid group;
                // for example, 42 becomes 00000000-0000-0000-0000-000000000042.
                string Gu = "00000000-0000-0000-0000-";
                int l = itemId.ToString().Length;
                for (int i = 0; i < 12 - l; i++)
                {
                    Gu = Gu + "0";
                }
                Gu = Gu + itemId;
                return new Guid(Gu);
            }
            catch
            {
                return Guid.Empty;
            }
        }
        #region 私有变量

        /// <summary>
        /// 笔述模板数据源对象
        /// </summary>
        private static PhysicalData<NoteTemplate> noteDAL = PhysicalData<NoteTemplate>.GetInstance(UserContext.Current.UserId);
        #endregion
    }
}
