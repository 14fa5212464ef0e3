/*
 * Exception that carries only a message, which is passed straight to the base Exception.
 */
using System;
using System.Security.Permissions;

namespace EvleVo.KMS.Clients.Exceptions
{
    public class FieldDataException : Exception
    {
        public FieldDataException(string message)
            : base(message)
        {

        }
    }
}
