using System;
using Ixririo.EvleVo.Model;

namespace Ixririo.EvleVo.RemoteCallInterface
{
    /// <summary>
    /// The sign-in server's user look-ups, reached over Remoting.
    /// </summary>
    public interface IAuthentication
    {
        User GetUserByUserId(Guid userId, RequestSecurity security);

        User getUserByUserIdInt(int userIdInt);

        User GetUserByAccount(string account, RequestSecurity security);
    }

    /// <summary>
    /// Reports of client exceptions to the server.
    /// </summary>
    public interface IClickException
    {
        string SendClickException(ExceptionInfo exceptionInfo);

        string SendIEPulgExceptions(FilterExceptionLog exceptionInfo);
    }

    /// <summary>
    /// Synchronization of the user's data with the server.
    /// </summary>
    public interface ISynchronization
    {
    }

    /// <summary>
    /// Automatic completion of bibliographies by the server.
    /// </summary>
    public interface IAutoUpdateBibliography
    {
    }
}
