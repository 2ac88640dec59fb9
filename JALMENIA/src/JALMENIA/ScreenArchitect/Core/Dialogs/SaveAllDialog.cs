using System.Collections.Generic;
using System.Windows.Forms;

namespace JALMENIA.ScreenArchitect.Core.Dialogs
{
    /// <summary>
    /// Lists the unsaved items before they close: Yes saves them, No discards the changes and
    /// Cancel (offered only when AllowCancel is set) keeps them open.
    /// </summary>
    public partial class SaveAllDialog : Form
    {
        private List<string> _itemNames;

        public SaveAllDialog()
        {
            InitializeComponent();
        }

        public bool AllowCancel
        {
            get { return ControlBox; }
            set
            {
                // Without Cancel the window cannot be closed other than by Yes or No either.
                ControlBox = value;
                cancelButton.Visible = value;
            }
        }

        public List<string> ItemNames
        {
            get { return _itemNames; }
            set
            {
                _itemNames = value;
                itemsListBox.Items.Clear();
                itemsListBox.Items.AddRange(value.ToArray());
            }
        }
    }
}
