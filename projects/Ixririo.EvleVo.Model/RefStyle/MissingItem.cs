/*
 * Pairs a MissingItemEnum choice with a ReplaceText string; when not set, the enum defaults to its
 * first member, Omit.
 */
using System;

namespace Ixririo.EvleVo.Model.RefStyle
{
    [Serializable]
    public class MissingItem
    {
        public enum MissingItemEnum{Omit,ReplaceText,FullTitleReplace,AbbrTitleReplace,UrlExistOfOmitted}
        public MissingItemEnum MissingItemE
        {
            get;
            set;
        }
        public string ReplaceText
        {
            get;
            set;
        }
    }
}
