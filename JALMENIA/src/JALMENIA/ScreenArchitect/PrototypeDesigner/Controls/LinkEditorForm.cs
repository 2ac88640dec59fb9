/*
 * Dialog that edits one link as either a target screen or a URL and exposes the result through
 * Link once it closes. The constructor swaps a null link for a new empty Link, fills the controls
 * from it and then calls SetState. SetState enables only the chosen mode's inputs, clears the
 * other mode's text and rechecks whether OK may be pressed. Typing in the URL box writes straight
 * into the link, while picking a screen or pressing No Link replaces it.
 */
using System;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeModel;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Services;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Controls
{
    public partial class LinkEditorForm : Form
    {
        /// <summary>
        /// Screen the link starts from; the screen picker preselects it when the link has no screen
        /// of its own.
        /// </summary>
        readonly Screen _from;

        Link _link;
        public Link Link
        {
            get { return _link; }
        }

        public LinkEditorForm(Link link, Screen from)
        {
            if (link == null)
            {
                _link = new Link();
            }
            else
            {
                _link = link;
            }
            _from = from;
            InitializeComponent();
            InitializeForm();
            SetState();
        }

        public void InitializeForm()
        {
            // Empty links open in screen mode, so a new link starts out by choosing a screen.
            if (_link.Type == LinkType.Screen || _link.IsEmpty)
            {
                screenRadioButton.Checked = true;
                screenNameTextBox.Text = _link.ToString();
            }
            else
            {
                urlRadioButton.Checked = true;
                urlTextBox.Text = _link.Url;
            }
        }

        void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            SetState();
        }

        private void SetState()
        {
            selectScreenButton.Enabled = screenRadioButton.Checked;
            urlTextBox.Enabled = urlRadioButton.Checked;

            ValidateSelection();

            if (screenRadioButton.Checked)
            {
                // Clearing the box raises urlTextBox_TextChanged, which also writes the empty text
                // into _link.Url.
                urlTextBox.Text = "";
                if (_link.Type == LinkType.Screen)
                {
                    screenNameTextBox.Text = _link.ToString();
                }
            }
            else
            {
                screenNameTextBox.Text = "";
                if (_link.Type == LinkType.Url)
                {
                    urlTextBox.Text = _link.Url;
                }
            }
        }

        private void ValidateSelection()
        {
            if (urlRadioButton.Checked)
            {
                // OK is enabled only while the active mode's box holds text; for example, URL mode
                // with an empty box disables it.
                okButton.Enabled = !string.IsNullOrEmpty(urlTextBox.Text);
            }
            else
            {
                okButton.Enabled = !string.IsNullOrEmpty(screenNameTextBox.Text);
            }
        }

        private void urlTextBox_TextChanged(object sender, EventArgs e)
        {
            ValidateSelection();
            // Runs on every keystroke, so the link always holds the box's current text.
            _link.Url = urlTextBox.Text;
        }

        private void selectScreenButton_Click(object sender, EventArgs e)
        {
            var screenSelector = IoC.Resolve<IScreenSelectorService>();
            if (screenSelector != null)
            {
                Screen screenToSelect = _from;
                // Preselect the link's current screen if it has one, otherwise use _from; if
                // neither gives a screen, the picker opens with nothing selected.
                if (_link != null && !_link.IsEmpty && _link.ScreenId != Guid.Empty)
                {
                    screenToSelect = IoC.Resolve<ScreenRepository>().Get(_link.ScreenId);
                }

                Form dialog = null;
                if (screenToSelect != null)
                {
                    dialog = screenSelector.CreateDialog(screenToSelect);
                }
                else
                {
                    dialog = screenSelector.CreateDialog();
                }

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    var selection = screenSelector.GetSelectedScreen(dialog);
                    if (selection != null)
                    {
                        // A fresh Link replaces the old one, so any URL typed earlier is dropped,
                        // and SetState then brings the controls back in line.
                        _link = new Link(selection);
                        screenNameTextBox.Text = _link.ToString();
                        SetState();
                    }
                }
            }
        }

        private void noLinkButton_Click(object sender, EventArgs e)
        {
            // No Link also closes with OK, so the caller reads this empty Link through the Link
            // property.
            _link = new Link();
        }

        /// <summary>
        /// Hides the parameterless Form.ShowDialog, so callers must pass an owner; calling this one
        /// always throws.
        /// </summary>
        [Obsolete("only show dialogs with an owner")]
        public new DialogResult ShowDialog()
        {
            throw new InvalidOperationException("Dialogs should only be shown with an owner.");
        }
    }
}
