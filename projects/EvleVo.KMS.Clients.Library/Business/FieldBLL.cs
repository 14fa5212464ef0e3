/*
 * Field data access for the current user. GetFields reads every field. GetParentFields and
 * GetChildrenFields filter on ParentId, with the empty Guid marking a top-level field. Create and
 * Update check for a null object or an empty name before writing.
 */
using System;
using System.Collections.Generic;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Clients.Business
{
    public class FieldBLL
    {
        /// <summary>
        /// A single shared store, bound to the user id current when the class is first used.
        /// </summary>
        private static PhysicalData<Field> fieldDAL = PhysicalData<Field>.GetInstance(UserContext.Current.UserId);

        /// <summary>
        /// 获取所有的字段
        /// </summary>
        /// <returns></returns>
        public List<Field> GetFields()
        {
            return fieldDAL.SelectItemSetByQueryTerms(new QueryTerms(), new SortOrder());
        }

        public Field GetField(Guid fieldId)
        {
            return fieldDAL.SelectItemByItemId(fieldId);
        }

        /// <summary>
        /// 获取父字段信息
        /// </summary>
        /// <returns></returns>
        public List<Field> GetParentFields()
        {
            // Top-level fields are the ones whose ParentId equals the empty Guid.
            QueryTerms terms = new QueryTerms(new Term(typeof(Field), "ParentId", "00000000-0000-0000-0000-000000000000", MatchMode.Equals));
            return fieldDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
        }

        /// <summary>
        /// 获取子字段信息
        /// </summary>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public List<Field> GetChildrenFields(Guid parentId)
        {
            QueryTerms terms = new QueryTerms(new Term(typeof(Field), "ParentId", parentId, MatchMode.Equals));
            return fieldDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
        }

        /// <summary>
        /// 增加Field
        /// </summary>
        /// <param name="field"></param>
        public void Create(Field field)
        {
            // A null field is reported as "field", and an empty name as "fieldname".
            if (field == null)
                throw new ArgumentNullException("field");
            else if (string.IsNullOrEmpty(field.Name))
                throw new ArgumentNullException("fieldname");
            // If a field with this FieldId already exists, Create does nothing and reports
            // nothing.
            if (fieldDAL.SelectItemByItemId(field.FieldId) == null)
                fieldDAL.Insert(field);
        }

        /// <summary>
        /// 更新Field
        /// </summary>
        /// <param name="field"></param>
        public void Update(Field field)
        {
            if (field == null)
                throw new ArgumentNullException("field");
            else if (string.IsNullOrEmpty(field.Name))
                throw new ArgumentNullException("fieldname");
            // Unlike Create, there is no existence check here before writing.
            fieldDAL.Update(field);
        }
    }
}
