/*
 * Adapts a WeifenLuo DockPanel to the IDockPanel interface, so callers can show, activate and
 * track docked content without using the docking library's concrete types. Most members forward
 * directly to the panel, and the events are subscribed on the panel itself. ActiveDocument instead
 * reads the active content of the document pane.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeifenLuo.WinFormsUI.Docking;

namespace ScreenArchitect
{
    public class DockPanelWrapper : IDockPanel
    {
        private readonly DockPanel _panel;

        public DockPanelWrapper(DockPanel panel)
        {
            if (panel == null)
            {
                throw new ArgumentNullException("panel");
            }
            _panel = panel;
        }

        #region IDockPanel Members

        public IEnumerable<IDockContent> Contents
        {
            get { return _panel.Contents; }
        }

        /// <summary>
        /// content must be a DockContent; any other IDockContent throws InvalidCastException.
        /// </summary>
        public void ShowContentAsDocument(IDockContent content)
        {
            ((DockContent)content).Show(_panel, DockState.Document);
        }

        /// <summary>
        /// Same cast rule as ShowContentAsDocument.
        /// </summary>
        public void Activate(IDockContent content)
        {
            ((DockContent)content).Activate();
        }

        public event EventHandler ActiveContentChanged
        {
            add { _panel.ActiveContentChanged += value; }
            remove { _panel.ActiveContentChanged -= value; }
        }

        public event EventHandler ActiveDocumentChanged
        {
            add { _panel.ActiveDocumentChanged += value; }
            remove { _panel.ActiveDocumentChanged -= value; }
        }

        public event EventHandler ActivePaneChanged
        {
            add { _panel.ActivePaneChanged += value; }
            remove { _panel.ActivePaneChanged -= value; }
        }

        /// <summary>
        /// The document shown in the document pane. Under Mono the panel's focus manager gets no
        /// window hooks, so DockPanel.ActiveDocument keeps the document that was active first.
        /// </summary>
        public IDockContent ActiveDocument
        {
            get
            {
                // Uses the active document pane, or else the first pane in Document state; for
                // example, with no active pane but one document pane, that pane's active content
                // is returned. Only when no such pane exists does it fall back to
                // DockPanel.ActiveDocument.
                DockPane pane = _panel.ActiveDocumentPane ?? _panel.Panes.FirstOrDefault(p => p.DockState == DockState.Document);
                return pane != null ? pane.ActiveContent : _panel.ActiveDocument;
            }
        }

        public IDockContent ActiveContent
        {
            get { return _panel.ActiveContent; }
        }

        #endregion
    }
}
