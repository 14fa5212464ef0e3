/*
 * Declares event-handler delegates for login validation and login failure, each taking a sender
 * and LoginEventArgs.
 */
namespace EvleVo.KMS.Clients.Delegates
{
    #region 验证的事件
    public delegate void LoginValidateItemHandler(object sender, LoginEventArgs e);
    #endregion

    #region 验证失败的事件

    public delegate void LoginFailureItemHandler(object sender, LoginEventArgs e);
    #endregion

}
