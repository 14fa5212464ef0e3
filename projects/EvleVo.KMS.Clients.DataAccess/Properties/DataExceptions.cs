// The data-access layer's exception messages (written from their callers).
namespace EvleVo.KMS.Clients.DataAccess.Properties
{
    internal static class DataExceptions
    {
        internal const string ExceptionParameterDiscoveryNotSupportedOnGenericDatabase = "This database does not discover stored procedure parameters; add them to the command explicitly.";
    }
}
