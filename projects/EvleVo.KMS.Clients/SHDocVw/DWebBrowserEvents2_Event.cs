/*
 * Exposes five of the browser control's DWebBrowserEvents2 notifications as .NET events:
 * navigation start, navigation and document completion, and two new-window requests.
 * ComEventInterface pairs the type with its source interface, and TypeIdentifier makes it an
 * embedded interop type equivalent to the SHDocVw one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace SHDocVw
{
    [ComEventInterface(typeof(DWebBrowserEvents2), typeof(DWebBrowserEvents2))]
    [TypeIdentifier("eab22ac0-30c1-11cf-a7eb-0000c05bae0b", "SHDocVw.DWebBrowserEvents2_Event")]
    [ComImport, Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D")]
    public interface DWebBrowserEvents2_Event
    {
        event DWebBrowserEvents2_BeforeNavigate2EventHandler BeforeNavigate2;

        event DWebBrowserEvents2_NewWindow2EventHandler NewWindow2;

        event DWebBrowserEvents2_NavigateComplete2EventHandler NavigateComplete2;

        event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;

        event DWebBrowserEvents2_NewWindow3EventHandler NewWindow3;
    }
}
