namespace EvleVo.KMS.Clients.Controls
{
    // Written for the build: StyleMultiLanguage records which author editor it built last.
    public enum AuthorType
    {
        Chinaese,
        English
    }
}
