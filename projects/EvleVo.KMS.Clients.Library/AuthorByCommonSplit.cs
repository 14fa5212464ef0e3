/*
 * Holds a metadata string together with the front and end split strings passed to the constructor,
 * all three settable afterwards.
 */
namespace EvleVo.KMS.Clients
{
    public class AuthorByCommonSplit
    {
        public AuthorByCommonSplit(string metadata, string frontSplit, string endSplit)
        {
            this.Metadata = metadata;
            this.FrontSplit = frontSplit;
            this.EndSplit = endSplit;
        }
        public string Metadata { get; set; }

        public string FrontSplit { get; set; }

        public string EndSplit { get; set; }
    }
}
