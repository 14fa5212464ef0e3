/*
 * Attribute placed at most once per property to describe how an editing control shows it: control
 * type, visibility, read-only state and length.
 */
using System;
namespace Ixririo.EvleVo.Model
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class ControlAttribute : Attribute
    {
        public ControlTypeEnum ControlType { get; private set; }

        public bool Visiable { get; set; }
        public bool ReadOnly { get; set; }
        public int Length { get; set; }

        public ControlAttribute(bool visialbe, bool isEdit, ControlTypeEnum controlType, int length)
        {
            this.ControlType = controlType;
            this.Visiable = visialbe;
            // ReadOnly receives the isEdit argument unchanged, so passing true for isEdit makes
            // ReadOnly true.
            this.ReadOnly = isEdit;
            this.Length = length;
        }
    }
}
