/*
 * Maps one UserUpdateRecord row: the table, field and record an operation touched, a second record
 * id, the operation type and time, a received flag, a field type and content. It is a plain entity
 * with no logic.
 */
using System;
using System.Data;
using Ixririo.EvleVo.Model.Mapping;

namespace Ixririo.EvleVo.Model
{
    [Serializable]
    [Table("UserUpdateRecord")]
    public class UserUpdateRecord
    {
          /// <summary>
          /// ID is the only column whose mapping carries the extra true flag.
          /// </summary>
          [Column("ID", DbType.Guid, true)]
        public Guid ID
        {
            get;
            set;
        }
          [Column("TableName", DbType.String)]
          public string TableName
          {
              get;
              set;
          }
          [Column("FieldName", DbType.String)]
          public string FieldName
          {
              get;
              set;
          }
          [Column("RecordId", DbType.Guid)]
          public Guid RecordId
          {
              get;
              set;
          }
          /// <summary>
          /// RecordId2 is Guid.Empty unless set.
          /// </summary>
          [Column("RecordId2", DbType.Guid)]
          public Guid RecordId2
          {
              get;
              set;
          }
          [Column("OperationType", DbType.String)]
          public string OperationType
          {
              get;
              set;
          }
          [Column("OperationTime", DbType.DateTime)]
          public DateTime OperationTime
          {
              get;
              set;
          }
          /// <summary>
          /// IsReceived is a plain flag; nothing here sets it, so it starts false on a new
          /// instance.
          /// </summary>
          [Column("IsReceived", DbType.Boolean)]
          public bool IsReceived
          {
              get;
              set;
          }
          [Column("FieldType", DbType.String)]
          public string FieldType
          {
              get;
              set;
          }
          [Column("Content", DbType.String)]
          public string Content
          {
              get;
              set;
          }
    }
}
