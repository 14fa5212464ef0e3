/*
 * Finds, by reflection, the Bibliography properties marked for style use under a given
 * bibliography type.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using EvleVo.KMS.Clients.Model;

namespace Ixririo.EvleVo.Model.RefStyle
{
    public class FieldConfig
    {
        /// <summary>
        /// Keeps each public property that has a FieldInfoAttribute whose Type equals type and
        /// whose StyleUse is set. It returns null instead of an empty list when nothing matches, so
        /// callers must check for null.
        /// </summary>
        public static List<PropertyInfo> GetInsertFields(BibliographyType type)
        {
            Type t = typeof(Bibliography);
            PropertyInfo[] properties = t.GetProperties();
            List<PropertyInfo> ps = new List<PropertyInfo>();

            foreach (PropertyInfo p in properties)
            {
                object[] atts = p.GetCustomAttributes(true);
                foreach (object att in atts)
                {
                    if (att is FieldInfoAttribute)
                    {
                        FieldInfoAttribute fieldAtt = att as FieldInfoAttribute;

                        if (fieldAtt.Type == type)
                        {
                            if (fieldAtt.StyleUse)
                            {
                                ps.Add(p);
                            }
                        }
                    }
                }
            }

            if (ps.Count > 0)
            {
                return ps;
            }
            return null;
        }

        /// <summary>
        /// Returns null for every type and reference system.
        /// </summary>
        public static EditorGroups GetDefaultGroup(BibliographyType type, ReferenceSystem referencesystem)
        {
            return null;
        }
    }
}
