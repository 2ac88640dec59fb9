/*
 * Intercepts the paste message, strips dashes, uppercases the clipboard text and spreads it in
 * five-character chunks across this box and any boxes set through SetAssociatedTextBoxes.
 */
using System.Linq;
using System.Windows.Forms;

namespace ScreenArchitect.Dialogs
{
  public class PasteableTextBox : TextBox
  {
    private const int SegmentLength = 5;
    private const int WmPaste = 0x0302;
    private TextBox[] _otherBoxes; // only used in certain cases. Used to accept the full, pasted string.

    public void SetAssociatedTextBoxes(params TextBox[] otherBoxes)
    {
      _otherBoxes = otherBoxes;
    }

    protected override void WndProc(ref Message m)
    {
      if (m.Msg == WmPaste)
      {
        GrabClipboardAndPasteIntoTextBoxes();
      }

      base.WndProc(ref m);
    }

    private void GrabClipboardAndPasteIntoTextBoxes()
    {
      string clipboardText = Clipboard.GetText() ?? "";
      clipboardText = clipboardText.Replace(KeySegmentSeperator(), "").ToUpper();
      // With no associated boxes only this box is filled; e.g. "ab-cdefg-hijkl" becomes
      // "ABCDEFGHIJKL", giving "ABCDE", "FGHIJ", "KL" to successive boxes.
      foreach (var textBox in new TextBox[] { this }.Concat(_otherBoxes ?? new TextBox[0]))
      {
        string sub = clipboardText.Substring(0, System.Math.Min(SegmentLength, clipboardText.Length));
        textBox.Text = sub;
        // Stops after the final chunk, so later boxes keep their text; text beyond the last box is
        // dropped.
        if (clipboardText.Length <= SegmentLength)
        {
          break;
        }
        clipboardText = clipboardText.Substring(SegmentLength);
      }
    }

    private string KeySegmentSeperator()
    {
      return "-";
    }
  }
}
