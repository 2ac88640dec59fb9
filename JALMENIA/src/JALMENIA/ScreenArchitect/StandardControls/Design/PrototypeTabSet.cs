/*
 * Tab control for the prototype designer that tags each new tab page with identifiers, exposes a
 * reduced property view, and offers two designer commands that shift the selected page by one
 * position. GetCommands builds menu commands that act on whatever PrototypeTabSet is the primary
 * selection, and GetMenuEntries pairs the same command IDs with labels and icons. The private move
 * methods reorder TabPages and keep the moved page selected. PropertiesSource hands out a
 * PrototypeTabSetPropertiesView that reads and writes the control's properties through
 * TypeDescriptor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using ScreenArchitect.Properties;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;
namespace JALMENIA.ScreenArchitect.StandardControls.Design
{
    [ToolboxName("TabSet"), ToolboxBitmap(typeof(TabControl)), Model(typeof(TabControl)), Docking(DockingBehavior.Never)]
    public class PrototypeTabSet : TabControl, IArtifactReference, IAlternativePropertiesSource, ICommandProvider
    {
        /// <summary>
        /// Command group shared by both move commands; the IDs 1 and 2 within it tie the commands
        /// from GetCommands to the entries from GetMenuEntries.
        /// </summary>
        public static readonly Guid PrototypeTabSetCommands = new Guid("{B8866246-A75F-4f58-9FF8-144D33C61C6F}");
        public static readonly CommandID MoveSelectedTabBackwards =  new CommandID(PrototypeTabSetCommands, 1);
        public static readonly CommandID MoveSelectedTabForwards = new CommandID(PrototypeTabSetCommands, 2);
        
        /// <summary>
        /// Each instance starts with its own new identifier; the setter lets it be replaced.
        /// </summary>
        private Guid _artifactId = Guid.NewGuid();
        
        public PrototypeTabSet()
        {
            Size = new Size(ControlDefaults.Width, Size.Height);

            // Adoption is handed to whichever IControlAdoptor the IoC container resolves, so
            // constructing this control needs that registration.
            IoC.Resolve<IControlAdoptor>().AdoptControl(this);
            ControlAdded += PrototypeTabSet_ControlAdded;
        }

        private void PrototypeTabSet_ControlAdded(object sender, ControlEventArgs e)
        {
            TabPage tabPage = e.Control as TabPage;

            // Pages that already carry a Tag are left untouched, so only untagged pages get a
            // fresh identifier pair and the system control background.
            if (tabPage != null && tabPage.Tag == null)
            {
                tabPage.Tag = new[] { Guid.NewGuid(), Guid.Empty };
                tabPage.BackColor = SystemColors.Control;
            }
        }

        public object PropertiesSource
        {
            // A new view object is created on every read; it holds only a reference to this
            // control.
            get { return new PrototypeTabSetPropertiesView(this); }
        }

        public Guid ArtifactId
        {
            get { return _artifactId; }
            set { _artifactId = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), ReadOnly(true)]
	    public Guid ElementGuid { get; set; }
        #region ICommandProvider Implementation
        public IList<MenuCommand> GetCommands(IServiceProvider serviceProvider)
        {
            var result = new List<MenuCommand>();

            var selectionService = (ISelectionService)serviceProvider.GetService(typeof(ISelectionService));

            // Without a selection service the list comes back empty.
            if (selectionService != null)
            {
                var moveBackwards = new MenuCommand((o, args) =>
                {
                    // The handler looks up the primary selection when it runs, not this instance,
                    // so it moves pages on whichever tab set is selected at that moment.
                    PrototypeTabSet source = selectionService.PrimarySelection as PrototypeTabSet;
                    if (source != null)
                    {
                        source.MoveCurrentPageBackwards();
                    }
                },
                    MoveSelectedTabBackwards);

                result.Add(moveBackwards);

                var moveForwards = new MenuCommand((o, args) =>
                {
                    PrototypeTabSet source = selectionService.PrimarySelection as PrototypeTabSet;
                    if (source != null)
                    {
                        source.MoveCurrentPageForwards();
                    }
                },
                MoveSelectedTabForwards);

                result.Add(moveForwards);
            }

            return result;
        }

        public IList<MenuEntry> GetMenuEntries(IServiceProvider serviceProvider)
        {
           return new List<MenuEntry>
               {
               new MenuEntry(MoveSelectedTabBackwards, "Move Tab Backwards", Resources.GoToNextHS),
               new MenuEntry(MoveSelectedTabForwards, "Move Tab Forwards", Resources.GoToPrevious)
               };
        }
        #endregion
        #region Private methods
        private void MoveCurrentPageForwards()
        {
            // Moves the selected page one slot toward the start: a page at index 2 is removed and
            // reinserted at index 1, while a page at index 0 stays put.
            var currentIndex = TabPages.IndexOf(SelectedTab);

            if (currentIndex > 0)
            {
                var currentTab = SelectedTab;

                TabPages.RemoveAt(currentIndex);
                TabPages.Insert(currentIndex - 1, currentTab);

                // The page is selected again because removing it changes the control's selection.
                SelectedTab = currentTab;
            }
        }

        private void MoveCurrentPageBackwards()
        {
            // Moves the selected page one slot toward the end: in a set of four pages, index 1
            // goes to 2, while the last page at index 3 stays put.
            var currentIndex = TabPages.IndexOf(SelectedTab);

            if (currentIndex < TabPages.Count - 1)
            {
                var currentTab = SelectedTab;

                TabPages.RemoveAt(currentIndex);
                TabPages.Insert(currentIndex + 1, currentTab);

                SelectedTab = currentTab;
            }
        }
        #endregion Private methods
        #region View Definition
        /// <summary>
        /// Object shown as the properties source. It exposes only location, enabled state, size,
        /// name and the two identifiers, each passed through to the wrapped tab set.
        /// </summary>
        public class PrototypeTabSetPropertiesView
        {
            private readonly PrototypeTabSet _source;

            public PrototypeTabSetPropertiesView(PrototypeTabSet source)
            {
                _source = source;
            }

            [Category("Layout")]
            public Point Location
            {
                get { return GetProperty<Point>("Location"); }
                set { SetProperty("Location", value); }
            }

            [Category("Behavior")]
            public bool Enabled
            {
                get { return GetProperty<bool>("Enabled"); }
                set { SetProperty("Enabled", value); }
            }

            [Category("Layout")]
            public Size Size
            {
                get { return GetProperty<Size>("Size"); }
                set { SetProperty("Size", value); }
            }

            [ParenthesizePropertyName(true), Category("Design")]
            public string Name
            {
                get { return GetProperty<string>("Name"); }
                set
                {
                    // Name is assigned directly on the control and then again through its property
                    // descriptor.
                    _source.Name = value;
                    SetProperty("Name", value);
                }
            }

            public Guid ArtifactId
            {
                get { return GetProperty<Guid>("ArtifactId"); }
                set { SetProperty("ArtifactId", value); }
            }

            public Guid ElementGuid
            {
                get { return GetProperty<Guid>("ElementGuid"); }
                set { SetProperty("ElementGuid", value); }
            }

            /// <summary>
            /// A property name the descriptor collection doesn't hold is ignored on set and reads
            /// back as the type's default value.
            /// </summary>
            private void SetProperty<T>(string propertyName, T value)
            {
                var propertyDescriptor = TypeDescriptor.GetProperties(_source)[propertyName];
                if (propertyDescriptor != null)
                {
                    propertyDescriptor.SetValue(_source, value);
                }
            }

            private T GetProperty<T>(string propertyName)
            {
                var propertyDescriptor = TypeDescriptor.GetProperties(_source)[propertyName];
                if (propertyDescriptor != null)
                {
                    return (T) propertyDescriptor.GetValue(_source);
                }
                return default(T);
            }
        }
        #endregion
    }
}
