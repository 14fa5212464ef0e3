/*
 * A list of NFParameter with a lookup by ParameterName that returns the first exact match, or null
 * when none matches.
 */
using System.Collections.Generic;

namespace Ixririo.EvleVo.Model.Synchronization
{
    public class NFParameters : List<NFParameter>
    {
        public NFParameter this[string name]
        {
            get
            {
                foreach (NFParameter parameter in this)
                {
                    if (parameter.ParameterName == name) return parameter;
                }
                return null;
            }
        }
    }
}
