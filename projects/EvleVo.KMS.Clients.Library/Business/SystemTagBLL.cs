/*
 * Keeps the system tag records of a group in line with a list of tag names, and reads those
 * records back. AddSystagByTags first deletes the group's current system tags, then gives each
 * name a tag id: an existing bibliography tag's id, or a new one that is inserted. The data-access
 * objects are static and bound to UserContext.Current.UserId when the type is first used, so a
 * user context must be set before any member here is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvleVo.KMS.Clients;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 用来同步系统Tag
    /// </summary>
  public class SystemTagBLL
    { 
        /// <summary>
        /// 获取所有群组系统
        /// </summary>
        /// <returns></returns>
        public List<SystemTag> GetSystemTag()
        {
            // An empty QueryTerms applies no filter, so every system tag is returned, ordered by
            // TagId ascending.
            QueryTerms terms = new QueryTerms();
            SortOrder order = new SortOrder(new SortField(typeof(SystemTag), "TagId", SortDirection.Ascending));
            return bibTagDAL.SelectItemSetByQueryTerms(terms, order);
        }
        /// <summary>
        /// Created once per process from the user id current at type initialisation; later user
        /// changes do not rebind it.
        /// </summary>
        private static PhysicalData<SystemTag> bibTagDAL = PhysicalData<SystemTag>.GetInstance(UserContext.Current.UserId);
        private static RelationshipData<BibliographyXBibTag> bibliographyXTagDAL = RelationshipData<BibliographyXBibTag>.GetInstance(UserContext.Current.UserId);
        private static GroupInfoBLL groupInfoBll=new GroupInfoBLL();
        /// <summary>
        /// 添加系统Tag（不存在）
        /// </summary>
        /// <param name="tag"></param>
        private static void AddSystag(SystemTag tag)
        {
            // Insert only when no row with this TagId exists. If the tag list names the same
            // existing tag twice, the second SystemTag is skipped here.
            if (GetSystagByTagID(tag.TagId).Count <= 0)
            {                
                bibTagDAL.Insert(tag);
            }
        }
        /// <summary>
        /// 删除系统Tag
        /// </summary>
        /// <param name="tagID"></param>
         public static void RemoveSystag(Guid tagID)
         {
             bibTagDAL.Delete(tagID);
         }

        /// <summary>
        /// 添加系统标签
        /// </summary>
        /// <param name="tags"></param>
        /// <param name="groupID"></param>
        public static void AddSystagByTags(string[] tags, int groupID)
        {
            // An empty array returns before the delete below, so the group's existing system tags
            // are kept.
            if (tags.Length > 0)
            {
                Guid GROUPID=Guid.Empty;
                // A groupID of 0 keeps Guid.Empty, so the tags are stored under the empty group id
                // rather than a looked-up one.
                if (groupID != 0)
                {
                    GROUPID = groupInfoBll.GetGroupIdByInt(groupID);
                }
                // Clear the group's current system tags first, so the stored set is replaced by
                // the given names rather than merged with them.
                DelsysBal(GROUPID);
                foreach (var item in tags)
                {
                    Guid TAGID=Guid.NewGuid();                   
                    SystemTag sys = new SystemTag() { GroupId = GROUPID, TagId = TAGID };                   
                    BibTag bibtag=new BibTag(){Frequency = 0,UserId = Guid.Empty,Name = item,TagId = TAGID};
                    // An existing tag with this name lends its id and gains one use. For example,
                    // "a" with Frequency 3 becomes 4, and the system tag points at that id.
                    // Otherwise the new BibTag, with Frequency 0 and the fresh id, is inserted.
                    BibTag bibtag1 = bibtagBll.GetBibTagByName(item);
                    if (bibtag1 !=null)
                    {
                        sys.TagId = bibtag1.TagId; 
                        bibtag1.Frequency += 1;
                        bibtagBll.Update(bibtag1);
                    }
                    else
                    {
                        bibtagBll.InsrtTag(bibtag);
                    }
                    // Runs in both branches, so sys carries either the reused id or the new one.
                    AddSystag(sys);
                } 
                   
            }
          
        }

        /// <summary>
        /// 删除标签（根据群组ID）
        /// </summary>
        /// <param name="groupID"></param>
        public static void DelsysBal(Guid groupID)
        {
            // Each row is deleted by its TagId key. A group with no rows does nothing.
            foreach (var tag in GetSystagByGroupID(groupID))
            {
                bibTagDAL.Delete(tag.TagId);
            }
        }     

        /// <summary>
        /// 获取系统Tag
        /// </summary>
        /// <param name="groupID"></param>
        /// <returns></returns>
        public static List<SystemTag> GetSystagByGroupID(Guid groupID)
        {
            // An empty SortOrder is passed, so no ordering is requested, unlike GetSystemTag.
            return bibTagDAL.SelectItemSetByQueryTerms(new QueryTerms(new Term(typeof(SystemTag), "GroupId", groupID, MatchMode.Equals)), new SortOrder());
        }
        /// <summary>
        /// 获取系统Tag
        /// </summary>
        /// <param name="tagID"></param>
        /// <returns></returns>
        public static List<SystemTag> GetSystagByTagID(Guid tagID)
        {
            return bibTagDAL.SelectItemSetByQueryTerms(new QueryTerms(new Term(typeof(SystemTag), "TagId", tagID, MatchMode.Equals)), new SortOrder());
        }

        private static BibTagBLL bibtagBll = new BibTagBLL();
        private static SynchronizeProcess synchronizeProcess=new SynchronizeProcess();
       /// <summary>
       /// 同步系统标签
       /// </summary>
       /// <returns></returns>
        public static string SynGetSystemtag()
        {            
           // Returns the synchronizer's string for the current session id unchanged.
           return synchronizeProcess.GetGroupSystag(UserContext.SessionId);
        }
    }
}
