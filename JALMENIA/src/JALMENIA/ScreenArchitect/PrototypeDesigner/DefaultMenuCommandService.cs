/*
 * Wraps a framework MenuCommandService and forwards every IMenuCommandService member to it, then
 * adds designer commands of its own: undo, redo, paste a clipboard image, clear the selection,
 * view properties and copy a screen reference. The constructor registers these commands. Paste
 * Image and Properties keep their Enabled flags current by listening to clipboard and selection
 * changes. ShowContextMenu builds a new ContextMenuStrip on every call. It first registers any
 * commands the primary selection offers, then lists visible verbs, the selection's own entries and
 * a fixed block of standard commands. Each menu item copies its command's Enabled and Visible
 * state at the moment the menu is built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.Commons.Clipboard;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Content;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Services;
using ScreenArchitect.Properties;
using ArgumentNullException = System.ArgumentNullException;
using Control = System.Windows.Forms.Control;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner
{
    public class DefaultMenuCommandService : IMenuCommandService
    {
        /// <summary>
        /// Groups this service's own command IDs; the four CommandIDs below share this GUID and
        /// differ only by their numbers 1 to 4.
        /// </summary>
        public static readonly Guid DefaultMenuCommandServiceCommands = new Guid("{45830888-A02C-43fc-A234-D83ACB6A90AF}");

        public static readonly CommandID PasteImageCommand = new CommandID(DefaultMenuCommandServiceCommands, 0x01);
        public static readonly CommandID ViewPropertiesCommand = new CommandID(DefaultMenuCommandServiceCommands, 0x02);
        public static readonly CommandID CopyScreenCommand = new CommandID(DefaultMenuCommandServiceCommands, 0x03);
        public static readonly CommandID ClearSelectionCommand = new CommandID(DefaultMenuCommandServiceCommands, 0x04);

        /// <summary>
        /// Looked up by the action name "General.ViewProperties" when the Properties command runs.
        /// </summary>
        private readonly ActionContainer _actionContainer;

        private readonly IClipboardMonitorService _clipboardMonitorService;
        private readonly MenuCommandService _menuCommandService;
        private readonly IServiceProvider _serviceProvider;
        /// <summary>
        /// Stays null until the provider can supply a handler, so each Undo or Redo retries the
        /// lookup until one is found.
        /// </summary>
        private IUndoHandler _undoHandler;

        public DefaultMenuCommandService(IServiceProvider serviceProvider, IClipboardMonitorService clipboardMonitorService, ActionContainer actionContainer)
        {
            if (serviceProvider == null)
            {
                throw new ArgumentNullException("serviceProvider");
            }
            if (clipboardMonitorService == null)
            {
                throw new ArgumentNullException("clipboardMonitorService");
            }
            if (actionContainer == null)
            {
                throw new ArgumentNullException("actionContainer");
            }

            _serviceProvider = serviceProvider;
            _clipboardMonitorService = clipboardMonitorService;
            _actionContainer = actionContainer;
            // Holds every command and verb; all IMenuCommandService members below just forward to
            // this instance.
            _menuCommandService = new MenuCommandService(serviceProvider);

            // Must run after the fields are set, because it reads all three of them. It also needs
            // ISelectionService to be available from the provider already, since it subscribes to
            // SelectionChanged here.
            InstallCommonCommands();
        }

        private IUndoHandler UndoHandler
        {
            get
            {
                // IUndoHandler is resolved lazily as it might not be available at time of instatiation
                if (_undoHandler == null)
                {
                    // If the provider still returns null, the field stays null and the next access
                    // asks again.
                    _undoHandler = (IUndoHandler)_serviceProvider.GetService(typeof(IUndoHandler));
                }
                return _undoHandler;
            }
        }

        #region IMenuCommandService Members

        /// <summary>
        /// menuID is not used. x and y are screen coordinates that are converted to the client
        /// coordinates of the design surface's view. If the view is not a Control, the menu is
        /// built but never shown. Items appear in this order: verbs, then entries for the
        /// selection, then the standard block.
        /// </summary>
        public void ShowContextMenu(CommandID menuID, int x, int y)
        {
            var contextMenu = new ContextMenuStrip();

            // Must come before AddAdditionalCommandsForSelection, because that method only creates
            // items for commands FindCommand can resolve; a menu entry whose command is not
            // registered is silently left out.
            InstallAdditionalCommandsForSelection();

            AddVerbsToContextMenu(contextMenu);
            AddAdditionalCommandsForSelection(contextMenu);
            AddStandardCommands(contextMenu);

            // Asks the provider for DesignSurface and casts the result to HostSurface, so the
            // provider is expected to register a HostSurface under that type.
            var hostSurface = (HostSurface)_serviceProvider.GetService(typeof(DesignSurface));
            var control = hostSurface.View as Control;
            if (control != null)
            {
                contextMenu.Show(control, control.PointToClient(new Point(x, y)));
            }
        }

        public void AddCommand(MenuCommand command)
        {
            _menuCommandService.AddCommand(command);
        }

        public void AddVerb(DesignerVerb verb)
        {
            _menuCommandService.AddVerb(verb);
        }

        public MenuCommand FindCommand(CommandID commandID)
        {
            return _menuCommandService.FindCommand(commandID);
        }

        public bool GlobalInvoke(CommandID commandID)
        {
            return _menuCommandService.GlobalInvoke(commandID);
        }

        public void RemoveCommand(MenuCommand command)
        {
            _menuCommandService.RemoveCommand(command);
        }

        public void RemoveVerb(DesignerVerb verb)
        {
            _menuCommandService.RemoveVerb(verb);
        }

        public DesignerVerbCollection Verbs
        {
            get { return _menuCommandService.Verbs; }
        }

        #endregion

        /// <summary>
        /// Builds two separated groups after the z-order pair: clipboard and edit commands, then
        /// screen-level commands. Any command not registered yields no item, but both separators
        /// are always added.
        /// </summary>
        private void AddStandardCommands(ContextMenuStrip contextMenu)
        {
            AddCommandToContextMenu(contextMenu, StandardCommands.BringToFront, "Bring to Front", Resources.BringToFrontHS);
            AddCommandToContextMenu(contextMenu, StandardCommands.SendToBack, "Send to Back", Resources.SendToBackHS);
            contextMenu.Items.Add(new ToolStripSeparator());
            AddCommandToContextMenu(contextMenu, StandardCommands.Cut, "Cut", Resources.CutHS);
            AddCommandToContextMenu(contextMenu, StandardCommands.Copy, "Copy", Resources.CopyHS);
            AddCommandToContextMenu(contextMenu, StandardCommands.Paste, "Paste", Resources.PasteHS);
            AddCommandToContextMenu(contextMenu, PasteImageCommand, "Paste Image", Resources.InsertPictureHS);
            AddCommandToContextMenu(contextMenu, StandardCommands.Delete, "Delete", Resources.DeleteHS);
            contextMenu.Items.Add(new ToolStripSeparator());
            AddCommandToContextMenu(contextMenu, CopyScreenCommand, "Copy Screen", Resources.CopyHS);
            AddCommandToContextMenu(contextMenu, ViewPropertiesCommand, "Properties...", Resources.ea2);
        }

        /// <summary>
        /// Undo and Redo only delegate to the lazily resolved handler. Paste Image and Properties
        /// each get an event handler that captures their own local MenuCommand instance, so later
        /// events update exactly the object that was registered.
        /// </summary>
        private void InstallCommonCommands()
        {
            var undoCommand = new MenuCommand(ExecuteUndo, StandardCommands.Undo);
            _menuCommandService.AddCommand(undoCommand);

            var redoCommand = new MenuCommand(ExecuteRedo, StandardCommands.Redo);
            _menuCommandService.AddCommand(redoCommand);

            var pasteImageCommand = new MenuCommand(PasteImage, PasteImageCommand);

            _clipboardMonitorService.ClipboardChanged += (s, e) => { SetPasteImageCommandState(pasteImageCommand); };
            // Sets the initial state right away, so the command is correct before the first
            // clipboard change event arrives.
            SetPasteImageCommandState(pasteImageCommand);

            _menuCommandService.AddCommand(pasteImageCommand);

            var clearSelectionCommand = new MenuCommand(ClearSelection, ClearSelectionCommand);
            _menuCommandService.AddCommand(clearSelectionCommand);

            var viewPropertiesCommand = new MenuCommand(ViewProperties, ViewPropertiesCommand);
            var selectionService = (ISelectionService) _serviceProvider.GetService(typeof (ISelectionService));
            // Recomputes Enabled after every selection change, using the same artifact lookup that
            // ViewProperties uses.
            selectionService.SelectionChanged += (s, e) => { SetViewPropertiesCommandState(viewPropertiesCommand); };

            // Sets the initial state now, because SelectionChanged only fires on later changes.
            SetViewPropertiesCommandState(viewPropertiesCommand);
            _menuCommandService.AddCommand(viewPropertiesCommand);

            var copyScreenCommand = new MenuCommand(CopyScreen, CopyScreenCommand);
            _menuCommandService.AddCommand(copyScreenCommand);
        }

        /// <summary>
        /// Puts the root component's ArtifactId on the clipboard under the custom format
        /// "ScreenReference"; does nothing if the root is not an IArtifactReference.
        /// </summary>
        private void CopyScreen(object sender, EventArgs e)
        {
            var host = (IDesignerHost) _serviceProvider.GetService(typeof (IDesignerHost));
            var rootElement = host.RootComponent as IArtifactReference;
            if (rootElement != null)
            {
                Clipboard.SetData("ScreenReference", rootElement.ArtifactId);
            }
        }

        /// <summary>
        /// Registers each command the primary selection provides, unless a command with the same
        /// CommandID is already present, so the first one registered wins. Nothing in this class
        /// removes these commands when the selection changes.
        /// </summary>
        private void InstallAdditionalCommandsForSelection()
        {
            var selectionService = (ISelectionService) _serviceProvider.GetService(typeof (ISelectionService));
            var primarySelection = selectionService.PrimarySelection;
            if (primarySelection != null)
            {
                var commandProvider = primarySelection as ICommandProvider;
                if (commandProvider != null)
                {
                    var commands = commandProvider.GetCommands(_serviceProvider);
                    foreach (var command in commands)
                    {
                        // Keeps repeated openings of the context menu on the same selection from
                        // adding the same CommandID twice.
                        if (_menuCommandService.FindCommand(command.CommandID) == null)
                        {
                            _menuCommandService.AddCommand(command);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enabled exactly when the clipboard holds an image at the moment of the call.
        /// </summary>
        private static void SetPasteImageCommandState(MenuCommand command)
        {
            command.Enabled = Clipboard.ContainsImage();
        }

        private void PasteImage(object sender, EventArgs e)
        {
            // Checks again, because the command can be invoked after the clipboard contents have
            // changed since Enabled was last set.
            if (!Clipboard.ContainsImage())
            {
                return;
            }

            var image = Clipboard.GetImage();
            var host = (IDesignerHost) _serviceProvider.GetService(typeof (IDesignerHost));

            if (host != null && image != null)
            {
                CreateNewImageComponent(host, image);
            }
        }

        private void ClearSelection(object sender, EventArgs e)
        {
            var selectionService = (ISelectionService) _serviceProvider.GetService(typeof (ISelectionService));
            // An empty list clears the selection.
            selectionService.SetSelectedComponents(new ArrayList());
        }

        private void SetViewPropertiesCommandState(MenuCommand command)
        {
            command.Enabled = GetArtifactReference() != null;
        }

        /// <summary>
        /// Resolves the artifact in this order: no primary selection gives null; a selection that
        /// is an IArtifactReference is returned directly; anything else is mapped through
        /// IAlternativePropertiesSourceService, and a mapped object that is not an
        /// IArtifactReference also gives null.
        /// </summary>
        private IArtifactReference GetArtifactReference()
        {
            var selectionService = (ISelectionService) _serviceProvider.GetService(typeof (ISelectionService));
            var primarySelection = selectionService.PrimarySelection;
            if (primarySelection == null)
            {
                return null;
            }

            // every IArtifactReference does have the Properties of the Artifact
            if (primarySelection is IArtifactReference)
            {
                return (IArtifactReference) primarySelection;
            }

            var propertyGridService = (IAlternativePropertiesSourceService) _serviceProvider.GetService(typeof (IAlternativePropertiesSourceService));
            return propertyGridService.MapToAlternativePropertyProvider(primarySelection) as IArtifactReference;
        }

        private object GetPrimarySelection()
        {
            var selectionService = (ISelectionService) _serviceProvider.GetService(typeof (ISelectionService));
            return selectionService.PrimarySelection;
        }

        /// <summary>
        /// Acts only when both the selection's artifact and the root screen's artifact resolve.
        /// "Control" carries the raw primary selection, which can be a different object from the
        /// artifact when the mapping step was used.
        /// </summary>
        private void ViewProperties(object sender, EventArgs e)
        {
            var artifactRef = GetArtifactReference();

            var host = (IDesignerHost) _serviceProvider.GetService(typeof (IDesignerHost));
            var screenArtifactRef = host.RootComponent as IArtifactReference;

            var selectedComponent = GetPrimarySelection();

            if (artifactRef != null && screenArtifactRef != null)
            {
                var context = new Dictionary<string, object>();
                context.Add("ArtifactId", artifactRef.ArtifactId);
                context.Add("ScreenArtifactId", screenArtifactRef.ArtifactId);
                context.Add("Control", selectedComponent);

                _actionContainer["General.ViewProperties"].Invoke(context);
            }
        }

        /// <summary>
        /// Looks up the image component type by its assembly-qualified name at runtime. The false
        /// argument makes Type.GetType return null instead of throwing, in which case nothing
        /// happens. The root component must be a PrototypeScreen; otherwise the method also does
        /// nothing.
        /// </summary>
        private void CreateNewImageComponent(IDesignerHost host, Image image)
        {
            if (host == null)
            {
                throw new ArgumentNullException("host");
            }
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }


            var imageType = Type.GetType("SA.ScreenArchitect.StandardControls.Design.PrototypeImage, ScreenArchitect.Core", false);
            if (imageType != null)
            {
                var screen = host.RootComponent as PrototypeScreen;
                if (screen == null)
                {
                    return;
                }

                var imageComponent = (Control)host.CreateComponent(imageType);
                imageComponent.Size = image.Size;
                // Centers the image on the screen; for an 800x600 screen and a 200x100 image the
                // location is (300,250). An image larger than the screen gets a negative location:
                // a width of 1000 gives (800-1000)/2 = -100.
                imageComponent.Location = CalculateCenter(screen.Size, imageComponent.Size);
                screen.Controls.Add(imageComponent);

                // Sets Image through its property descriptor, looked up by name, after the
                // component is on the screen; if the type has no "Image" property, the image is
                // not applied.
                var property = TypeDescriptor.GetProperties(imageComponent)["Image"];
                if (property != null)
                {
                    property.SetValue(imageComponent, image);
                }
            }
        }

        private static Point CalculateCenter(Size bounds, Size size)
        {
            // Integer division truncates toward zero: a width of 801 with a 200-wide image gives
            // 601/2 = 300.
            return new Point((bounds.Width - size.Width) / 2, (bounds.Height - size.Height) / 2);
        }

        private void ExecuteUndo(object sender, EventArgs e)
        {
            // With no undo handler available yet, Undo is a silent no-op; Redo below behaves the
            // same way.
            IUndoHandler undoHandler = UndoHandler;
            if (undoHandler != null)
            {
                undoHandler.Undo();
            }
        }

        private void ExecuteRedo(object sender, EventArgs e)
        {
            IUndoHandler undoHandler = UndoHandler;
            if (undoHandler != null)
            {
                undoHandler.Redo();
            }
        }

        /// <summary>
        /// The item's Enabled and Visible values are copied once when the menu is built and do not
        /// follow later changes to the command. Clicking the item invokes the command. A CommandID
        /// with no registered command produces no item.
        /// </summary>
        private void AddCommandToContextMenu(ContextMenuStrip menu, CommandID commandId, string name, Image image)
        {
            MenuCommand command = FindCommand(commandId);
            if (command != null)
            {
                var menuItem = new ToolStripMenuItem(name, image, (s, e) => command.Invoke())
                {
                    Enabled = command.Enabled,
                    Visible = command.Visible
                };

                menu.Items.Add(menuItem);
            }
        }

        /// <summary>
        /// Skips invisible verbs. The copy into theVerb gives each click handler its own captured
        /// verb rather than the shared loop variable. The Tag keeps a reference back to the verb.
        /// </summary>
        private void AddVerbsToContextMenu(ContextMenuStrip contextMenu)
        {
            foreach (DesignerVerb verb in Verbs)
            {
                if (verb.Visible)
                {
                    var theVerb = verb;

                    var menuItem = new ToolStripMenuItem(theVerb.Text);
                    menuItem.Click += (s, e) => theVerb.Invoke();
                    menuItem.Tag = theVerb;

                    contextMenu.Items.Add(menuItem);
                }
            }
        }

        /// <summary>
        /// Each entry supplies its own name and image, but is resolved through FindCommand, so it
        /// only shows if InstallAdditionalCommandsForSelection already registered its CommandID.
        /// </summary>
        private void AddAdditionalCommandsForSelection(ContextMenuStrip contextMenu)
        {
            var selectionService = (ISelectionService) _serviceProvider.GetService(typeof (ISelectionService));
            var primarySelection = selectionService.PrimarySelection;
            if (primarySelection != null)
            {
                var commandProvider = primarySelection as ICommandProvider;
                if (commandProvider != null)
                {
                    var menuEntries = commandProvider.GetMenuEntries(_serviceProvider);
                    foreach (var menuEntry in menuEntries)
                    {
                        AddCommandToContextMenu(contextMenu, menuEntry.CommandId, menuEntry.Name, menuEntry.Image);
                    }
                }
            }
        }
    }
}
