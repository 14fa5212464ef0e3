/*
 * Reflects once over the public properties of the Bibliography model and serves their
 * FieldInfoAttribute metadata by reference type. The property map is built on first access and
 * reused afterwards. GetFieldInfoAttributes picks at most one attribute per property for a type.
 * Both GetDisplayName overloads fall back to the raw field name when no attribute supplies a
 * label.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Ixririo.EvleVo.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients
{
    // Written for the build from its callers (BibliographySortCache, Report, the reference list's
    // columns): the FieldInfoAttribute of each Bibliography property, per reference type.
    public static class BibliographyFieldTools
    {
        /// <summary>
        /// Null until Properties first fills it; after that, the same map is returned on every
        /// call.
        /// </summary>
        private static Dictionary<string, PropertyInfo> properties;

        private static Dictionary<string, PropertyInfo> Properties
        {
            get
            {
                if (properties == null)
                {
                    Dictionary<string, PropertyInfo> map = new Dictionary<string, PropertyInfo>();
                    foreach (PropertyInfo property in typeof(Bibliography).GetProperties())
                    {
                        // GetProperties can list one name twice when a property hides an inherited
                        // one. Only the first one seen is kept, so Add never throws on a duplicate
                        // key.
                        if (!map.ContainsKey(property.Name))
                        {
                            map.Add(property.Name, property);
                        }
                    }
                    properties = map;
                }
                return properties;
            }
        }

        public static PropertyInfo GetProperty(string name)
        {
            PropertyInfo property;
            return Properties.TryGetValue(name, out property) ? property : null;
        }

        /// <summary>
        /// Property name to its attribute for the type; a General attribute stands where the
        /// property has none for the type.
        /// </summary>
        public static Dictionary<string, FieldInfoAttribute> GetFieldInfoAttributes(BibliographyType type)
        {
            Dictionary<string, FieldInfoAttribute> result = new Dictionary<string, FieldInfoAttribute>();
            foreach (PropertyInfo property in Properties.Values)
            {
                FieldInfoAttribute found = null;
                // An exact type match ends the search, while a General attribute is only
                // remembered, so a later exact match still replaces it. For example, with [General
                // "Title", Journal "Article title"], asking for Journal gives "Article title" and
                // asking for Book gives "Title".
                foreach (FieldInfoAttribute item in property.GetCustomAttributes(typeof(FieldInfoAttribute), true))
                {
                    if (item.Type == type)
                    {
                        found = item;
                        break;
                    }
                    if (item.Type == BibliographyType.General)
                    {
                        found = item;
                    }
                }
                // A property with neither an attribute for the type nor a General one is left out
                // of the map entirely.
                if (found != null)
                {
                    result.Add(property.Name, found);
                }
            }
            return result;
        }

        public static string GetDisplayName(BibliographyType type, string fieldName)
        {
            FieldInfoAttribute attribute;
            // A field that has no attribute for the type is shown under its property name
            // unchanged.
            return GetFieldInfoAttributes(type).TryGetValue(fieldName, out attribute) ? attribute.DisplayName : fieldName;
        }

        /// <summary>The field's name for any reference type (the General one, else the first given).</summary>
        public static string GetDisplayName(string fieldName)
        {
            PropertyInfo property = GetProperty(fieldName);
            if (property == null)
            {
                return fieldName;
            }
            string displayName = null;
            // A General attribute wins wherever it appears in the list. Otherwise the first
            // attribute read supplies the name.
            foreach (FieldInfoAttribute item in property.GetCustomAttributes(typeof(FieldInfoAttribute), true))
            {
                if (item.Type == BibliographyType.General)
                {
                    return item.DisplayName;
                }
                if (displayName == null)
                {
                    displayName = item.DisplayName;
                }
            }
            return displayName ?? fieldName;
        }
    }
}
