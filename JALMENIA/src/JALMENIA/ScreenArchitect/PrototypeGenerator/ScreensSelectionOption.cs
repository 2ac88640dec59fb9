/*
 * A generator option titled Targets that lets the user pick which screens to generate.
 * GetEditorControl builds a ScreenSelection control that lists every screen node from the
 * repository, with the given screens preselected. Contribute later reads the choice back from that
 * control into settings.Targets, so the control passed to it must be a ScreenSelection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;
using ScreenArchitect.Properties;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator
{
    public class ScreensSelectionOption : AbstractGeneratorOption
    {
        private readonly INodeRepository _nodeRepository;
        private readonly List<ScreenNode> _selectedScreens;

        public ScreensSelectionOption(INodeRepository nodeRepository, List<ScreenNode> selectedScreens)
        {
            if (nodeRepository == null)
            {
                throw new ArgumentNullException("nodeRepository");
            }
            this._nodeRepository = nodeRepository;
            // Not null-checked; handed to SetScreens as the preselected set.
            this._selectedScreens = selectedScreens;
        }

        public override string Name
        {
            get { return "Targets"; }
        }

        public override Icon Icon
        {
            get { return Resources.propertiesORoptions; }
        }

        public override void Contribute(Control editorControl, AbstractGeneratorSettings settings)
        {
            if (editorControl == null)
            {
                throw new ArgumentNullException("editorControl");
            }
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            ScreenSelection selection = editorControl as ScreenSelection;
            if (selection == null)
            {
                throw new ArgumentException(string.Format(
                                                "expected editorControl to be of type \"ScreenSelection\" but it was: {0}",
                                                editorControl.GetType().FullName),
                                            "editorControl");
            }

            // Stores an array of the screens selected at this moment rather than the control's own
            // collection.
            settings.Targets = selection.SelectedScreens.ToArray();
        }

        public override Control GetEditorControl()
        {
            // FilterNodes.ForScreens narrows all repository children to screen nodes; a new
            // control is built on every call.
            List<ScreenNode> screens = new List<ScreenNode>(FilterNodes.ForScreens(this._nodeRepository.GetAllChildren()));
            ScreenSelection selection = new ScreenSelection();
            selection.SetScreens(screens, _selectedScreens);
            return selection;
        }
    }
}
