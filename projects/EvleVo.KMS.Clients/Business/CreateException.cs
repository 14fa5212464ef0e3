using System;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>A folder or item could not be created.</summary>
    public class CreateException : ApplicationException
    {
        public CreateException(string message)
            : base(message)
        {
        }
    }
}
