using System;
using System.Windows.Forms;

namespace JALMENIA.Commons.Clipboard
{
	/// <summary>
	/// Raises ClipboardChanged when the formats on the clipboard, or whether it holds an image,
	/// change, found by polling on a Windows Forms timer: the Win32 clipboard viewer chain does not
	/// exist under Mono. New content in the same formats (a second image after the first) raises
	/// nothing. Create it on the UI thread; the event is raised there.
	/// </summary>
	public class ClipboardMonitorService : IClipboardMonitorService
	{
		private readonly Timer _timer = new Timer { Interval = 500 };
		private string _formats;

		public ClipboardMonitorService()
		{
			_formats = ReadFormats();
			_timer.Tick += Timer_Tick;
			_timer.Start();
		}

		public event EventHandler ClipboardChanged;

		private void Timer_Tick(object sender, EventArgs e)
		{
			string formats = ReadFormats();
			if (formats == _formats)
			{
				return;
			}
			_formats = formats;
			EventHandler handler = ClipboardChanged;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Mono does not list an image among the formats, so whether the clipboard holds one is
		/// read on its own.
		/// </summary>
		private static string ReadFormats()
		{
			IDataObject data = System.Windows.Forms.Clipboard.GetDataObject();
			string formats = data == null ? string.Empty : string.Join(",", data.GetFormats());
			return formats + "|" + System.Windows.Forms.Clipboard.ContainsImage();
		}
	}
}
