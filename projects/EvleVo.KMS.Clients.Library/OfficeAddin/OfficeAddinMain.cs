using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// Gets the handle of active document.
    /// </summary>
    [Serializable]
    public delegate IntPtr GetActiveDocumentWindowHandleHandler();

    /// <summary>
    /// Gets the last updated time of the active document.
    /// </summary>
    [Serializable]
    public delegate DateTime GetDateTimeOfActivedDocumentHandler();

    /// <summary>
    /// Interface of OfficeService.
    /// </summary>
    public interface IOfficeService
    {
        /// <summary>
        /// Inserts bibliographies into the active document.
        /// </summary>
        /// <param name="bibliographies">the bibliography array</param>
        void Insert(Bibliography[] bibliographies);

        /// <summary>
        /// Returns a window handle (a WindowHandle: Mono's SOAP formatter can't carry an IntPtr); IntPtr.Zero is a possible value.
        /// </summary>
        WindowHandle GetActiveDocumentWindowHandle();

        /// <summary>
        /// Inserts strem into the active document.
        /// </summary>
        /// <param name="stream">the data stream</param>
        void Insert(string stream);

        /// <summary>
        /// Time of the last update of the active document, per the delegate of the same name above.
        /// </summary>
        DateTime GetDateTimeOfActivedDocument();
    }

    /// <summary>
    /// While user insert reference, this delegate will be invoked.
    /// </summary>
    /// <param name="bibliographies">selected bibliographies</param>
    [Serializable]
    public delegate void InsertReferencesHandler(Bibliography[] bibliographies);

    /// <summary>
    /// Stream counterpart of InsertReferencesHandler, matching the Insert(string) overload.
    /// </summary>
    [Serializable]
    public delegate void InsertReferencesStreamHandler(string stream);
}
