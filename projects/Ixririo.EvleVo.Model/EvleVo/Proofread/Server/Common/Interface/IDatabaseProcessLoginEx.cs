/*
 * Declares login with and without a validation code, each returning an int, plus fetching that
 * code's image bytes and checking login state.
 */
namespace EvleVo.Proofread.Server.Common.Interface
{
    public interface IDatabaseProcessLoginEx
    {
        int Login(string userName, string passWord);

        int Login(string userName, string passWord, string validateCode);

        /// <summary>
        /// 获取验证码
        /// </summary>
        /// <returns></returns>
        byte[] GetValidateImage();

        bool IsLogined();
    }
}
