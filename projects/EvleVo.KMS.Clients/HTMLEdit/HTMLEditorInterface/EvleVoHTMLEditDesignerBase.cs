/*
 * Provides a base designer that attaches to an HTML editor core and receives its keyboard, mouse
 * and clipboard-style events through overridable hooks. A core is attached by assigning it, either
 * directly or through the extender interface property. The setter keeps the designer registered
 * only in the DesignerContainer of the core it currently holds. Every event hook returns Continue
 * by default, so a subclass overrides only the events it handles. Dispose unregisters from the
 * current core and then runs CoreDisposed, the same hook that the core-disposed event handler
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MSHTML;

namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorInterface
{
    public abstract class EvleVoHTMLEditDesignerBase : IDisposable,IHTMLEditorCoreExtender
    {
        private EventHandler EditorCoreDisposedHandle;

        public EvleVoHTMLEditDesignerBase()
        {
            // Wraps EditorCoreDisposed in a delegate that is held for the object's lifetime.
            this.EditorCoreDisposedHandle = new EventHandler(this.EditorCoreDisposed);
        }

        private IHTMLEditorCore _EditorCore;

        public IHTMLEditorCore EditorCore
        {
            get { return this._EditorCore; }
            set 
            {
                // Reassigning the same core does nothing, which avoids removing this designer from
                // the container and adding it straight back.
                if (this._EditorCore == value)
                    return;

                if (this._EditorCore != null)
                {
                    // Unregisters from the old core before switching, so moving from core A to
                    // core B leaves the designer only in B's container.
                    this._EditorCore.DesignerContainer.Remove(this);
                }
                this._EditorCore = value;
                // The Contains check stops a duplicate entry if the container already holds this
                // designer; assigning null clears the attachment without adding it anywhere.
                if (this._EditorCore != null && this._EditorCore.DesignerContainer.Contains(this) == false)
                {
                    this._EditorCore.DesignerContainer.Add(this);
                }
            }
        }

        /// <summary>
        /// The lifecycle notifications do nothing by default; a subclass overrides the ones it
        /// needs.
        /// </summary>
        public virtual void NotifyActive()
        {
            return;
        }

        public virtual void NotifyDeActive()
        {
            ;
        }

        public virtual void NotifyFouce()
        {
            ;
        }

        public virtual void NotifyLose()
        {
            ;
        }

        public virtual void EditorFirstInit()
        {
            ;
        }

        /// <summary>
        /// Each hook from here on returns Continue unless it is overridden; a subclass returns a
        /// different result only from the events it acts on.
        /// </summary>
        public virtual HTMLEditorCommon.EventProcessResult KeyDown(IHTMLElement souces, IHTMLEventObj pIEventObj)
        {
            return HTMLEditorCommon.EventProcessResult.Continue;
        }

        public virtual HTMLEditorCommon.EventProcessResult KeyUp(IHTMLElement souces, IHTMLEventObj pIEventObj)
        {
            return HTMLEditorCommon.EventProcessResult.Continue;
        }

        public virtual HTMLEditorCommon.EventProcessResult KeyPress(IHTMLElement souces, IHTMLEventObj pIEventObj)
        {
            return HTMLEditorCommon.EventProcessResult.Continue;
        }

        public virtual HTMLEditorCommon.EventProcessResult MouseLeave(IHTMLElement souces, EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon.HTMLEditMouseEvent args)
        {
            return HTMLEditorCommon.EventProcessResult.Continue;
        }

        public virtual HTMLEditorCommon.EventProcessResult MouseOut(IHTMLElement souces, EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon.HTMLEditMouseEvent args)
        {
            return HTMLEditorCommon.EventProcessResult.Continue;
        }

        public virtual HTMLEditorCommon.EventProcessResult MouseOver(IHTMLElement souces, EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon.HTMLEditMouseEvent args)
        {
            return HTMLEditorCommon.EventProcessResult.Continue;
        }

        public virtual HTMLEditorCommon.EventProcessResult MouseClick(IHTMLElement souces, EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon.HTMLEditMouseEvent args)
        {
            return HTMLEditorCommon.EventProcessResult.Continue;
        }

        public virtual HTMLEditorCommon.EventProcessResult MouseMove(IHTMLElement souces, EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon.HTMLEditMouseEvent args)
        {
            return HTMLEditorCommon.EventProcessResult.Continue;
        }

        public virtual HTMLEditorCommon.EventProcessResult MouseDBClick(IHTMLElement souces, EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon.HTMLEditMouseEvent args)
        {
            return HTMLEditorCommon.EventProcessResult.Continue;
        }

        public virtual HTMLEditorCommon.EventProcessResult MouseDown(IHTMLElement souces, EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon.HTMLEditMouseEvent args)
        {
            return HTMLEditorCommon.EventProcessResult.Continue;
        }

        public virtual HTMLEditorCommon.EventProcessResult MouseUp(IHTMLElement souces, EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon.HTMLEditMouseEvent args)
        {
            return HTMLEditorCommon.EventProcessResult.Continue;
        }

        public virtual HTMLEditorCommon.EventProcessResult ContextMenu(IHTMLElement souces, EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon.HTMLEditMouseEvent args)
        {
            return HTMLEditorCommon.EventProcessResult.Continue;
        }

        public virtual HTMLEditorCommon.EventProcessResult Pause()
        {
            return HTMLEditorCommon.EventProcessResult.Continue;
        }

        public virtual HTMLEditorCommon.EventProcessResult Copy()
        {
            return HTMLEditorCommon.EventProcessResult.Continue;
        }

        public virtual HTMLEditorCommon.EventProcessResult Cut()
        {
            return HTMLEditorCommon.EventProcessResult.Continue;
        }

        public virtual HTMLEditorCommon.EventProcessResult Undo()
        {
            return HTMLEditorCommon.EventProcessResult.Continue;
        }

        #region IDisposable 成员

        public void Dispose()
        {
            // Only the container link is removed, so _EditorCore still references the core
            // afterwards; CoreDisposed runs even when no core was attached.
            if (this.EditorCore != null)
            {
                this.EditorCore.DesignerContainer.Remove(this);
            }
            this.CoreDisposed();
        }

        #endregion

        private void EditorCoreDisposed(object sender, EventArgs e)
        {
            // Sends the core's disposal notification into the same overridable CoreDisposed hook
            // that Dispose uses.
            CoreDisposed();
        }

        /// <summary>
        /// Cleanup hook for subclasses, empty by default; it can run more than once if Dispose is
        /// called and the core-disposed handler also fires.
        /// </summary>
        protected virtual void CoreDisposed()
        {
        }

        #region IHTMLEditorCoreExtender 成员

        public IHTMLEditorCore HTMLEditorCore
        {
            get
            {
                return this.EditorCore;
            }
            set
            {
                // Goes through the EditorCore setter, so an assignment made via the extender
                // interface gets the same container registration and unregistration.
                this.EditorCore = value;
            }
        }
        #endregion
    }
}
