/*
 * Holds formatted text pieces in a list that adds a Guid and per-element cloning. Each EditorGroup
 * carries text, font settings, an item type, a required flag and a Start/Length span.
 */
using System;
using System.Collections.Generic;
using Ixririo.EvleVo.Model.Mapping;

namespace Ixririo.EvleVo.Model.RefStyle
{
    [Serializable]
    public class EditorGroups : List<EditorGroup>, ICloneable
    {
        public Guid GUID { get; set; }
        /// <summary>
        /// 深度拷贝
        /// </summary>
        public object Clone()
        {
            // The clone gets new EditorGroup objects, so changing one in the copy leaves the
            // source untouched; a property added to EditorGroup must also be added to the
            // initializer below or it is lost in clones.
            var result = new EditorGroups();
            result.GUID = GUID;
            foreach (var group in this)
            {
                // Null entries stay null at the same index, so both lists keep equal length and
                // order.
                if (group == null)
                {
                    result.Add(null);
                    continue;
                }
                result.Add(new EditorGroup
                {
                    Context = group.Context,
                    Italic = group.Italic,
                    Bold = group.Bold,
                    Underline = group.Underline,
                    FontFamily = group.FontFamily,
                    Size = group.Size,
                    Type = group.Type,
                    IsNecessary = group.IsNecessary,
                    Start = group.Start,
                    Length = group.Length
                });
            }
            return result;
        }
    }
    [Serializable]
    public class EditorGroup
    {
        public string Context { get; set; }
        
        public bool Italic { get; set; }
        public bool Bold { get; set; }
        public bool Underline { get; set; }
        public string FontFamily { get; set; }
        public float Size { get; set; }
        public ItemType Type { get; set; }

        public bool IsNecessary { get; set; }

        public int Start { get; set; }
        public int Length { get; set; }
    }
}
