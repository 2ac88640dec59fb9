/*
 * Wraps a docking panel from the WeifenLuo DockPanel Suite library. It raises events when the
 * active content, document or pane changes, exposes the active items and all contents, and shows
 * or activates content.
 */
using System.Collections.Generic;
using System;
using WeifenLuo.WinFormsUI.Docking;

namespace ScreenArchitect
{
    public interface IDockPanel
    {
        event EventHandler ActiveContentChanged;
        event EventHandler ActiveDocumentChanged;
        event EventHandler ActivePaneChanged;
        
        IDockContent ActiveDocument { get; }
        void ShowContentAsDocument(IDockContent content);
        void Activate(IDockContent content);
        IDockContent ActiveContent { get; }
        IEnumerable<IDockContent> Contents { get; }
    }
}
