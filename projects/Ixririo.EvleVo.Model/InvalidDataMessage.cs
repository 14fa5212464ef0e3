/*
 * Describes one validation problem: the kind of problem, the field it concerns, and the text that
 * InvalidDataException joins into its own Message. The two-argument constructor forwards to the
 * three-argument one, so all three properties are set in a single place.
 */
using System;

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// 无效的数据消息描述
    /// </summary>
    [Serializable]
    public class InvalidDataMessage
    {
        /// <summary>
        /// 无效数据类型
        /// </summary>
        /// <value>无效数据类型</value>
        public InvalidDataType Type
        {
            set;
            get;
        }

        /// <summary>
        /// 包含无效数据的字段名称
        /// </summary>
        /// <value> 字段名称</value>
        public string Field
        {
            set;
            get;
        }

        /// <summary>
        /// 无效数据消息描述
        /// </summary>
        /// <value>消息描述</value>
        public string Message
        {
            get;
            set;
        }



        /// <summary>
        /// Used when the kind of problem is not given. Type is then set to InvalidDataType.NoSet.
        /// </summary>
        public InvalidDataMessage(string field,string message):this(InvalidDataType.NoSet,field,message)
        {
		
        }

        public InvalidDataMessage(InvalidDataType type,string field,string message)
        {
            this.Type = type;
            this.Field = field;
            this.Message = message;
        }

        /// <summary>
        /// Returns the full type name from object.ToString, not the Field or Message text.
        /// </summary>
        public override string ToString()
        {
            return base.ToString();
        }
    }
}
