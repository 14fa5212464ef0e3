/*
 * Sorts Bibliography objects by one property chosen through reflection. GetInstance stores that
 * property and a sort direction in static fields, and Compare reads them, so every caller shares
 * one sort state. The direction flips on each GetInstance call. For author lists, string arrays
 * and the status flag, Compare first loads extra data for items whose ReadyState is Complete. It
 * then compares the two values by their declared type, and falls back to comparing their ToString
 * text.
 */
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.Business
{
	using SortOrder = System.Windows.Forms.SortOrder;

	/// <summary>
	/// 根据PropertyInfo进行比较的比较器
	/// </summary>
	public class BibliographyPorpertySort : IComparer<Bibliography>
	{
		/// <summary>
		/// Created on the first GetInstance call and returned by every later call.
		/// </summary>
		private static BibliographyPorpertySort _BibliographyPropertySort = null;

		/// <summary>
		/// 排序方式
		/// </summary>
		public static SortOrder SortOrder;

		/// <summary>
		/// 排序依据
		/// </summary>
		public static PropertyInfo SortProperty;
        /// <summary>
        /// Used only to load extra data before comparing array or status-flag properties.
        /// </summary>
        private static BibliographyBLL bibliographyBLL = new BibliographyBLL();

		/// <summary>
		/// 取得比较器的实例
		/// </summary>
		/// <param name="propertyInfo"></param>
		/// <returns></returns>
		public static BibliographyPorpertySort GetInstance(PropertyInfo propertyInfo)
		{
			if (_BibliographyPropertySort == null)
				_BibliographyPropertySort = new BibliographyPorpertySort();
			// Compare reads this static field, so it applies to every sort that uses the shared
			// instance.
			SortProperty = propertyInfo;
		   
			// The direction flips on each call. SortOrder starts as None, which is not Ascending,
			// so the first call gives Ascending, the second Descending, the third Ascending again.
			SortOrder = SortOrder == SortOrder.Ascending ?
				SortOrder.Descending : SortOrder.Ascending;
			return _BibliographyPropertySort;
		}
		/// <summary>
		/// 比较
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public int Compare(Bibliography x, Bibliography y)
		{
			// when the two objects are same or are both null, return 0, 
			if (x == y)
				return 0;

			// These three property types may need extra data. LoadExtraData takes x and y by ref,
			// so the objects compared below may be the reloaded ones.
			if ((SortProperty.PropertyType == typeof(Author[])) ||
				(SortProperty.PropertyType == typeof(string[])) ||
				(SortProperty.PropertyType == typeof(BibliographyStatusFlag)))
			{
				if (x.ReadyState == BibliographyReadyState.Complete)
					bibliographyBLL.LoadExtraData(ref x);
				if (y.ReadyState == BibliographyReadyState.Complete)
					bibliographyBLL.LoadExtraData(ref y);
			}
			// The property is looked up by name on each object's runtime type, not taken from
			// SortProperty directly.
			PropertyInfo propertyX = x.GetType().GetProperty(SortProperty.Name);
			PropertyInfo propertyY = y.GetType().GetProperty(SortProperty.Name);
			object xValue = propertyX.GetValue(x, null);
			object yValue = propertyY.GetValue(y, null);

			// when the property of the two objects are both null, return 0
			// when the property value of an object less than another, return -1 or 1 accroding the sorting orders
			// also if value of an object is greater then compared one, return 1 or -1
			if (xValue == yValue)
				return 0;
			// A null value sorts before any non-null value when ascending, and after it otherwise.
			if (xValue == null)
				if (SortOrder != SortOrder.Ascending)
					return 1;
				else
					return -1;
			if (yValue == null)
				if (SortOrder != SortOrder.Ascending)
					return -1;
				else
					return 1;

			// Nulls were handled above, so a boxed DateTime? holds a value here and unboxes as
			// DateTime.
			if ((SortProperty.PropertyType == typeof(DateTime)) ||
				(SortProperty.PropertyType == typeof(DateTime?)))
			{
				if (SortOrder != SortOrder.Ascending)
					return DateTime.Compare((DateTime)yValue, (DateTime)xValue);
				return DateTime.Compare((DateTime)xValue, (DateTime)yValue);
			}
			else if ((SortProperty.PropertyType == typeof(int)) ||
				(SortProperty.PropertyType == typeof(int?)))
			{
				// Descending is done by swapping the results: in descending order 5 against 3
				// gives -1, in ascending it gives 1.
				if ((int)xValue == (int)yValue)
					return 0;
				if (SortOrder != SortOrder.Ascending)
				{
					if ((int)xValue > (int)yValue)
						return -1;
					else
						return 1;
				}
				else
				{
					if ((int)xValue > (int)yValue)
						return 1;
					else
						return -1;
				}
			}
			else if (SortProperty.PropertyType == typeof(Author[]))
			{
				Author[] xA = xValue as Author[];
				Author[] yA = yValue as Author[];
				string x1 = string.Empty;
				string y1 = string.Empty;
				// Each name is followed by "; ", so authors A and B become "A; B; ", and the lists
				// are compared as whole strings.
				foreach (Author author in xA)
					x1 = x1 + author.FullName + "; ";
				foreach (Author author in yA)
					y1 = y1 + author.FullName + "; ";
				if (SortOrder != SortOrder.Ascending)
					return string.Compare(y1, x1);
				else
					return string.Compare(x1, y1);
			}
			else if (SortProperty.PropertyType == typeof(string[]))
			{
				// Here there is no trailing separator: {"a","b"} becomes "a; b".
				string x1 = string.Join("; ", (string[])xValue);
				string y1 = string.Join("; ", (string[])yValue);
				if (SortOrder != SortOrder.Ascending)
					return string.Compare(y1, x1);
				else
					return string.Compare(x1, y1);
			}
			else if (SortProperty.PropertyType == typeof(BibliographyStatusFlag))
			{
				// The flags are compared by their underlying integer value, in the same way as the
				// int branch.
				if ((int)xValue == (int)yValue)
					return 0;
				if (SortOrder != SortOrder.Ascending)
				{
					if ((int)xValue > (int)yValue)
						return -1;
					else
						return 1;
				}
				else
				{
					if ((int)xValue > (int)yValue)
						return 1;
					else
						return -1;
				}
			}
			else if (SortOrder != SortOrder.Ascending)
				return string.Compare(yValue.ToString(), xValue.ToString());
			else
				return string.Compare(xValue.ToString(), yValue.ToString());
		}
	}
}
