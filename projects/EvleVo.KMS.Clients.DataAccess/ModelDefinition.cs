// The column names of the model classes as the DALs bind and read them (written from its callers).
namespace EvleVo.KMS.Clients.DataAccess
{
    /// <summary>
    /// Holds the column names the DALs bind and read, grouped by table, so a rename is made in one
    /// place instead of in each SQL string.
    /// </summary>
    internal static class ModelDefinition
    {
        /// <summary>
        /// Carries a single column name, set once at construction; the readonly field cannot be
        /// reassigned afterwards.
        /// </summary>
        internal sealed class Column
        {
            public readonly string Name;

            public Column(string name)
            {
                Name = name;
            }
        }

        internal static class ProofRead
        {
            /// <summary>
            /// Each name must match the database column exactly, since it is used as written.
            /// </summary>
            public static readonly Column ProofReadId = new Column("ProofReadId");
            public static readonly Column FileName = new Column("FileName");
            public static readonly Column SubmitDate = new Column("SubmitDate");
            public static readonly Column FinishDate = new Column("FinishDate");
            public static readonly Column EmployDate = new Column("EmployDate");
            public static readonly Column ReadState = new Column("ReadState");
            public static readonly Column ProofReadState = new Column("ProofReadState");
            public static readonly Column OffhandReport = new Column("OffhandReport");
            public static readonly Column Priority = new Column("Priority");
            public static readonly Column FilePath = new Column("FilePath");
            public static readonly Column ReadDate = new Column("ReadDate");
        }

        internal static class GroupXBibliography
        {
            public static readonly Column GroupId = new Column("GroupId");
            public static readonly Column BibliographyId = new Column("BibliographyId");
        }

        internal static class ShareBibFolder
        {
            public static readonly Column ShareFolderId = new Column("ShareFolderId");
            /// <summary>
            /// The Int suffix is part of the stored column name and must be kept.
            /// </summary>
            public static readonly Column GroupIdInt = new Column("GroupIdInt");
        }
    }
}
