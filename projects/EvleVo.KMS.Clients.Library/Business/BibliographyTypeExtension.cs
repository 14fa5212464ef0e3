/*
 * Builds, for each bibliography type, an ordered map from Bibliography property names to display
 * names taken from FieldInfoAttribute, and caches it in a static dictionary so reflection runs
 * only once per type. A type-specific attribute overrides the General one on the same property,
 * and the Authors property is expanded into three author sub-fields. GetFieldDisplayName looks a
 * name up in that map and falls back to a custom-field label.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

#endregion

namespace EvleVo.KMS.Clients.Business
{
    public static class BibliographyTypeExtension
    {
        public static Dictionary<string, string> GetAllFieldDisplayName(BibliographyType bibliographyType)
        {
            if (!_Dictionary.ContainsKey(bibliographyType))
            {
                Dictionary<string, string> dictionary = new Dictionary<string, string>();

                List<FieldProxy> fieldProxyList = new List<FieldProxy>();

                foreach (PropertyInfo property in typeof(Bibliography).GetProperties())
                {
                    FieldProxy fieldProxy = null;
                    // A General attribute only sets a fallback. An attribute for the requested
                    // type replaces it and ends the scan, so the type-specific attribute wins
                    // whatever order the attributes come in. Properties that have neither
                    // attribute are left out.
                    object[] attributes = property.GetCustomAttributes(typeof(FieldInfoAttribute), false);
                    foreach (FieldInfoAttribute item in attributes)
                    {
                        if (item.Type == BibliographyType.General)
                        {
                            fieldProxy = new FieldProxy(property.Name, item.DisplayName, item.Order);
                        }
                        if (item.Type == bibliographyType)
                        {
                            fieldProxy = new FieldProxy(property.Name, item.DisplayName, item.Order);
                            break;
                        }
                    }

                    if (fieldProxy != null)
                    {
                        // Authors is kept and followed by three sub-field entries whose names
                        // contain a dot, so they cannot clash with property names. With Authors at
                        // Order 3, each sub-field gets 3.1, which places them right after Authors
                        // once the list is sorted.
                        if (fieldProxy.Name == "Authors")
                        {
                            fieldProxyList.Add(fieldProxy);
                            fieldProxyList.Add(
                                new FieldProxy("Author.FullName", string.Format("{0}的姓名", fieldProxy.DisplayName),
                                               (float)(fieldProxy.Order + 0.1)));
                            fieldProxyList.Add(
                                new FieldProxy("Author.Email", string.Format("{0}的电子邮件", fieldProxy.DisplayName),
                                               (float)(fieldProxy.Order + 0.1)));
                            fieldProxyList.Add(
                                new FieldProxy("Author.Organization", string.Format("{0}的单位", fieldProxy.DisplayName),
                                               (float)(fieldProxy.Order + 0.1)));
                        }
                        else
                        {
                            fieldProxyList.Add(fieldProxy);
                        }
                    }
                }

                // Sorts by Order only. List.Sort is not stable, so the three author sub-fields,
                // which share one Order, may come out in any order among themselves.
                fieldProxyList.Sort();

                foreach (FieldProxy item in fieldProxyList)
                {
                    dictionary.Add(item.Name, item.DisplayName);
                }

                // The map is cached for the life of the process and is never rebuilt for a type
                // that is already present.
                _Dictionary.Add(bibliographyType, dictionary);
            }

            return _Dictionary[bibliographyType];
        }

        public static string GetFieldDisplayName(BibliographyType bibliographyType, string fieldName)
        {
            Dictionary<string, string> dictionary = GetAllFieldDisplayName(bibliographyType);

            if (dictionary.ContainsKey(fieldName))
            {
                return dictionary[fieldName];
            }
            // An unknown field name is not an error: it is returned wrapped in a custom-field
            // label built around the raw name.
            return string.Format("自定义({0})", fieldName);
        }

        private static Dictionary<BibliographyType, Dictionary<string, string>> _Dictionary =
            new Dictionary<BibliographyType, Dictionary<string, string>>();

        #region Nested type: FieldProxy

        private class FieldProxy : IComparable<FieldProxy>
        {
            public string Name { get; set; }
            public string DisplayName { get; set; }
            public float Order { get; set; }

            public FieldProxy()
            {
            }

            public FieldProxy(string name, string displayName, float order)
            {
                Name = name;
                DisplayName = displayName;
                Order = order;
            }

            #region IComparable<FieldProxy> Members

            /// <summary>
            /// Ordering uses Order alone, which is what the Sort above relies on.
            /// </summary>
            public int CompareTo(FieldProxy other)
            {
                return Order.CompareTo(other.Order);
            }

            #endregion
        }

        #endregion
    }
}
