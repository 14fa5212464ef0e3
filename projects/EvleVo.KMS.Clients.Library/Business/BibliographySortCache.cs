/*
 * For every BibliographyType, groups the PropertyInfo of each field under the Layout given in its
 * FieldInfoAttribute. The result is kept in a static dictionary keyed by type. Reading
 * LayoutToProperty calls LoadSortModel, whose body runs only on the first call: the flag starts
 * true and is cleared at that point, so later calls return at once.
 */
using EvleVo.KMS.Clients;
using Ixririo.EvleVo.Model;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.Business
{
	/// <summary>
	/// 提供没有被转换的可以用于排序的控件
	/// </summary>
	public class BibliographySortCache
	{
		/// <summary>
		/// 指示数据是否尚未加载
		/// </summary>
		private static bool loaded = true;
        /// <summary>
        /// Maps each bibliography type to its layout-to-properties table; filled once by
        /// LoadSortModel.
        /// </summary>
        private static Dictionary<BibliographyType, SortAndField> layoutToProperty = null;

		/// <summary>
		/// 获取数据
		/// </summary>
		public static Dictionary<BibliographyType, SortAndField> LayoutToProperty
		{
            get
            {
                // The getter creates the dictionary if needed and then triggers the one-time load,
                // so the first read returns a filled table.
                if (layoutToProperty == null)
                    layoutToProperty = new Dictionary<BibliographyType, SortAndField>();
                // 该方法也会装载LayoutToProperty
                LoadSortModel();
                return layoutToProperty;
            }
			private set
			{
				layoutToProperty = value;
			}
		}

		/// <summary>
		/// 装载模型数据
		/// </summary>
		public static void LoadSortModel()
		{
			lock("LoadSortModel")
			{
				// A true flag means "not loaded yet". Clearing it before filling makes every later
				// call return here.
				if (loaded)
					loaded = false;
				else
					return;
                if (layoutToProperty == null)
                    layoutToProperty = new Dictionary<BibliographyType, SortAndField>();
				foreach (BibliographyType type in Enum.GetValues(typeof(BibliographyType)))
				{
                    SortAndField saf = new SortAndField();
                    // Several fields can share one layout, so each layout holds a list, in the
                    // order the attributes are returned.
                    foreach (KeyValuePair<string, FieldInfoAttribute> attributePair in BibliographyFieldTools.GetFieldInfoAttributes(type))
					{
                        if (!saf.ContainsKey(attributePair.Value.Layout))
							saf.Add(attributePair.Value.Layout, new List<PropertyInfo>());
                        saf[attributePair.Value.Layout].Add(BibliographyFieldTools.GetProperty(attributePair.Key));
					}
					layoutToProperty.Add(type, saf);
				}
			}
		}
	}

	/// <summary>
	/// 通过列的Layout与FieldInfoAttribute的Layout进行关联,<Layout, PropertyInfo>
	/// </summary>
    public class SortAndField : Dictionary<Layout, List<PropertyInfo>>
	{
	}
}
