using System;

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// 指定用户的异常
    /// </summary>
    [Serializable]
    public class InvalidUserException : ApplicationException
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        public Guid UserId { get; set; }

        /// <summary>
        /// 异常类型
        /// </summary>
        public InvalidUserType Type { get; set; }

        /// <summary>
        /// 指定用户的异常
        /// </summary>
        public InvalidUserException()
        {
            // Without an explicit type the exception reports UnknownError, so a handler always
            // finds a defined type.
            this.Type = InvalidUserType.UnknownError;
        }

        /// <summary>
        /// 指定用户的异常
        /// </summary>
        /// <param name="message"></param>
        public InvalidUserException(string message) : base(message)
        {
            this.Type = InvalidUserType.UnknownError;
        }

        /// <summary>
        /// 指定用户的异常
        /// </summary>
        public InvalidUserException(InvalidUserType type)
        {
            // Only the type is set; the message stays the base class default.
            this.Type = type;
        }

        /// <summary>
        /// 指定用户的异常
        /// </summary>
        /// <param name="message"></param>
        public InvalidUserException(InvalidUserType type, string message)
            : base(message)
        {
            this.Type = type;
        }

        /// <summary>
        /// 指定用户的异常
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public InvalidUserException(InvalidUserType type, string message, Exception innerException)
            : base(message, innerException)
        {
            this.Type = type;
        }
    }
}
