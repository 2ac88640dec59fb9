using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Content
{
	/// <summary>
	/// Output window: each Write appends one line, on the thread that owns the window.
	/// </summary>
	public class OutputContent : DockContent, IOutputService
	{
		private readonly TextBox _textBox;

		public OutputContent()
		{
			_textBox = new TextBox
			{
				Dock = DockStyle.Fill,
				Multiline = true,
				ReadOnly = true,
				ScrollBars = ScrollBars.Both,
				WordWrap = false
			};
			Controls.Add(_textBox);
			HideOnClose = true;
			TabText = "Output";
			Text = "Output";
		}

		/// <summary>
		/// Without arguments the message is written as it is, so callers may pass text that holds
		/// braces (an exception message, for example).
		/// </summary>
		public void Write(string message, params object[] args)
		{
			string line = (args.Length == 0 ? message : string.Format(message, args)) + Environment.NewLine;
			if (InvokeRequired)
			{
				BeginInvoke(new Action(() => _textBox.AppendText(line)));
			}
			else
			{
				_textBox.AppendText(line);
			}
		}
	}
}
