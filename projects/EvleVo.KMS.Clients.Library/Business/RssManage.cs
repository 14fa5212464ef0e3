/*
 * Holds one RssSoucesTypeManage, created by the static constructor before the class is first used,
 * and exposes it through SoucesType.
 */
namespace EvleVo.KMS.Clients.Business
{
    public class RssManage
    {
        private static RssSoucesTypeManage _soucesType;
        static RssManage()
        {

            _soucesType = new RssSoucesTypeManage();
        
        }

        public static RssSoucesTypeManage SoucesType
        {
          get
            {
                return _soucesType;
            }
                
        }
    }
}
