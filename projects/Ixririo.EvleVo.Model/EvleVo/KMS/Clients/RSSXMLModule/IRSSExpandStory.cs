/*
 * Contract for two keyed stores on a node: single objects under the "Pro" names, and ordered lists
 * of objects under the "Subobject" names.
 */
using System;
using System.Collections.Generic;

namespace EvleVo.KMS.Clients.RSSXMLModule
{
    public interface IRSSExpandStory<T>
    {
        T GetObjectPro(String objectKey);

        Boolean StoryObjectPro(String objectKey, T obj);

        Boolean RemoveObjectPro(String objectKey);

        List<T> GetSubobject(String objectKey);

        T GetSubobject(String objectKey, Int32 index);

        /// <summary>
        /// Returns the position at which the object was appended.
        /// </summary>
        Int32 StorySubobject(String objectKey, T obj);

        Boolean StorySubobject(String objectKey, Int32 index, T obj);

        /// <summary>
        /// Returns how many objects were dropped along with the key.
        /// </summary>
        Int32 RemoveSubobject(String objectKey);

        Boolean RemoveSubobject(String objectKey, Int32 index);
    }
}
