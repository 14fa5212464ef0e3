/*
 * Holds a conference tip with its column mappings; unlike most mapped classes here it carries no
 * Table attribute, and its identifier column is not given the extra true argument.
 */
using System;
using Ixririo.EvleVo.Model.Mapping;
using System.Data;
namespace Ixririo.EvleVo.Model
{
	public class ConferenceTip
	{
		[Column("ConferenceTipId", DbType.Guid)]
		public Guid ConferenceTipId { get; set; }

		[Column("Name",DbType.String)]
		public string Name { get; set; }

		[Column("Website",DbType.String)]
		public string Website { get; set; }

		[Column("Conclusion",DbType.String)]
		public string Conclusion { get; set; }

		/// <summary>
		/// Checker and CheckDate are nullable, so a tip not yet checked can hold null in both.
		/// </summary>
		[Column("Checker", DbType.Guid)]
		public Guid? Checker { get; set; }

		[Column("CheckDate", DbType.DateTime)]
		public DateTime? CheckDate { get; set; }

		[Column("UserId", DbType.Guid)]
		public Guid UserId { get; set; }

        [Column("DateCreated", DbType.DateTime)]
		public DateTime DateCreated { get; set; }
	}

}
