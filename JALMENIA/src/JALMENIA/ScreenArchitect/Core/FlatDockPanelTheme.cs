using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace JALMENIA.ScreenArchitect.Core
{
    /// <summary>
    /// The plainest DockPanel Suite theme. The library's own default theme (the one a new DockPanel
    /// holds) works, but its tab strips and pane captions are zero high, so documents cannot be
    /// switched and tool windows have no title, and under Mono its auto-hide strip covers the
    /// docked windows. This theme keeps that default's other factories and replaces those three.
    /// Set it on the panel before any content is shown.
    /// </summary>
    public class FlatDockPanelTheme : ThemeBase
    {
        /// <param name="defaults">The theme a new DockPanel holds, whose factories are taken over.</param>
        public FlatDockPanelTheme(ThemeBase defaults)
        {
            DockPanelExtender from = defaults.Extender;
            Extender.AutoHideWindowFactory = from.AutoHideWindowFactory;
            Extender.DockIndicatorFactory = from.DockIndicatorFactory;
            Extender.DockOutlineFactory = from.DockOutlineFactory;
            Extender.DockPaneSplitterControlFactory = from.DockPaneSplitterControlFactory;
            Extender.DockWindowFactory = from.DockWindowFactory;
            Extender.PaneIndicatorFactory = from.PaneIndicatorFactory;
            Extender.PanelIndicatorFactory = from.PanelIndicatorFactory;
            Extender.WindowSplitterControlFactory = from.WindowSplitterControlFactory;
            Extender.DockPaneStripFactory = new FlatDockPaneStripFactory();
            Extender.DockPaneCaptionFactory = new FlatDockPaneCaptionFactory();
            Extender.AutoHideStripFactory = new HiddenAutoHideStripFactory();
        }

        private class FlatDockPaneStripFactory : DockPanelExtender.IDockPaneStripFactory
        {
            public DockPaneStripBase CreateDockPaneStrip(DockPane pane)
            {
                return new FlatDockPaneStrip(pane);
            }
        }

        private class FlatDockPaneCaptionFactory : DockPanelExtender.IDockPaneCaptionFactory
        {
            public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane)
            {
                return new FlatDockPaneCaption(pane);
            }
        }

        private class HiddenAutoHideStripFactory : DockPanelExtender.IAutoHideStripFactory
        {
            public AutoHideStripBase CreateAutoHideStrip(DockPanel panel)
            {
                return new HiddenAutoHideStrip(panel);
            }
        }

        /// <summary>
        /// The auto-hide strip spans the whole panel and relies on its Region to leave the docked
        /// windows uncovered, which Mono ignores; so it stays hidden, and auto-hidden contents get
        /// no tabs.
        /// </summary>
        private class HiddenAutoHideStrip : AutoHideStripBase
        {
            public HiddenAutoHideStrip(DockPanel panel)
                : base(panel)
            {
                Visible = false;
            }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                return Rectangle.Empty;
            }

            protected override IDockContent HitTest(Point point)
            {
                return null;
            }

            protected override int MeasureHeight()
            {
                return 0;
            }
        }

        /// <summary>
        /// One tab per content, left to right; the active one is drawn light, and as a document it
        /// has a close button. The tab bounds are worked out while painting.
        /// </summary>
        private class FlatDockPaneStrip : DockPaneStripBase
        {
            private const int TabPadding = 6;
            private Rectangle _closeButton;

            public FlatDockPaneStrip(DockPane pane)
                : base(pane)
            {
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            }

            /// <summary>
            /// A tool window holding a single content shows only its caption.
            /// </summary>
            protected override int MeasureHeight()
            {
                if (Appearance == DockPane.AppearanceStyle.ToolWindow && Tabs.Count <= 1)
                {
                    return 0;
                }
                return Font.Height + 2 * TabPadding;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(SystemColors.Control);
                _closeButton = Rectangle.Empty;
                int x = 0;
                for (int i = 0; i < Tabs.Count; i++)
                {
                    Tab tab = Tabs[i];
                    string text = tab.Content.DockHandler.TabText;
                    var textBounds = new Rectangle(x, 0, TextRenderer.MeasureText(text, Font).Width + 2 * TabPadding, Height - 1);
                    var bounds = textBounds;
                    bool active = tab.Content == DockPane.ActiveContent;
                    bool closable = active && Appearance == DockPane.AppearanceStyle.Document;
                    if (closable)
                    {
                        _closeButton = new Rectangle(textBounds.Right, (Height - Font.Height) / 2, Font.Height, Font.Height);
                        bounds.Width += Font.Height + TabPadding;
                    }
                    tab.Rectangle = bounds;
                    if (active)
                    {
                        e.Graphics.FillRectangle(SystemBrushes.Window, bounds);
                    }
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds);
                    TextRenderer.DrawText(e.Graphics, text, Font, textBounds, SystemColors.ControlText,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
                    if (closable)
                    {
                        Rectangle cross = Rectangle.Inflate(_closeButton, -3, -3);
                        e.Graphics.DrawLine(SystemPens.ControlText, cross.Left, cross.Top, cross.Right, cross.Bottom);
                        e.Graphics.DrawLine(SystemPens.ControlText, cross.Left, cross.Bottom, cross.Right, cross.Top);
                    }
                    x = bounds.Right;
                }
            }

            protected override void OnRefreshChanges()
            {
                Invalidate();
            }

            /// <summary>
            /// The close button closes the active document as a middle click on its tab does.
            /// </summary>
            protected override void OnMouseClick(MouseEventArgs e)
            {
                base.OnMouseClick(e);
                if (e.Button == MouseButtons.Left && _closeButton.Contains(e.Location))
                {
                    TryCloseTab(HitTest(e.Location));
                }
            }

            protected override int HitTest(Point point)
            {
                for (int i = 0; i < Tabs.Count; i++)
                {
                    if (Tabs[i].Rectangle.HasValue && Tabs[i].Rectangle.Value.Contains(point))
                    {
                        return i;
                    }
                }
                return -1;
            }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                return tab.Rectangle ?? Rectangle.Empty;
            }

            protected override void EnsureTabVisible(IDockContent content)
            {
            }

            /// <summary>
            /// The library closes a tab on the middle button's press, which removes this strip
            /// before the release; Mono then takes the middle button as still held, and menu items
            /// no longer take clicks. So the tab closes on the release.
            /// </summary>
            protected override void OnMouseDown(MouseEventArgs e)
            {
                if (e.Button != MouseButtons.Middle)
                {
                    base.OnMouseDown(e);
                }
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                int index = HitTest(e.Location);
                if (e.Button == MouseButtons.Middle && index != -1)
                {
                    TryCloseTab(index);
                }
            }

            /// <summary>
            /// Only used to outline a tab while it is dragged, which the panel does not allow
            /// under Mono.
            /// </summary>
            public override GraphicsPath GetOutline(int index)
            {
                return new GraphicsPath();
            }
        }

        /// <summary>
        /// The tool window's title on a plain bar, highlighted while the pane is active.
        /// </summary>
        private class FlatDockPaneCaption : DockPaneCaptionBase
        {
            public FlatDockPaneCaption(DockPane pane)
                : base(pane)
            {
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            }

            protected override int MeasureHeight()
            {
                return Font.Height + 6;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                bool active = DockPane.IsActivated;
                e.Graphics.Clear(active ? SystemColors.ActiveCaption : SystemColors.InactiveCaption);
                TextRenderer.DrawText(e.Graphics, DockPane.CaptionText, Font, ClientRectangle,
                    active ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            }

            protected override void OnRefreshChanges()
            {
                Invalidate();
            }
        }
    }
}
