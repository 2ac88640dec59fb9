/*
 * Holds a named package with a lazily loaded parent and child packages, plus static events for
 * packages being added, removed or renamed. The Packages list is created empty the first time it
 * is read while its loader holds no value. A package whose Parent is null counts as the model
 * root. The internal OnAdded, OnRemoved and OnRenamed helpers raise the shared events only when a
 * handler is attached.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using JALMENIA.Commons;

namespace JALMENIA.ScreenArchitect.PrototypeModel
{
	[Serializable]
	public class Package : Model
	{
		private readonly LazyLoader<IList<Package>> _packages = new LazyLoader<IList<Package>>();
		private readonly LazyLoader<Package> _parent = new LazyLoader<Package>();
		private LazyLoader<IList<Screen>> _screens = new LazyLoader<IList<Screen>>();

		public string Name { get; set; }

		public int PackageId { get; set; }

		public Package Parent
		{
			get
			{
				if (_parent != null)
				{
					return _parent.Value;
				}
				else
				{
					return null;
				}
			}
		}

		public IList<Package> Packages
		{
			get
			{
				// Creates and stores an empty list, so callers can add child packages to it
				// directly.
				if (_packages.Value == null)
				{
					_packages.Value = new List<Package>();
				}
				return _packages.Value;
			}
		}

		public bool IsModel
		{
			get { return Parent == null; }
		}

		/// <summary>
		/// Static, so a handler attached here hears about every package, not one instance.
		/// </summary>
		public static event EventHandler<JALMENIA.Commons.EventArgs<Package>> Added;

		public static event EventHandler<JALMENIA.Commons.EventArgs<Package>> Removed;

		public static event EventHandler<RenameEventArgs<Package>> Renamed;

		internal static void OnAdded(object sender, Package package)
		{
			if (Added != null)
			{
				Added(sender, new JALMENIA.Commons.EventArgs<Package>(package));
			}
		}

		internal static void OnRemoved(object sender, Package package)
		{
			if (Removed != null)
			{
				Removed(sender, new JALMENIA.Commons.EventArgs<Package>(package));
			}
		}

		internal static void OnRenamed(object sender, string oldName, Package package)
		{
			if (Renamed != null)
			{
				Renamed(sender, new RenameEventArgs<Package>(oldName, package));
			}
		}
	}
}
