/*
 * Describes one released version (name, number, download path, release date, size, description and
 * new-function text) and serializes it by reflection. GetObjectData stores each non-null public
 * property under its name. The protected constructor sets back each stored entry whose name
 * matches a writable property.
 */
using System;
using System.Runtime.Serialization;


namespace Ixririo.EvleVo.Model
{
    [Serializable]
    public class UpdateVersionView:ISerializable
    {
        /// <summary>
        /// 资料显示的名字
        /// </summary>
        public string VersionName { get; set; }
        public string VersionNumber { get; set; }
        /// <summary>
        /// 资源文件的下载URL
        /// </summary>
        public string DownloadPath { get; set; }
        /// <summary>
        /// 产品发布的时间
        /// </summary>
        public DateTime ReleaseDate { get; set; }
        /// <summary>
        /// 资源文件的大小
        /// </summary>
        public int Size { get; set; }
        /// <summary>
        /// 产品的描述
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 版本更新匹配功能，该属性不能为空
        /// </summary>
        public string NewFunction { get; set; }

        public UpdateVersionView()
        {
        }

        protected UpdateVersionView(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            var type = GetType();
            // Only keys present in info are visited, so a string property that was null when
            // written is simply not set and stays null.
            foreach (SerializationEntry entry in info)
            {
                var pro = type.GetProperty(entry.Name);
                // GetValue converts each entry to the property's declared type, so ReleaseDate
                // comes back as a DateTime and Size as an int.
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
                // ReleaseDate and Size are value types and so are always written.
                if(value!=null)
                info.AddValue(proName, value);

            }
        }
    }
}
