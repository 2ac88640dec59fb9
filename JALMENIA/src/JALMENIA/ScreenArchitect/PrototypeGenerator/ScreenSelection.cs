/*
 * Shows screen nodes in a checked list box and reports which ones the user ticked. SetScreens
 * fills the list and pre-checks each screen whose Guid matches one in the given selection, or
 * every screen when that selection is null. SelectedScreens then reads the current checks back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator
{
    public partial class ScreenSelection : UserControl
    {
        private List<ScreenNode> _screens;
        private List<ScreenNode> _selectedScreens;

        /// <summary>
        /// Constructor
        /// </summary>
        public ScreenSelection()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets the screens the user selected
        /// </summary>
        public List<ScreenNode> SelectedScreens
        {
            get
            {
                // A fresh list is built on each read, so changing it does not alter the checks.
                List<ScreenNode> nodes = new List<ScreenNode>();
                foreach (ScreenNode screenNode in screensList.CheckedItems)
                {
                    nodes.Add(screenNode);
                }
                return nodes;
            }
        }

        /// <summary>
        /// Sets the screen list
        /// </summary>
        /// <param name="screens">Screens</param>
        /// <param name="selectedScreens">Currently selected screens</param>
        public void SetScreens(List<ScreenNode> screens, List<ScreenNode> selectedScreens)
        {
            if (screens == null)
            {
                // A null input becomes an empty list, so PopulateList adds nothing.
                _screens = new List<ScreenNode>();
            }
            else
            {
                _screens = screens;
            }

            _selectedScreens = selectedScreens;
            PopulateList();
        }

        #region Helper methods

        private void PopulateList()
        {
            foreach (ScreenNode screenNode in _screens)
            {
                // Items are appended to whatever the list already holds.
                screensList.Items.Add(screenNode, IsPreselectedScreen(screenNode));
            }
        }

        private bool IsPreselectedScreen(ScreenNode screenNode)
        {
            if (_selectedScreens == null)
            {
                // A null selection checks every screen.
                return true;
            }

            // Matching is by Guid, so a different instance with the same Guid still counts as
            // selected.
            return _selectedScreens.Exists(s => s.Guid == screenNode.Guid);
        }

        #endregion
    }
}
