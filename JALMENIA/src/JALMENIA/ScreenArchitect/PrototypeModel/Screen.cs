/*
 * Container control with a white default background, a lazily held package and static events for
 * screens being added, removed, renamed or updated. The internal OnX helpers raise those events
 * only when a handler is attached. Clone copies the screen together with its own control
 * collection.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using JALMENIA.Commons;

namespace JALMENIA.ScreenArchitect.PrototypeModel
{
	[Serializable]
	public class Screen : ContainerControl
	{
		private LazyLoader<Package> _package = new LazyLoader<Package>();

		public Screen()
		{
			BackColor = Color.White;
		}

		public Package Package
		{
			get { return _package.Value; }
			// Setting wraps the given package in a new loader, replacing whatever the previous
			// loader held or would have loaded.
			set { _package = new LazyLoader<Package>(value); }
		}

		public Color BackColor { get; set; }

		public static event EventHandler<EventArgs<Screen>> Added;

		public static event EventHandler<EventArgs<Screen>> Removed;

		public static event EventHandler<RenameEventArgs<Screen>> Renamed;

		public static event EventHandler<EventArgs<Screen>> Updated;

		internal static void OnAdded(object sender, Screen screen)
		{
			if (Added != null)
			{
				Added(sender, new EventArgs<Screen>(screen));
			}
		}

		internal static void OnRemoved(object sender, Screen screen)
		{
			if (Removed != null)
			{
				Removed(sender, new EventArgs<Screen>(screen));
			}
		}

		internal static void OnRenamed(object sender, string oldName, Screen screen)
		{
			if (Renamed != null)
			{
				Renamed(sender, new RenameEventArgs<Screen>(oldName, screen));
			}
		}

		internal static void OnUpdated(object sender, Screen screen)
		{
			if (Updated != null)
			{
				Updated(sender, new EventArgs<Screen>(screen));
			}
		}

		public override object Clone()
		{
			var screen = (Screen) MemberwiseClone();
			// MemberwiseClone alone would leave the copy sharing the original's Controls
			// collection, so the copy gets a cloned collection of its own.
			screen.Controls = (ControlCollection) Controls.Clone();
			return screen;
		}
	}
}
