/*
 * Tests container and list controls end to end. RoundTrip converts designer controls to models on
 * a saved screen, loads the screen back from the store, renders it to HTML into a temporary
 * folder, and converts the loaded models back to designer controls, so one call covers the
 * converter, the store and the renderer. Other tests drive the property editors through a minimal
 * editor service whose dialog answer the test supplies, rename a tab page through the designer's
 * alternative properties view, and invoke the tab set's designer commands through a fixed
 * selection service. Editor and command tests first set the process-wide IoC container to one
 * holding the default control adoptor.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using JALMENIA.Commons.Clipboard;
using JALMENIA.ScreenArchitect.PrototypeDesigner;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Content;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.Rendering;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls;
using JALMENIA.ScreenArchitect.StandardControls.ControlBuilder;
using JALMENIA.ScreenArchitect.StandardControls.Design;
using JALMENIA.ScreenArchitect.StandardControls.Design.Converter;
using JALMENIA.ScreenArchitect.StandardControls.Generator.Html.Rendering;
using ScreenArchitect.Core.Store.ControlBuilder;
using ScreenArchitect.Store.ControlBuilder;
using ScreenArchitect.Tests.Core;
using ScreenArchitect.Tests.Store;
using Xunit;
using ColumnModel = JALMENIA.ScreenArchitect.StandardControls.Models.ColumnStyle;
using Component = Castle.MicroKernel.Registration.Component;
using IoC = JALMENIA.Commons.IoC;
using ItemList = JALMENIA.Commons.ItemList<string>;
using Control = System.Windows.Forms.Control;
using RowModel = JALMENIA.ScreenArchitect.StandardControls.Models.RowStyle;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;
using Models = JALMENIA.ScreenArchitect.StandardControls.Models;
using TableModel = JALMENIA.ScreenArchitect.StandardControls.Models.TableModel;

namespace ScreenArchitect.Tests.Controls
{
    public class ContainerAndListTests
    {
        /// <summary>
        /// ShowDialog hands the editor's form to the test's function instead of showing it modally,
        /// and the result that function returns is what the editor acts on.
        /// </summary>
        private class EditorService : IWindowsFormsEditorService
        {
            public Func<Form, DialogResult> Dialog;
            public DialogResult ShowDialog(Form dialog) => Dialog(dialog);
            public void DropDownControl(Control control) { }
            public void CloseDropDown() { }
        }

        /// <summary>
        /// Always reports the one primary selection. Its events accept handlers but never raise,
        /// and setting the selection does nothing.
        /// </summary>
        private class SelectionService : ISelectionService
        {
            public object PrimarySelection { get; set; }
            public int SelectionCount => 1;
            public event EventHandler SelectionChanged { add { } remove { } }
            public event EventHandler SelectionChanging { add { } remove { } }
            public bool GetComponentSelected(object component) => component == PrimarySelection;
            public ICollection GetSelectedComponents() => new[] { PrimarySelection };
            public void SetSelectedComponents(ICollection components) { }
            public void SetSelectedComponents(ICollection components, SelectionTypes selectionType) { }
        }

        /// <summary>
        /// Design controls to models on a saved screen, the screen loaded again, its page rendered into
        /// <paramref name="output"/> and its models turned back into design controls.
        /// </summary>
        private static Control[] RoundTrip(OpenProject project, string output, out string html, params Control[] designs)
        {
            var converter = project.Container.Resolve<ModelControlConverter>();
            var screen = project.NewScreen(project.NewPackage(), "Containers");
            // Each top-level design control gets a fresh converter context. Nested children are
            // converted as part of their parent.
            foreach (Control design in designs)
                screen.Controls.Add(converter.ConvertToModel(new ModelControlConverter.Context(), design));
            project.Container.Resolve<ScreenRepository>().Save(screen);

            // Reads the screen back through the store by id, so the assertions see what was saved
            // rather than the in-memory models.
            var loaded = project.Container.Resolve<IModelRepository<Screen>>().Get(screen.Id);
            var names = new FileNameGenerator();
            // The render context is in force only for the Render call. Within it, generated files
            // are written under the output folder, and the page's HTML is returned.
            using (new RenderContext(new FileSystemContentStore(output, names), new InteractionService(names)))
                html = project.Container.Resolve<IHtmlRenderer>().Render(loaded);
            // Loaded controls are sorted by z-order before conversion, so tests index the result
            // in that order, for example loaded[0] as the table.
            return loaded.Controls.SortByZOrder().Select(c => (Control)converter.ConvertToDesigner(new ModelControlConverter.Context(), c)).ToArray();
        }

        /// <summary>
        /// A fresh folder name in the temp directory for each call, so rendered files from
        /// different tests never mix.
        /// </summary>
        private static string Output() => Path.Combine(Path.GetTempPath(), "sa-controls-" + Guid.NewGuid().ToString("N"));

        [Fact]
        public void Panel_with_form_controls_and_a_group_box_with_a_list_is_saved_loaded_and_rendered()
        {
            using (var project = new OpenProject(Orm.Store.Postgres))
            {
                var panel = new PrototypePanel { Name = "panel", BackColor = Color.LightYellow, Size = new Size(400, 300) };
                panel.Controls.Add(new PrototypeCheckBox { Name = "check", Checked = true });
                panel.Controls.Add(new PrototypeRadioButton { Name = "radio", Checked = true });
                panel.Controls.Add(new PrototypeTextBox { Name = "text", Multiline = true });
                panel.Controls.Add(new PrototypeComboBox { Name = "combo", ListItems = new ItemList("Red|Green"), SelectedItem = "Green" });
                var group = new PrototypeGroupBox { Name = "group" };
                group.Controls.Add(new PrototypeListBox { Name = "list", ListItems = new ItemList("One|Two") });
                panel.Controls.Add(group);

                string html;
                var loaded = (PrototypePanel)RoundTrip(project, Output(), out html, panel).Single();

                // Compares ARGB values because a named colour is not Equal to an unnamed colour
                // with the same components, which is what a loaded colour is.
                Assert.Equal(Color.LightYellow.ToArgb(), loaded.BackColor.ToArgb());
                Assert.True(((PrototypeCheckBox)loaded.Controls["check"]).Checked);
                Assert.True(((PrototypeRadioButton)loaded.Controls["radio"]).Checked);
                Assert.True(((PrototypeTextBox)loaded.Controls["text"]).Multiline);
                var combo = (PrototypeComboBox)loaded.Controls["combo"];
                Assert.Equal(new[] { "Red", "Green" }, combo.ListItems.ToArray());
                Assert.Equal("Green", combo.SelectedItem);
                // The list sits inside a group box inside the panel, so the assertion checks
                // children two levels deep.
                var list = (PrototypeListBox)((PrototypeGroupBox)loaded.Controls["group"]).Controls["list"];
                Assert.Equal(new[] { "One", "Two" }, list.ListItems.ToArray());

                // The combo box renders as a single select with its selected item marked. The list
                // box renders as a select with multiple set.
                Assert.Matches("<select[^>]*><option>Red</option><option selected=\"selected\">Green</option></select>", html);
                Assert.Matches("<select multiple=\"multiple\"[^>]*><option>One</option><option>Two</option></select>", html);
            }
        }

        [Fact]
        public void Table_with_children_in_cells_and_tab_sets_are_saved_loaded_and_rendered_with_one_tab_setup_per_page()
        {
            using (var project = new OpenProject(Orm.Store.Postgres))
            {
                var table = new PrototypeTable { Name = "table", Size = new Size(200, 100) };
                var model = new TableModel();
                // The first column keeps the default size type, which is read back as "Absolute
                // 80". The second column is Percent 100.
                model.Columns.Add(new ColumnModel { Width = 80 });
                model.Columns.Add(new ColumnModel { SizeType = SizeType.Percent, Width = 100 });
                model.Rows.Add(new RowModel { Height = 30 });
                model.Rows.Add(new RowModel { Height = 40 });
                table.Model = model;
                // Places the check box in column 1, row 1, the lower-right cell of the 2×2 grid.
                table.Controls.Add(new PrototypeCheckBox { Name = "cell" }, 1, 1);

                var tabs = new PrototypeTabSet { Name = "tabs", Size = new Size(300, 200) };
                var first = new TabPage("First") { Name = "first" };
                first.Controls.Add(new PrototypeTextBox { Name = "text" });
                var second = new TabPage("Second") { Name = "second" };
                second.Controls.Add(new PrototypeListBox { Name = "list", ListItems = new ItemList("A") });
                tabs.TabPages.Add(first);
                tabs.TabPages.Add(second);
                first.BackColor = Color.Honeydew;

                string output = Output(), html;
                // A second tab set on the same page checks that the tab setup script is called
                // once per page, not once per tab set.
                var more = new PrototypeTabSet { Name = "more", Location = new Point(0, 210) };
                more.TabPages.Add(new TabPage("Third") { Name = "third" });
                var loaded = RoundTrip(project, output, out html, table, tabs, more);

                var loadedTable = (PrototypeTable)loaded[0];
                Assert.Equal(new[] { "Absolute 80", "Percent 100" }, loadedTable.GetModel().Columns.Select(c => c.SizeType + " " + c.Width));
                Assert.Equal(new[] { 30, 40 }, loadedTable.GetModel().Rows.Select(r => r.Height));
                Assert.Equal(new TableLayoutPanelCellPosition(1, 1), loadedTable.GetCellPosition(loadedTable.Controls["cell"]));
                var loadedTabs = (PrototypeTabSet)loaded[1];
                Assert.Equal(new[] { "First", "Second" }, loadedTabs.TabPages.Cast<TabPage>().Select(p => p.Text));
                var loadedFirst = loadedTabs.TabPages[0];
                // The page's Tag holds a Guid array whose first entry must survive the save and
                // load unchanged.
                Assert.Equal(((Guid[])first.Tag)[0], ((Guid[])loadedFirst.Tag)[0]);
                Assert.Equal(Color.Honeydew.ToArgb(), loadedFirst.BackColor.ToArgb());
                Assert.IsType<PrototypeTextBox>(loadedFirst.Controls["text"]);
                Assert.Equal(new[] { "A" }, ((PrototypeListBox)loadedTabs.TabPages[1].Controls["list"]).ListItems.ToArray());

                // The first row is 30px high and carries the column widths, 80px and 100px. The
                // second row is 40px high, and its second cell starts with the check box.
                Assert.Contains("<table style=\"border-collapse:collapse; table-layout:fixed\"><tr style=\"height:30px\"><td style=\"width:80px\"></td><td style=\"width:100px\"></td></tr><tr style=\"height:40px\"><td></td><td><input type=\"checkbox\"", html);
                Assert.Matches("class=\"tab-pane\"[^>]*><div[^>]*class=\"tab-page\"[^>]*><h2 class=\"tab\">First</h2>", html);
                // Exactly one setupAllTabs(); call appears, although the page holds two tab sets.
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(html, @"setupAllTabs\(\);"));
                // The tab script that defines setupAllTabs is written under js/ in the output
                // folder.
                Assert.Contains("setupAllTabs", File.ReadAllText(Path.Combine(output, "js/tabpane.js")));
            }
        }

        [Fact]
        public void Tab_page_renamed_in_the_designer_through_its_properties_view_is_saved()
        {
            using (var project = new OpenProject(Orm.Store.Postgres))
            {
                var repository = project.Container.Resolve<ScreenRepository>();
                var screen = project.NewScreen(project.NewPackage(), "Pages");
                var tabs = new Models.TabControl { Name = "tabs", Size = new Size(300, 200) };
                tabs.Controls.Add(new Models.TabPage { Name = "page", Text = "Old" });
                screen.Controls.Add(tabs);
                // The screen is saved with a single page titled "Old" before the designer opens
                // it.
                repository.Save(screen);

                // The designer content and its surface run on a UI thread.
                UiThread.Run(() =>
                {
                    // Services the designer content resolves, registered before the host surface
                    // and content are created.
                    project.Container.Register(Component.For<IClipboardMonitorService>().ImplementedBy<ClipboardMonitorService>(),
                                               Component.For<IOutputService>().ImplementedBy<OutputContent>());
                    var host = project.Container.Resolve<HostSurfaceManager>().GetHost(repository.Get(screen.Id));
                    var properties = project.Container.Resolve<IAlternativePropertiesSourceService>();
                    var content = new PrototypeDesignerContent(repository, properties);
                    content.SetHostControl(host);
                    content.Show();
                    var page = ((PrototypeTabSet)host.DesignerHost.Container.Components["tabs"]).TabPages[0];
                    // The page is edited through the alternative view the properties window shows,
                    // setting Text through TypeDescriptor as the property grid would.
                    var view = properties.MapToAlternativePropertyProvider(page);
                    TypeDescriptor.GetProperties(view)["Text"].SetValue(view, "New");
                    // RequiresSave confirms that the change went through the designer surface
                    // before content.Save() writes it.
                    Assert.True(host.HostSurface.RequiresSave);
                    content.Save();
                    content.Close(true);
                });
                // Reloaded from the store, the tab control is the screen's only control, and its
                // first child is the renamed page.
                var loaded = (Models.TabControl)project.Container.Resolve<IModelRepository<Screen>>().Get(screen.Id).Controls.Single();
                Assert.Equal("New", loaded[0].Text);
            }
        }

        private static void InitializeControlAdoptor()
        {
            // Replaces the process-wide IoC container with one that holds only the default control
            // adoptor, for the control code these tests reach through IoC.
            IoC.Initialize(new WindsorContainer().Register(Component.For<IControlAdoptor>().ImplementedBy<DefaultControlAdoptor>()));
        }

        /// <summary>
        /// The editor named by the property's [Editor], run with a dialog answer as the property grid would.
        /// </summary>
        private static void Edit(object component, string property, Func<Form, DialogResult> dialog)
        {
            // Reads the current value, runs the editor with a null context and a service container
            // offering only the editor service, and writes the result back. The editor must be
            // modal, since only then does it call ShowDialog.
            var descriptor = TypeDescriptor.GetProperties(component)[property];
            var editor = (UITypeEditor)descriptor.GetEditor(typeof(UITypeEditor));
            Assert.Equal(UITypeEditorEditStyle.Modal, editor.GetEditStyle(null));
            var services = new ServiceContainer();
            services.AddService(typeof(IWindowsFormsEditorService), new EditorService { Dialog = dialog });
            descriptor.SetValue(component, editor.EditValue(null, services, descriptor.GetValue(component)));
        }

        [Fact]
        public void List_editor_sets_one_item_per_line_and_cancel_keeps_the_items()
        {
            InitializeControlAdoptor();
            var combo = new PrototypeComboBox { ListItems = new ItemList("Old") };
            var list = new PrototypeListBox();

            Edit(combo, "ListItems", form =>
            {
                var text = form.Controls.OfType<TextBox>().Single();
                Assert.Equal(new[] { "Old" }, text.Lines);
                // A blank line is dropped and " Green " is trimmed, so the four lines give Red,
                // Green and Blue.
                text.Text = "Red\r\n\r\n Green \r\nBlue";
                return DialogResult.OK;
            });
            Edit(list, "ListItems", form =>
            {
                // A bare "\n" also separates items, giving One and Two.
                form.Controls.OfType<TextBox>().Single().Text = "One\nTwo";
                return DialogResult.OK;
            });
            Assert.Equal(new object[] { "Red", "Green", "Blue" }, combo.Items.Cast<object>());
            Assert.Equal(new object[] { "One", "Two" }, list.Items.Cast<object>());

            // Cancel returns the old value, so the three items stay.
            Edit(combo, "ListItems", form =>
            {
                form.Controls.OfType<TextBox>().Single().Text = "Other";
                return DialogResult.Cancel;
            });
            Assert.Equal(3, combo.Items.Count);
        }

        [Fact]
        public void Table_editor_adds_sizes_and_removes_columns_and_rows()
        {
            InitializeControlAdoptor();
            UiThread.Run(() =>
            {
                var table = new PrototypeTable();
                // Starts with one column and two rows.
                table.Model = new TableModel { Columns = { new ColumnModel() }, Rows = { new RowModel(), new RowModel() } };

                Edit(table, "Model", form =>
                {
                    // Buttons click only on a shown form.
                    form.Show();
                    ((Button)form.Controls["addColumn"]).PerformClick();
                    // After Add Column, the property grid shows the new column model, and the test
                    // edits it to Percent 50.
                    var added = (ColumnModel)form.Controls.OfType<PropertyGrid>().Single().SelectedObject;
                    added.SizeType = SizeType.Percent;
                    added.Width = 50;
                    ((ListBox)form.Controls["rows"]).SelectedIndex = 0;
                    ((Button)form.Controls["removeRow"]).PerformClick();
                    return DialogResult.OK;
                });

                // The existing column keeps its default Absolute 100, and the new one is Percent
                // 50, giving two columns and one row.
                Assert.Equal(new[] { "Absolute 100", "Percent 50" }, table.ColumnStyles.Cast<System.Windows.Forms.ColumnStyle>().Select(c => c.SizeType + " " + c.Width));
                Assert.Equal(new[] { 2, 1 }, new[] { table.ColumnCount, table.RowCount });
                Assert.Single(table.GetModel().Rows);
            });
        }

        [Fact]
        public void Tab_set_commands_move_the_selected_page_and_have_menu_entries()
        {
            InitializeControlAdoptor();
            var tabs = new PrototypeTabSet();
            var pages = new[] { new TabPage("A"), new TabPage("B"), new TabPage("C") };
            tabs.TabPages.AddRange(pages);
            // Page B, at index 1, is the selected page that the commands move.
            tabs.SelectedTab = pages[1];
            var services = new ServiceContainer();
            services.AddService(typeof(ISelectionService), new SelectionService { PrimarySelection = tabs });
            var commands = tabs.GetCommands(services).ToDictionary(c => c.CommandID);
            Func<string> order = () => string.Concat(tabs.TabPages.Cast<TabPage>().Select(p => p.Text));

            // "Backwards" moves the selected page one place toward the end: ABC becomes ACB. At
            // the last place, a second call changes nothing. Two "Forwards" calls then move B to
            // the front: ACB, ABC, BAC.
            commands[PrototypeTabSet.MoveSelectedTabBackwards].Invoke();
            Assert.Equal("ACB", order());
            commands[PrototypeTabSet.MoveSelectedTabBackwards].Invoke();
            Assert.Equal("ACB", order());
            commands[PrototypeTabSet.MoveSelectedTabForwards].Invoke();
            commands[PrototypeTabSet.MoveSelectedTabForwards].Invoke();
            Assert.Equal("BAC", order());
            // Moving does not change which page is selected.
            Assert.Same(pages[1], tabs.SelectedTab);

            // Without a selection service, the tab set offers no commands.
            Assert.Empty(tabs.GetCommands(new ServiceContainer()));
            Assert.All(tabs.GetMenuEntries(services), e => Assert.NotNull(e.Image));
        }
    }
}
