/*
 * Provides two remotable IOfficeService implementations: one passes each call to the static
 * OfficeServiceProxy members and the other to WpsOfficeServiceProxy, and those members decide what
 * actually happens. Deriving from MarshalByRefObject means remote callers reach the object through
 * a proxy, so the calls run in the process that hosts it.
 */
using EvleVo.KMS.Clients.Model;
using System;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    [Serializable]
    public class OfficeServiceImplement : MarshalByRefObject, IOfficeService
    {
        /// <summary>
        /// Both Insert overloads forward their argument unchanged. This one takes Bibliography
        /// objects and the other takes a string.
        /// </summary>
        public void Insert(Bibliography[] bibliographies)
        {
            OfficeServiceProxy.OnInsertReferences(bibliographies);
        }
        public WindowHandle GetActiveDocumentWindowHandle()
        {
            return OfficeServiceProxy.OnGetActiveDocumentWindowHandle();
        }

        public void Insert(string stream)
        {
            OfficeServiceProxy.OnInsertReferencesStream(stream);
        }

        public DateTime GetDateTimeOfActivedDocument()
        {
            return OfficeServiceProxy.OnGetDateTimeOfActivedDocument();
        }
    }

    /// <summary>
    /// WPS 服务
    /// </summary>
    [Serializable]
    public class WpsServiceImplement : MarshalByRefObject, IOfficeService
    {
        /// <summary>
        /// Mirrors OfficeServiceImplement member for member, targeting the WPS proxy instead.
        /// </summary>
        public void Insert(Bibliography[] bibliographies)
        {
            WpsOfficeServiceProxy.OnInsertReferences(bibliographies);
        }
        public WindowHandle GetActiveDocumentWindowHandle()
        {
            return WpsOfficeServiceProxy.OnGetActiveDocumentWindowHandle();
        }

        public void Insert(string stream)
        {
            WpsOfficeServiceProxy.OnInsertReferencesStream(stream);
        }

        public DateTime GetDateTimeOfActivedDocument()
        {
            return WpsOfficeServiceProxy.OnGetDateTimeOfActivedDocument();
        }
    }
}
