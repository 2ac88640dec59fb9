using System;
using WeifenLuo.WinFormsUI.Docking;

namespace JALMENIA.ScreenArchitect.Core
{
	/// <summary>
	/// Reloads contents for docking
	/// </summary>
	public class DockContentReloader
	{
		/// <summary>
		/// Candidates are matched in array order, so when two share a type name the earlier one
		/// always wins.
		/// </summary>
		private readonly IDockContent[] _contents;
		private bool _foundMatches;

		/// <summary>
		/// Initializes a new instance of the <see cref="DockContentReloader"/> class.
		/// </summary>
		/// <param name="contents">The contents.</param>
		public DockContentReloader(params IDockContent[] contents)
		{
			// An empty array is rejected like null, so a reloader always has at least one
			// candidate.
			if (contents == null || contents.Length <= 0)
			{
				throw new ArgumentNullException("contents");
			}
			_contents = contents;
		}

		/// <summary>
		/// Gets a value indicating whether content was loaded
		/// </summary>
		/// <value><c>true</c> if the content was loaded; otherwise, <c>false</c>.</value>
		public bool FoundMatches
		{
			get { return _foundMatches; }
		}

		/// <summary>
		/// Reloads the content based on the specified persist string.
		/// </summary>
		/// <param name="persistString">The persist string.</param>
		/// <returns></returns>
		public IDockContent ReloadContent(string persistString)
		{
			foreach (IDockContent content in _contents)
			{
				if (IsStringMatch(content, persistString))
				{
					// Once set this flag never resets, so it reports whether any call so far found
					// a match, not only the last call.
					_foundMatches = true;
					return content;
				}
			}
			// A null return tells the docking layout to skip this persisted entry.
			return null;
		}

		private static bool IsStringMatch(IDockContent content, string persistString)
		{
			// The persist string is compared with the full type name ignoring case, so renaming or
			// moving a content class stops old layouts from restoring it.
			return String.Equals(content.GetType().FullName,
								 persistString,
								 StringComparison.InvariantCultureIgnoreCase);
		}
	}
}
