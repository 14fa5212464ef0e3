/*
 * Attribute giving a property or field its display name and layout settings for one bibliography
 * type; the display name is either taken literally or looked up in the FieldInfo resources.
 */
using System;
using Ixririo.EvleVo.Resources;

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// AllowMultiple is true, so one member can carry several instances of this attribute.
    /// </summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
    public class FieldInfoAttribute : Attribute
    {
        public bool StyleUse { get; set; }
        public BibliographyType Type { get; private set; }
        public string DisplayName { get; private set; }
        public Layout Layout { get; set; }
        public bool IsRequired { get; set; }
        public int Order { get; set; }
        public bool Editabe { get; set; }
        public bool Visible { get; set; }

        public FieldInfoAttribute(BibliographyType type, string displayName)
        {
            this.Type=type;
            // The prefix "Resource:" is nine characters, so Substring(9) leaves the key;
            // "Resource: Title" becomes the key "Title". A key the resources lack yields a null
            // DisplayName, and a null displayName throws at StartsWith.
            if (displayName.StartsWith("Resource:"))
            {
                DisplayName = FieldInfo.ResourceManager.GetString(displayName.Substring(9).Trim());
            }
            else
            {
                this.DisplayName = displayName;
            }
        }
    }
}
