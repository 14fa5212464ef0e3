// Proxy of the update web service (services.asmx): the patch and data packages for the installed package ids.
using System.Web.Services;
using System.Web.Services.Protocols;
using EvleVo.KMS.Clients.Updating.Properties;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.Updating.Update
{
    [WebServiceBinding(Name = "ServicesSoap", Namespace = "http://tempuri.org/")]
    public class Services : SoapHttpClientProtocol
    {
        public Services()
        {
            Url = Settings.Default.EvleVo_KMS_Clients_Updating_Update_Services;
        }

        [SoapDocumentMethod("http://tempuri.org/GetPatchPackages")]
        public UpdatePatchOrDataView[] GetPatchPackages(string[] ids)
        {
            return (UpdatePatchOrDataView[])Invoke("GetPatchPackages", new object[] { ids })[0];
        }
    }
}
