using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;

namespace ScreenArchitect.Controls.Standard.Design
{
    /// <summary>
    /// Designer that turns RenderBackground on for every selected TransparentBackgroundControl
    /// while the left button drags, and off again on release. As an IMessageFilter it sees mouse
    /// messages for the whole application thread, not only those routed to this designer.
    /// </summary>
    public class TransparentBackgroundDesignerBase : ControlDesigner, IMessageFilter
    {
        /// <summary>
        /// Keeps the filter added at most once, and removed only if it was added.
        /// </summary>
        private bool _registeredHook;

        /// <summary>
        /// Win32 mouse message ids; every other message passes through untouched.
        /// </summary>
        private enum MouseMessages
        {
            WM_LBUTTONUP = 0x0202,
            WM_MOUSEMOVE = 0x0200
        }

        protected override void Dispose(bool disposing)
        {
            // Application holds registered filters, so without removal it keeps calling
            // PreFilterMessage on a disposed designer.
            if (_registeredHook)
            {
                Application.RemoveMessageFilter(this);
                _registeredHook = false;
            }
            base.Dispose(disposing);

        }

        /// <summary>
        /// Runs for every message on the thread. Repeated moves are cheap because
        /// SetAllSelectedTransparentLinks refreshes only when some flag actually changes.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            switch ((MouseMessages)m.Msg)
            {
                case MouseMessages.WM_LBUTTONUP:
                    SetAllSelectedTransparentLinks(false);
                    break;
                case MouseMessages.WM_MOUSEMOVE:
                    // Reads the live button state, so hovering without the left button held
                    // changes nothing.
                    if (Control.MouseButtons == MouseButtons.Left)
                    {
                        SetAllSelectedTransparentLinks(true);
                    }
                    break;
            }
            //I don't want to ever actually filter the message out
            return false;
        }

        public override void Initialize(System.ComponentModel.IComponent component)
        {
            // Registered for every component; only TransparentBackgroundControl instances also get
            // the selection and drag hooks below.
            RegisterDesignerAsMessageFilter();
            if (component is TransparentBackgroundControl)
            {
                BehaviorService behaviorService = (BehaviorService)component.Site.GetService(typeof(BehaviorService));
                ISelectionService selectionService = (ISelectionService)component.Site.GetService(typeof(ISelectionService));
                // before the selection changes, turn of this control's transparency and make sure we repaint...otherwise, we see the background hold while dragging!!
                selectionService.SelectionChanging += (a, b) => SetRenderBackground(Control, false);
                // Re-enables transparency when a selection is made by pressing on a control and
                // dragging straight away.
                selectionService.SelectionChanged += (a, b) => SetAllSelectedTransparentLinks(Control.MouseButtons == MouseButtons.Left);
                // Mono's design surface never creates a BehaviorService; there the message filter
                // and OnMouseDragBegin alone switch the transparency.
                if (behaviorService != null)
                {
                    // start the drag by setting the transparency - this can happend when the cursor doesn't 'move' back to the outlined control until a small dragby occurs
                    behaviorService.BeginDrag += (a, b) => SetRenderBackground(component, (Control.MouseButtons == MouseButtons.Left));
                    // ends a drag by releaing transparency
                    behaviorService.EndDrag += (a, b) => SetRenderBackground(component, false);
                }
            }
            base.Initialize(component);
        }

        private void RegisterDesignerAsMessageFilter()
        {
            if (!_registeredHook)
            {
                Application.AddMessageFilter(this);
                _registeredHook = true;
            }
        }


        /// <summary>
        /// Only the handlers attached after the type check in Initialize call this, so the cast
        /// holds. A null component is ignored.
        /// </summary>
        private void SetRenderBackground(IComponent component, bool renderBackground)
        {

            if (component == null) { return; }

            var renderBackgroundControl = (TransparentBackgroundControl)component;
            // No change means no parent refresh.
            if (renderBackgroundControl.RenderBackground == renderBackground) { return; }
            renderBackgroundControl.RenderBackground = renderBackground;
            // The transparent area shows the parent, so the parent must repaint, not just this
            // control.
            if (renderBackgroundControl.Parent != null) { renderBackgroundControl.Parent.Refresh(); }

        }


        // bring in LINQ to get the selection
        private IEnumerable<TransparentBackgroundControl> GetSelectedTransparentControls()
        {
            var selectionService = (ISelectionService)GetService(typeof(ISelectionService));
            // With no selection service the result is empty, and callers do nothing.
            if (selectionService == null)
            {
                return Enumerable.Empty<TransparentBackgroundControl>();
            }
            // Non-transparent selected components are skipped. The query is lazy and reads the
            // selection when enumerated.
            return selectionService.GetSelectedComponents().Cast<object>().Where(
                       o => o is TransparentBackgroundControl
                ).Cast<TransparentBackgroundControl>();
        }


        // when a drag is initiated, this seems to be the one designer method that can be counted on..
        protected override void OnMouseDragBegin(int x, int y)
        {
            SetAllSelectedTransparentLinks(true);
            base.OnMouseDragBegin(x, y);
        }

        //when the mouse leaves the control, it should lose transparency
        protected override void OnMouseLeave()
        {
            SetAllSelectedTransparentLinks(false);
            base.OnMouseLeave();
        }



        /// <summary>
        /// Applies to all selected transparent controls, not only this designer's. For example,
        /// with three selected and two changing, the top-level parent still gets a single Refresh.
        /// </summary>
        private void SetAllSelectedTransparentLinks(bool renderBackground)
        {
            bool isChanged = false;
            foreach (var tranparentBackgroundControl in GetSelectedTransparentControls())
            {
                if (tranparentBackgroundControl.RenderBackground != renderBackground)
                {
                    isChanged = true;
                    tranparentBackgroundControl.RenderBackground = renderBackground;
                }
            }
            if (isChanged)
            {
                GetTopLevelParent().Refresh();
            }
        }

        /// <summary>
        /// Walks to the root so that one refresh covers every selected control, whatever its
        /// parent. Control must not be null.
        /// </summary>
        private Control GetTopLevelParent()
        {
            Control currentControl = Control;

            while (currentControl.Parent != null)
            {
                currentControl = currentControl.Parent;
            }
            return currentControl;
        }
    }
}
