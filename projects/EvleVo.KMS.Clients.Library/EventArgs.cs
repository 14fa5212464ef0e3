using System;
using EvleVo.Proofread.Server.Common.Interface;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// A background mission (upload, download, automatic update) starting, progressing or ending.
    /// </summary>
    public class BackMissionEventArgs : EventArgs
    {
        public BackMissionType Type { get; set; }

        public BackMissionStatus Status { get; set; }

        public string Message { get; set; }

        /// <summary>The item the mission works on.</summary>
        public object Tag { get; set; }
    }

    /// <summary>
    /// An online database asks the user to sign in; setting Cancle tells it the user declined.
    /// </summary>
    public class LoginEventArgs : EventArgs
    {
        public IDatabaseProcessLoginEx LoginExProcess { get; set; }

        public bool Cancle { get; set; }
    }

    /// <summary>
    /// One column of an ORDER BY, named through the model's Table and Column attributes.
    /// </summary>
    public class SortField
    {
        public Type Type { get; private set; }
        public string Field { get; private set; }
        public SortDirection Direction { get; private set; }

        /// <summary>
        /// An ascending sort on the property.
        /// </summary>
        public SortField(Type type, string field)
            : this(type, field, SortDirection.Ascending)
        {
        }

        public SortField(Type type, string field, SortDirection direction)
        {
            Type = type;
            Field = field;
            Direction = direction;
        }

        public override string ToString()
        {
            string table = Type.Name;
            foreach (Ixririo.EvleVo.Model.Mapping.TableAttribute attribute in Type.GetCustomAttributes(typeof(Ixririo.EvleVo.Model.Mapping.TableAttribute), true))
            {
                table = attribute.Name;
            }
            string column = Field;
            System.Reflection.PropertyInfo property = Type.GetProperty(Field);
            if (property != null)
            {
                foreach (Ixririo.EvleVo.Model.Mapping.ColumnAttribute attribute in property.GetCustomAttributes(typeof(Ixririo.EvleVo.Model.Mapping.ColumnAttribute), true))
                {
                    column = attribute.Name;
                }
            }
            return string.Format("\"{0}\".\"{1}\" {2}", table, column, Direction == SortDirection.Descending ? "DESC" : "ASC");
        }
    }
}
