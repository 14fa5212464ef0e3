using System;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.Mapping;

namespace EvleVo.KMS.Clients.Model
{
     /// <summary>
     /// A saved search alert for a group against one online database. SearchArea selects where
     /// SearchKeywords apply: 0 title, 1 abstract, 2 traditional query, 3 regular expression.
     /// IsDeleted is a string where "0" means shown and "1" means deleted, so compare it as a
     /// string, not an int.
     /// </summary>
     public class Alert
     {
          /// <summary>
          ///提醒的ID
          /// </summary>
          /// 
          public Guid AlertId { get; set; }
          /// <summary>
          ///提醒所属群组ID
          /// </summary>
          public Guid GroupId { get; set; }

          /// <summary>
          ///提醒的名称
          /// </summary>
          public string AlertName { get; set; }

          /// <summary>
          /// 提醒检索类型
          /// </summary>
          public int AlertType { get; set; }

          /// <summary>
          ///线上数据库ID
          /// </summary>
          public Guid OnlinedataBaseId { get; set; }

          /// <summary>
          ///创建时间
          /// </summary>
          public DateTime DateCreate { get; set; }

          /// <summary>
          /// 最后更新时间
          /// </summary>
          public DateTime LastUpdate { get; set; }

          /// <summary>
          /// 访问的次数
          /// </summary>
          public int VisitTimes { get; set; }

          /// <summary>
          /// 提醒检索区域（0:标题 1:文摘 2:传统检索式 3:正则表达式）
          /// </summary>
          public SearchAreaEnum SearchArea { get; set; }

          /// <summary>
          /// 检索词(关联tbl_NFSearchInfo的SearcthValues1字段)
          /// </summary>
          public string SearchKeywords { get; set; }


          /// <summary>
          /// 检索删除（0:显示 1:删除）
          /// </summary>
          public string IsDeleted { get; set; }


     }
}
