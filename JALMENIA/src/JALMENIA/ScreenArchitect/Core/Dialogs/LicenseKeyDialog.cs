using System.Windows.Forms;

namespace JALMENIA.ScreenArchitect.Core.Dialogs
{
    /// <summary>
    /// Asks for a licence key: five groups of five characters, one box per group. Pasting a whole
    /// key into a box fills that box and the ones after it.
    /// </summary>
    public partial class LicenseKeyDialog : Form
    {
        private const char GroupSeparator = '-';
        private readonly TextBox[] _keyBoxes;

        public LicenseKeyDialog()
        {
            InitializeComponent();
            _keyBoxes = new TextBox[] { keyTextBox1, keyTextBox2, keyTextBox3, keyTextBox4, keyTextBox5 };
            keyTextBox1.SetAssociatedTextBoxes(keyTextBox2, keyTextBox3, keyTextBox4, keyTextBox5);
            keyTextBox2.SetAssociatedTextBoxes(keyTextBox3, keyTextBox4, keyTextBox5);
            keyTextBox3.SetAssociatedTextBoxes(keyTextBox4, keyTextBox5);
            keyTextBox4.SetAssociatedTextBoxes(keyTextBox5);
        }

        /// <summary>
        /// The five boxes joined with dashes. Setting it splits the value at the dashes into the
        /// boxes; groups beyond the fifth are dropped, missing groups leave their boxes empty.
        /// </summary>
        public string LicenseKey
        {
            get
            {
                string[] groups = new string[_keyBoxes.Length];
                for (int i = 0; i < _keyBoxes.Length; i++)
                {
                    groups[i] = _keyBoxes[i].Text;
                }
                return string.Join(GroupSeparator.ToString(), groups);
            }
            set
            {
                string[] groups = (value ?? "").Split(GroupSeparator);
                for (int i = 0; i < _keyBoxes.Length; i++)
                {
                    _keyBoxes[i].Text = i < groups.Length ? groups[i] : "";
                }
            }
        }
    }
}
