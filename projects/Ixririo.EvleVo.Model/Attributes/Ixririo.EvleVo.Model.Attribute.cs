/*
 * Defines an attribute that gives a property or field a display name, a visibility flag and an
 * order number; one member may carry several.
 */
using System;

namespace Ixririo.EvleVo.Model.Attributes
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true,
        AllowMultiple = true), Serializable]
    public class FieldDisplayAttribute : Attribute
    {
        public FieldDisplayAttribute(string displayName)
        {
            this.DisplayName = displayName;
        }

        public string DisplayName { get; private set; }

        public bool Visible { get; set; }

        public int Order { get; set; }
    }
}
