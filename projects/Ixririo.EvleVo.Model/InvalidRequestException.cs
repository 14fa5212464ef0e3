/*
 * Signals a rejected request and carries an InvalidRequestType. The type is fixed when the
 * exception is built, because its setter is private.
 */
using System;

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// 无效请求异常类
    /// </summary>
    public class InvalidRequestException : ApplicationException
    {
        /// <summary>
        /// 请求的类型
        /// </summary>
        public InvalidRequestType Type { get; private set; }

        /// <summary>
        /// When no type is given, the request is classed as UnknownError.
        /// </summary>
        public InvalidRequestException()
        {
            Type = InvalidRequestType.UnknownError;
        }

        public InvalidRequestException(InvalidRequestType type)
        {
            Type = type;
        }

        /// <summary>
        /// Only this overload passes a message and an inner exception to the base class. The other
        /// overloads keep the base default message.
        /// </summary>
        public InvalidRequestException(InvalidRequestType type,string message, Exception innerException)
            :base(message, innerException)
        {
            Type = type;
        }
    }
}
