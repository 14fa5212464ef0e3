using System;

namespace EvleVo.KMS.Clients
{
	#region FieldNotFoundException

	/// <summary>
	/// Thrown when a <see cref="Field"/> is not found.
	/// </summary>
	[Serializable]
	public class FieldNotFoundException : ApplicationException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="FieldNotFoundException"/> class.
		/// </summary>
		public FieldNotFoundException(string field) : base(string.Format("无法找到名称为{0}的字段。", field))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FieldNotFoundException"/> class.
		/// </summary>
		public FieldNotFoundException(string field, Exception innerException) : base(string.Format("无法找到名称为{0}的字段。", field), innerException)
		{
		}
	}

	#endregion

	#region TitleNotFoundException

	/// <summary>
	/// Title not right exception
	/// </summary>
	public class TitleNotFoundException : Exception
	{
		/// <summary>
		/// 无法找到题名字段
		/// </summary>
		/// <param name="message"></param>
		public TitleNotFoundException(string message)
			: base(message)
		{

		}
	}
	#endregion

    #region 特殊字符异常

    /// <summary>
    /// Derives from Exception rather than ApplicationException, so a handler that catches
    /// ApplicationException for FieldNotFoundException will not catch this one.
    /// </summary>
    public class SpecialCharactersException : Exception
    {
        /// <summary>
        /// The message is passed to the base class unchanged, so the caller supplies the full text.
        /// </summary>
        public SpecialCharactersException(string message)
            : base(message)
        {

        }
    }

    #endregion
}
