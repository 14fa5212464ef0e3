/*
 * Holds one configuration entry as a name plus a string key and a string value, with no parsing of
 * the value.
 */
using System;
using EvleVo.ProofRead.Model;

namespace EvleVo.ProofRead.Model
{
    [Serializable]
    public class SimilarityDetectionConfig
    {
        public string ConfigName { get; set; }
        public string ConfigKey { get; set; }
        public string ConfigValue { get; set; }
    }
}
