/*
 * Serializable generic pair of a key and a value with settable properties.
 */
using System;

namespace Ixririo.EvleVo.Model
{
    [Serializable]
    public class KeyValueModel<TKey, TValue>
    {
        public TKey Key { get; set; }
        public TValue Value { get; set; }
    }
}
