/*
 * Maps a UserScore row made up of a user id and an integer score, and supports copying and .NET
 * serialization by reflecting over its public properties. GetObjectData writes each non-null value
 * by property name and the serialization constructor reads the same names back.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Ixririo.EvleVo.Model
{
    [Serializable]
    [Mapping.Table("UserScore")]
    public class UserScore:ISerializable
    {
        [Mapping.Column("UserID", System.Data.DbType.Guid, true)]
        public Guid UserID
        {
            get;
            set;
        }

        [Mapping.Column("Score", DbType.Int32)]
        public int Score
        {
            get;
            set;
        }
        public UserScore() { }

        protected UserScore(UserScore userscore)
        {
            // Copies each public property from the source instance; one whose get or set throws is
            // skipped and keeps its default.
            var properties = GetType().GetProperties();

            foreach (var pro in properties)
            {
                try
                {
                    var proName = pro.Name;

                    var value = pro.GetValue(userscore, null);
                    pro.SetValue(this,value, null);
                }
                catch { }
            }
        }

        protected UserScore(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            var properties = GetType().GetProperties();

            foreach (var pro in properties)
            {
                try
                {
                    var proName = pro.Name;
                    object object1;
                    // Neither UserID nor Score is Nullable<T>, so for this type every property
                    // takes the else branch and is read with its declared type.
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

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            var type = GetType();
            var proPertes = type.GetProperties();

            // Both properties are value types, so both keys are always written; for example, a
            // score of 0 is stored as 0, not left out.
            foreach (var pro in proPertes)
            {
                var proName = pro.Name;
                var value = pro.GetValue(this, null);
                if (value != null)
                    info.AddValue(proName, value);
            }
        }

    }
}
