/*
 * Carries an application id, a signature and a timestamp, and serializes them by reflecting over
 * its public properties. GetObjectData writes each non-null value under the property name and the
 * protected constructor reads each name back.
 */
using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Ixririo.EvleVo.Model
{
    [Serializable]
    public class RequestSecurity : ISerializable
    {
        public Guid ApplicationId { get; set; }
        public string Signature { get; set; }
        public string Timestamp { get; set; }

        public RequestSecurity() { }

        /// <summary>
        /// 用于WebService中对象持久化
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected RequestSecurity(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            var properties = GetType().GetProperties();

            foreach (var pro in properties)
            {
                // A missing key, such as a Signature that was null when written, makes GetValue
                // throw; the empty catch then leaves that property null.
                try
                {
                    var proName = pro.Name;
                    object object1;
                    // No property declared here is Nullable<T>, so this Parse branch runs only for
                    // a derived type that adds one.
                    if (pro.PropertyType.Name == "Nullable`1" && pro.PropertyType.GetGenericArguments().Length == 1)
                    {
                        object1 = pro.PropertyType.GetGenericArguments()[0].GetMethod("Parse", new Type[] { typeof(string) }).Invoke(null, new object[] { info.GetValue(proName, typeof(object)) });
                    }
                    else
                        object1 = info.GetValue(proName, pro.PropertyType);

                    pro.SetValue(this, object1, null);
                }
                catch { }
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
                // Signature and Timestamp are skipped when null, while ApplicationId, a Guid, is
                // always written, even as Guid.Empty.
                if(value!=null)
                    info.AddValue(proName, value);
            }
        }
    }
}
