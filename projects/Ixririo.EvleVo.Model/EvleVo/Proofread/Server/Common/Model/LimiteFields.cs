/*
 * Describes one entry tied to a resolver by its Guid. The entry holds a limit name, an integer
 * limit type, an Items string, a default value and an integer FiledOrder. All six values sit in
 * fields behind unchecked get/set properties. Their formats and ranges depend entirely on the code
 * that fills them.
 */
using System;
namespace EvleVo.Proofread.Server.Common.Model
{
    public class LimiteFields
    {
        private Guid resolverId;

        public Guid ResolverId
        {
            get { return resolverId; }
            set { resolverId = value; }
        }
        private string limitName;

        public string LimitName
        {
            get { return limitName; }
            set { limitName = value; }
        }
        private int limitType;

        public int LimitType
        {
            get { return limitType; }
            set { limitType = value; }
        }
        private string items;

        public string Items
        {
            get { return items; }
            set { items = value; }
        }
        string defaultValue;

        public string DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }

        int filedOrder;

        public int FiledOrder
        {
            get { return filedOrder; }
            set { filedOrder = value; }
        }
    }
   
}
