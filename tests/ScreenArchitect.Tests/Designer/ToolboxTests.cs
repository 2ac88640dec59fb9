/*
 * Checks the designer toolbox on its own, with no project. One test wires the toolbox into a bare
 * DesignSurface as the host's IToolboxService and checks that a click and a double-click each
 * create one control. The other checks how entries are grouped under category headings and that
 * Pointer clears the selection. Entries are the toolbox's child Buttons, found by their text
 * through Entry.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Toolbox;
using Xunit;

namespace ScreenArchitect.Tests.Designer
{
    public class ToolboxTests
    {
        /// <summary>
        /// The attribute puts this empty control under Shapes, which gives the listing test a
        /// second category.
        /// </summary>
        [ToolboxCategory(ToolboxCategories.Shapes)]
        public class ShapeFixture : Control
        {
        }

        [Fact]
        public void Click_on_item_creates_it_on_the_surface_and_marks_it_used_and_a_double_click_creates_it_once()
        {
            using (var surface = new DesignSurface(typeof(UserControl)))
            using (var form = new Form())
            {
                var toolbox = new Toolbox();
                form.Controls.Add(toolbox);
                form.Show();
                var host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
                // The toolbox is registered as the host's toolbox service and given the host, so a
                // click can create the chosen item on the root component.
                host.AddService(typeof(IToolboxService), toolbox);
                toolbox.DesignerHost = host;
                toolbox.AddToolboxItem(typeof(Button));

                Button entry = Entry(toolbox, "Button");
                entry.PerformClick();

                Assert.Single(((Control)host.RootComponent).Controls.OfType<Button>());
                // Once the click has created the control, no toolbox item is left selected.
                Assert.Null(toolbox.GetSelectedToolboxItem());

                // A double-click as the window system delivers it: press, release, second press as a double-click, release.
                foreach (int message in new[] { 0x201, 0x202, 0x203, 0x202 })
                {
                    // WndProc is not public, so it is invoked by reflection with messages built
                    // for the entry's own handle.
                    typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(entry, new object[] { Message.Create(entry.Handle, message, (IntPtr)1, (IntPtr)0x50005) });
                }

                // Two buttons in total: the earlier click made one, and the whole double-click
                // made only one more, not one for each press.
                Assert.Equal(2, ((Control)host.RootComponent).Controls.OfType<Button>().Count());
            }
        }

        [Fact]
        public void Items_are_listed_under_their_category_and_pointer_clears_the_selection()
        {
            using (var form = new Form())
            {
                var toolbox = new Toolbox();
                form.Controls.Add(toolbox);
                form.Show();
                toolbox.AddToolboxItem(typeof(Button));
                toolbox.AddToolboxItem(typeof(ShapeFixture));
                toolbox.AddToolboxItem(typeof(Label));

                // Ordered by Top, Pointer comes first, then each category heading followed by its
                // items. Button and Label are listed under Controls.
                Assert.Equal(new[] { "Pointer", "Controls", "Button", "Label", "Shapes", "ShapeFixture" },
                             toolbox.Controls.Cast<Control>().OrderBy(c => c.Top).Select(c => c.Text));

                Entry(toolbox, "ShapeFixture").PerformClick();
                Assert.Equal("ShapeFixture", toolbox.GetSelectedToolboxItem().DisplayName);
                // Selecting an item also sets SelectedCategory to that item's category.
                Assert.Equal(ToolboxCategories.Shapes, toolbox.SelectedCategory);

                Entry(toolbox, "Pointer").PerformClick();
                Assert.Null(toolbox.GetSelectedToolboxItem());
            }
        }

        /// <summary>
        /// Single fails if no entry, or more than one, has that text.
        /// </summary>
        private static Button Entry(Toolbox toolbox, string text)
        {
            return toolbox.Controls.OfType<Button>().Single(b => b.Text == text);
        }
    }
}
