/*
 * Records, for one id, whether its data has been loaded, plus an integer Hold value that starts at
 * 0.
 */
using System;

namespace EvleVo.KMS.Clients.Model
{
    public class LoadInformation
    {
        private Guid _id;
        /// <summary>
        /// ID
        /// </summary>
        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private bool _isLoad;
        /// <summary>
        /// 是否获取
        /// </summary>
        public bool IsLoad
        {
            get { return _isLoad; }
            set { _isLoad = value; }
        }
        /// <summary>
        /// Set to zero explicitly, which is also the default for an int field.
        /// </summary>
        private int _hold = 0;
        /// <summary>
        /// 是否获取
        /// </summary>
        public int Hold
        {
            get { return _hold; }
            set { _hold = value; }
        }
    }
}
