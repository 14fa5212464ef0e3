/*
 * Each transfer loops until it succeeds or until the exception handler returns anything but Retry.
 * Results and errors reach the handlers through Invoke on the control's thread, which needs the
 * control's handle to exist. The handler's return value decides whether the loop goes on.
 */
using System;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// Downloads a style from the server into the user's Styles folder and uploads a style to the server
    /// (SynchronizeProcess GetStyles/UpdateStyle). Called from pool threads; its events are raised on the
    /// control's thread, and an exception handler that answers Retry repeats the transfer.
    /// </summary>
    public class UpOrDownloadStyle : Control
    {
        public event DownloadCompleteStyleHandler OnDownloadCompleteStyle;
        public event DownloadExceptionHanlder OnDownloadException;
        public event UploadCompleteStyleHandler OnUploadCompleteStyle;
        public event UploadExceptionHanlder OnUploadException;

        public void Download(string styleName)
        {
            while (true)
            {
                try
                {
                    Ixririo.EvleVo.Model.Style[] styles = new SynchronizeProcess().GetStyles(UserContext.SessionId, styleName);
                    // An empty result is turned into an exception so it goes through the same
                    // retry prompt as a server failure.
                    if (styles.Length == 0)
                        throw new ArgumentException(styleName);
                    StyleSerializationBLL bll = new StyleSerializationBLL();
                    // Only the first matching style is used: its TemplateFileName is deserialized
                    // and then saved, and a false return also counts as a failure.
                    if (!bll.StyleSerialization(bll.StyleDeserializationFormXml(styles[0].TemplateFileName)))
                        throw new InvalidOperationException(styleName);
                    // Completion is reported only after the style was saved.
                    Invoke(new MethodInvoker(() => OnDownloadCompleteStyle()));
                    return;
                }
                catch (Exception e)
                {
                    // Invoke returns the handler's result, which is cast to DialogResult; only
                    // Retry repeats the download.
                    if ((DialogResult)Invoke(OnDownloadException, e) != DialogResult.Retry)
                        return;
                }
            }
        }

        public void Upload(string userId, Ixririo.EvleVo.Model.Style style)
        {
            // The user id is parsed once, outside the loop, so a malformed id throws straight to
            // the caller with no retry prompt, and each retry sends the same style.
            style.UserId = new Guid(userId);
            while (true)
            {
                try
                {
                    new SynchronizeProcess().UpdateStyle(UserContext.SessionId, style);
                    Invoke(new MethodInvoker(() => OnUploadCompleteStyle()));
                    return;
                }
                catch (Exception e)
                {
                    if ((DialogResult)Invoke(OnUploadException, e) != DialogResult.Retry)
                        return;
                }
            }
        }
    }
}
