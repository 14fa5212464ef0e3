/*
 * Collects InvalidDataMessage entries for one failed validation and presents them as the
 * exception's Message. Callers add entries one at a time or in bulk through the array property,
 * and can check HasInvalidMessage before throwing. Message lays the entries out as an HTML list
 * when code runs inside an ASP.NET request, and as newline-separated text otherwise. The entries
 * live in a private list created with the instance, and every member reads or changes that same
 * list.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Text;

namespace Ixririo.EvleVo.Model
{
    [Serializable]
    public class InvalidDataException : ApplicationException
    {
        /// <summary>
        /// 无效数据消息的集合
        /// </summary>
        /// <value>The invalid data messages.</value>
        public InvalidDataMessage[] InvalidDataMessages
        {
            // Returns a copy of the list, so editing the returned array does not change the stored
            // messages.
            get { return invalidDataMessages.ToArray(); }
            // Assigning adds the new messages after the existing ones rather than replacing them.
            // Assigning null makes AddRange throw.
            set { invalidDataMessages.AddRange(value); }
        }

        /// <summary>
        /// 是否含有无效数据消息
        /// </summary>
        /// <value><c>true</c> if this instance has invalid message; otherwise, <c>false</c>.</value>
        public bool HasInvalidMessage
        {
            get { return invalidDataMessages.Count > 0; }
        }

        /// <summary>
        /// 添加一条无效数据的消息
        /// </summary>
        /// <param name="message">对象.</param>
        public void AddInvalidDataMessage(InvalidDataMessage message)
        {
            invalidDataMessages.Add(message);
        }

        /// <summary>
        /// 无效数据异常的相关信息
        /// </summary>
        /// <returns>包含无效数据异常的相关信息</returns>
        /// <remarks>
        /// <note type="caller">
        /// 调用者可获取对象的相关信息！
        /// </note>
        /// <note type="implementer">
        /// 实现者可更新对象的相关信息！
        /// </note>
        /// </remarks>
        public override string Message
        {
            get
            {
                StringBuilder stb = new StringBuilder();
                // HttpContext.Current is non-null only while running on an ASP.NET request, and
                // that chooses the HTML form. For example, messages "A" and "B" give
                // "<ul><li>A</li><li>B</li></ul>".
                if (System.Web.HttpContext.Current != null)
                {
                    stb.Append("<ul>");
                    foreach (InvalidDataMessage message in invalidDataMessages)
                    {
                        stb.Append("<li>");
                        stb.Append(message.Message);
                        stb.Append("</li>");
                    }
                    stb.Append("</ul>");
                }
                else
                {
                    // Outside a request, each message is followed by a newline. An empty list
                    // yields "" here but "<ul></ul>" in the HTML branch.
                    foreach (InvalidDataMessage message in invalidDataMessages)
                    {
                        stb.Append(message.Message);
                        stb.Append(Environment.NewLine);
                    }
                }

                return stb.ToString();

            }
        }


        /// <summary>
        /// 无参构造函数
        /// </summary>
        public InvalidDataException() { }

        /// <summary>
        /// Created together with the instance, so it is never null and starts empty. Message is
        /// built only from this list and never from the base exception's message.
        /// </summary>
        List<InvalidDataMessage> invalidDataMessages = new List<InvalidDataMessage>();
    }
}
