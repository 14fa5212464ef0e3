using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Net;
using System.Runtime.Serialization.Formatters;

namespace EvleVo.KMS.Clients
{
    public class OfficeService
    {
        public static string ServiceUrl = "http://" + IPAddress.Loopback.ToString() + ":{0}/OfficeService.rem";
        public static string WpsServiceUrl = "http://" + IPAddress.Loopback.ToString() + ":{0}/WpsOfficeService.rem";
    }
}
