/*
 * Numbers the kinds of items the client handles, from Folder as 0 to BibliographyJson as 21.
 */
namespace EvleVo.KMS.Clients.Model
{
	public enum ItemType
	{
		Folder = 0,
		Bibliography = 1,
		Note = 2,
		Attachment = 3,
		ShareFolder = 4,
		ShareBibliography = 5,
		Tag = 6,
		Group = 7,
		GroupXUserRole = 8,
		KnowledgeCard = 9,
        KnowledgeCardFolder = 10,
        ShareBibFolder = 11,
        ShareFileFolder = 12,
        ShareCardFolder = 13,
        ShareNoteFolder = 14,
        Alert = 15,
        AlertGroup = 16,
        RssSourceType = 17,
        RssSource = 18,
        Template = 19,
        ScreeningKeywords = 20,
        /// <summary>
        /// Every value is explicit, so stored numbers keep their meaning only while no member is
        /// renumbered.
        /// </summary>
        BibliographyJson = 21
    }
}
