namespace EvleVo.KMS.Clients.Business
{
    // Written for the build: DownLoadStyle creates one and calls nothing on it.
    public class ApplicationConfiguration
    {
    }
}
