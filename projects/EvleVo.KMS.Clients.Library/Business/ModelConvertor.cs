/*
 * Copies bibliography data between the data-layer Ixririo.EvleVo.Model.Bibliography and the client
 * Model.Bibliography by reflection, matching public properties by name. Each conversion walks the
 * source's properties, looks up a same-named property on the target and sets it, skipping names
 * the target lacks. ConvertBibliography copies every value including nulls,
 * ConvertClientsBibliography copies only non-null values, and the ref methods merge into an
 * existing object, overwriting only with values that are non-null and have a non-empty ToString().
 * The list methods wrap the single-object conversions.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 转换数据层模型 Bibliography和客户端模型Bibliography。
    /// </summary>
    public static class ModelConvertor
    {
        /// <summary>
        /// A null array throws when enumerated; null elements come back null from
        /// ConvertBibliography and are dropped, so the result can be shorter than the input.
        /// </summary>
        public static List<Model.Bibliography> ConvertBibliographies(Ixririo.EvleVo.Model.Bibliography[] bibliographies)
        {
            List<Model.Bibliography> results = new List<Model.Bibliography>();

            foreach (Ixririo.EvleVo.Model.Bibliography bib in bibliographies)
            {
                Model.Bibliography bibliography = ConvertBibliography(bib);
                if (bibliography != null)
                {
                    results.Add(bibliography);
                }
            }

            return results;
        }

        /// <summary>
        /// Bibliography ,ClientBibliography
        /// </summary>
        /// <param name="bibliography"></param>
        /// <returns></returns>
        public static Model.Bibliography ConvertBibliography(Ixririo.EvleVo.Model.Bibliography bibliography)
        {
            if (bibliography != null)
            {
                Model.Bibliography result = new Model.Bibliography();
                Type type = result.GetType();
                // Properties are read from the source's runtime type; a value whose type does not
                // fit the target property, or a target without a setter, makes SetValue throw,
                // which is only logged, so the remaining properties are still copied.
                foreach (PropertyInfo info in bibliography.GetType().GetProperties())
                {
                    try
                    {
                        object obj = info.GetValue(bibliography, null);
                        PropertyInfo pi = type.GetProperty(info.Name);
                        if (pi != null)
                        {
                            pi.SetValue(result, obj, null);
                        }
                    }
                    catch (Exception ex)
                    {
                        EventLogProcess.Write(ex);
                    }
                }
                return result;
            }

            return null;
        }

        /// <summary>
        /// Merges rather than replaces: a null target is first given a new instance, then only
        /// meaningful source values are copied. Example: a string property holding "" in the source
        /// leaves the target's "Draft" in place, while a numeric 0 has ToString() "0" and is
        /// copied.
        /// </summary>
        public static void ConvertBibliography(Ixririo.EvleVo.Model.Bibliography bibliography, ref Model.Bibliography clientBibliography)
        {
            // A null source leaves clientBibliography untouched, even when it is itself null.
            if (bibliography != null)
            {
                if (clientBibliography == null)
                {
                    clientBibliography = new Model.Bibliography();
                }
                Type type = clientBibliography.GetType();
                foreach (PropertyInfo info in bibliography.GetType().GetProperties())
                {
                    try
                    {
                        object obj = info.GetValue(bibliography, null);
                        PropertyInfo pi = type.GetProperty(info.Name);
                        bool isValue = false;
                        if ((obj != null) && (!string.IsNullOrEmpty(obj.ToString())))
                        {
                            isValue = true;
                        }
                        if (pi != null)
                        {
                            if (isValue)
                            {
                                pi.SetValue(clientBibliography, obj, null);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        EventLogProcess.Write(ex);
                    }
                }
            }
        }

        /// <summary>
        /// 客户端的Bibliography集合转换录入面板Bibliography集合
        /// </summary>
        /// <param name="clientsbibliographies"></param>
        /// <returns></returns>
        public static List<Ixririo.EvleVo.Model.Bibliography> ConvertClientsBibliographies(List<Model.Bibliography> clientsbibliographies)
        {
            // A null input list gives an empty list, not null.
            List<Ixririo.EvleVo.Model.Bibliography> result = new List<Ixririo.EvleVo.Model.Bibliography>();
            if (clientsbibliographies != null)
            {
                foreach (Model.Bibliography bib in clientsbibliographies)
                {
                    Ixririo.EvleVo.Model.Bibliography bibliography = ConvertClientsBibliography(bib);
                    if (bib!= null)
                    {
                        result.Add(bibliography);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 客户端 Bibliography 转换录入面板 Bibliography 
        /// </summary>
        /// <param name="clientBibliography"></param>
        /// <returns></returns>
        public static Ixririo.EvleVo.Model.Bibliography ConvertClientsBibliography(Model.Bibliography clientBibliography)
        {
            if (clientBibliography != null)
            {
                Ixririo.EvleVo.Model.Bibliography result = new Ixririo.EvleVo.Model.Bibliography();
                // Uses the declared types rather than runtime types and has no try/catch, so a
                // failing GetValue or SetValue propagates to the caller instead of being logged.
                Type type = typeof(Model.Bibliography);
                Type type1 = typeof(Ixririo.EvleVo.Model.Bibliography);
                foreach (PropertyInfo info in type.GetProperties())
                {
                    object obj = info.GetValue(clientBibliography, null);
                    // Null client values are skipped, leaving the new object's default for that
                    // property.
                    if (obj != null)
                    {
                        PropertyInfo pi = type1.GetProperty(info.Name);
                        if (pi != null)
                        {
                            pi.SetValue(result, obj, null);
                        }
                    }
                }
                return result;
            }

            return null;
        }

        /// <summary>
        /// 合并Word的Bibliography和界面选择的Bibliography
        /// </summary>
        /// <param name="wordBibliography"></param>
        /// <param name="clientBibliography"></param>
        public static void CombineBibliography(Model.Bibliography clientBibliography, ref Model.Bibliography wordBibliography)
        {
            // Same merge rule as the ref ConvertBibliography, but both sides are client models:
            // non-empty values from clientBibliography override those in wordBibliography, and
            // null or empty ones keep the word values.
            if (clientBibliography != null)
            {
                if (wordBibliography == null)
                {
                    wordBibliography = new Model.Bibliography();
                }
                Type type = wordBibliography.GetType();
                foreach (PropertyInfo info in clientBibliography.GetType().GetProperties())
                {
                    try
                    {
                        object obj = info.GetValue(clientBibliography, null);
                        PropertyInfo pi = type.GetProperty(info.Name);
                        bool isValue = false;
                        if ((obj != null) && (!string.IsNullOrEmpty(obj.ToString())))
                        {
                            isValue = true;
                        }
                        if (pi != null)
                        {
                            if (isValue)
                            {
                                pi.SetValue(wordBibliography, obj, null);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        EventLogProcess.Write(ex);
                    }
                }
            }
        }
    }
}
