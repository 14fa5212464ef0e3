// Stand-in for the Word object model (Microsoft.Office.Interop.Word): the application, its documents, windows and events.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Word
{
    public delegate void ApplicationEvents4_DocumentChangeEventHandler();
    public delegate void ApplicationEvents4_DocumentOpenEventHandler(Document Doc);
    public delegate void ApplicationEvents4_DocumentBeforeCloseEventHandler(Document Doc, ref bool Cancel);

    public interface ApplicationEvents4_Event
    {
        event ApplicationEvents4_DocumentChangeEventHandler DocumentChange;
        event ApplicationEvents4_DocumentOpenEventHandler DocumentOpen;
        event ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;
    }

    public interface _Application
    {
        Document ActiveDocument { get; }
        Window ActiveWindow { get; }
        Selection Selection { get; }
    }

    /// <summary>The Word application as a plain class, so a host (or test) makes one with new.</summary>
    public class Application : _Application, ApplicationEvents4_Event
    {
        public Application() { Documents = new Documents(this); }

        public Documents Documents { get; private set; }
        public Document ActiveDocument { get { return Documents.Active; } }
        public Window ActiveWindow { get { return ActiveDocument == null ? null : ActiveDocument.ActiveWindow; } }
        public Selection Selection { get { return ActiveWindow == null ? null : ActiveWindow.Selection; } }
        /// <summary>
        /// A fixed "14.0" unless set, where Word reports the version of the running application.
        /// </summary>
        public string Version { get; set; } = "14.0";
        public Microsoft.Office.Core.CommandBars CommandBars { get; } = new Microsoft.Office.Core.CommandBars();

        public event ApplicationEvents4_DocumentChangeEventHandler DocumentChange;
        public event ApplicationEvents4_DocumentOpenEventHandler DocumentOpen;
        public event ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;

        internal void OnDocumentChange() { if (DocumentChange != null) DocumentChange(); }
        internal void OnDocumentOpen(Document doc) { if (DocumentOpen != null) DocumentOpen(doc); }
        internal bool OnDocumentBeforeClose(Document doc)
        {
            bool cancel = false;
            if (DocumentBeforeClose != null) DocumentBeforeClose(doc, ref cancel);
            return cancel;
        }

        /// <summary>Closes every document (each may be kept open by a DocumentBeforeClose handler).</summary>
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            // All three arguments are ignored: nothing is saved and the application keeps running,
            // unlike Word, which saves or prompts as SaveChanges says and then exits.
            foreach (Document doc in new List<Document>(Documents.List)) doc.Close();
        }
    }

    public class ApplicationClass : Application { }

    public class Documents
    {
        readonly Application app;
        internal readonly List<Document> List = new List<Document>();
        internal Document Active;
        int made;

        internal Documents(Application app) { this.app = app; }

        /// <summary>A new empty document ("Document1", ...) that becomes the active one.</summary>
        public Document Add()
        {
            var doc = new Document(app, "Document" + (++made), "");
            List.Add(doc);
            doc.Activate();
            return doc;
        }

        /// <summary>Opens a plain text file as a document (paragraphs end in \r, as in Word).</summary>
        public Document Open(string FileName)
        {
            var doc = new Document(app, System.IO.Path.GetFileName(FileName), System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(FileName)));
            // Reads the file only as plain text, where Word's Open also reads its own document
            // formats.
            string text = System.IO.File.ReadAllText(FileName).Replace("\r\n", "\r").Replace('\n', '\r');
            doc.Main.Replace(0, 0, text.EndsWith("\r") ? text.Substring(0, text.Length - 1) : text);
            List.Add(doc);
            doc.Activate();
            app.OnDocumentOpen(doc);
            return doc;
        }
    }

    public class Window
    {
        internal Window(Document doc)
        {
            Document = doc;
            Selection = new Selection(doc);
            ActivePane = new Pane(this);
        }

        internal Document Document { get; private set; }
        public Selection Selection { get; private set; }
        public Pane ActivePane { get; private set; }
        public string Caption { get { return caption ?? Document.Name; } set { caption = value; } }
        string caption;
    }

    public class Pane
    {
        internal Pane(Window window) { View = new View(window); }
        public View View { get; private set; }
    }

    public class View
    {
        readonly Window window;
        WdSeekView seek;
        internal View(Window window) { this.window = window; }

        /// <summary>Moving to the footnotes puts the selection at the start of the footnote text; back to the main text puts it at its start.</summary>
        public WdSeekView SeekView
        {
            get { return seek; }
            set
            {
                seek = value;
                // Any value but wdSeekFootnotes, wdSeekEndnotes included, moves to the main text
                // here, where Word would move to the endnotes.
                Story story = value == WdSeekView.wdSeekFootnotes ? window.Document.Notes : window.Document.Main;
                window.Selection.Place(story, 0, 0);
            }
        }
    }

    public enum WdSeekView
    {
        wdSeekMainDocument = 0,
        wdSeekFootnotes = 7,
        wdSeekEndnotes = 8
    }
}
