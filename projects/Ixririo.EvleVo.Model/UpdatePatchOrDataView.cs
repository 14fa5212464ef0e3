/*
 * Describes one update package (name, number, patch kind, download path, size, release time,
 * description and new-function text) and serializes it by reflecting over its public properties.
 * GetObjectData writes each non-null value under the property's name. The protected constructor
 * walks the stored entries and writes each back to the property of that name.
 */
using System;
using System.Runtime.Serialization;

namespace Ixririo.EvleVo.Model
{
    [Serializable]
    public class UpdatePatchOrDataView : ISerializable
    {
        /// <summary>
        /// DB版本文件标题
        /// </summary>
        public string PatchName { get; set; }
        public string PatchNumber { get; set; }
        /// <summary>
        /// DB版本号,true,代表数据库，false，程序。
        /// </summary>
        public bool PatchType { get; set; }
        /// <summary>
        /// 下载URL
        /// </summary>
        public string DownloadPath { get; set; }
        /// <summary>
        /// 资源文件的大小
        /// </summary>
        public int Size { get; set; }
        /// <summary>
        /// 更新的时间
        /// </summary>
        public DateTime ReleaseData { get; set; }
        /// <summary>
        /// 更新版本的描述
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 版本更新匹配功能，该属性不能为空
        /// </summary>
        public string NewFunction { get; set; }

        public UpdatePatchOrDataView()
        {
        }

        protected UpdatePatchOrDataView(SerializationInfo info, StreamingContext context)
        {
            // This walks only the keys actually present in info, so an absent key needs no
            // exception handling.
            var type = GetType();
            // Keys that were left out stay null, matching GetObjectData.
            foreach (SerializationEntry entry in info)
            {
                // Entries whose name matches no writable property are ignored, so unknown keys
                // don't fail the read.
                var pro = type.GetProperty(entry.Name);
                if (pro != null && pro.CanWrite)
                    pro.SetValue(this, info.GetValue(entry.Name, pro.PropertyType), null);
            }
        }

        /// <summary>
        /// 用于WebService中对象持久化
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            var type = GetType();
            var proPertes = type.GetProperties();

            foreach (var pro in proPertes)
            {
                var proName = pro.Name;
                var value = pro.GetValue(this, null);
                // PatchType, Size and ReleaseData are value types and always written; the strings
                // are left out when null.
                if (value != null)
                    info.AddValue(proName, value);

            }
        }
    }
}
