/*
 * Maps one row of the NFLicense table; each row names a product, type and field kind with its
 * values and description, plus default and deleted flags.
 */
using System;
using Ixririo.EvleVo.Model.Mapping;
using System.Data;
namespace Ixririo.EvleVo.Model
{
	[Table("NFLicense")]
	public class NFLicense
	{ 
		/// <summary>
		/// The column name starts lower-case, licenseId, while the property is LicenseId, and this
		/// is the only column given the extra true argument.
		/// </summary>
		[Column("licenseId", DbType.Int32, true)]
		public int LicenseId { get; set; }

		[Column("IsDefault",DbType.Boolean)]
		public bool IsDefault { get; set; }

		[Column("TypeId",DbType.Int32)]
		public int TypeId { get; set; }

		[Column("Product",DbType.String)]
		public string Product { get; set; }

		[Column("Name",DbType.String)]
		public string Name { get; set; }

		[Column("FieldKind",DbType.String)]
		public string FieldKind { get; set; }

		[Column("Values",DbType.String)]
		public string Values { get; set; }

		[Column("Description",DbType.String)]
		public string Description { get; set; }

		[Column("Deleted",DbType.Boolean)]
		public bool Deleted { get; set; }

    }
}
