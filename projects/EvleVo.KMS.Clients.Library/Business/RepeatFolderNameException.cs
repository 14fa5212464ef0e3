using System;

namespace EvleVo.KMS.Clients.Business
{
    // Written for the build from its callers: thrown when a folder name is already taken among
    // its siblings (FolderBLL, ShareFolderBLL, KnowledgeCardFolderBLL; the tree catches it).
    public class RepeatFolderNameException : ApplicationException
    {
        public RepeatFolderNameException(string message)
            : base(message)
        {
        }
    }
}
