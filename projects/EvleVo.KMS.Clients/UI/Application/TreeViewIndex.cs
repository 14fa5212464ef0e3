/*
 * Names the fixed views of the reference tree. No values are given, so each member's number is its
 * position from zero, and inserting a member shifts the numbers of all members after it.
 */
namespace EvleVo.KMS.Clients.Configuration
{
    /// <summary>The fixed views of the reference tree (the Tag of their nodes).</summary>
    public enum TreeViewIndex
    {
        AuditingLiterature,
        FastClassification,
        GreatWorthBib,
        LatestMonth,
        LatestRead,
        LatestTen,
        LatestWeek,
        NoReadLiterature,
        NoTag,
        NoteLiterature,
        OriginateShare,
        OwnerLiterature,
        Recycle,
        SampleBib,
        ShareBib,
        ShareByNew,
        ShareByOther,
        ShareByOwn,
        ShareLatestMonth,
        ShareLatestTen,
        ShareLatestWeek,
        ShareSystemInformation,
        TermWork
    }
}
