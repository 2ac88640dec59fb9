using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html.Rendering
{
	/// <summary>
	/// Gives each artifact one file name per extension, made of its name's letters, digits, '-' and
	/// '_' (others become '_') and unique ignoring case by a "_2", "_3"... suffix. Page names,
	/// image names and screen links all come from here, until Reset.
	/// </summary>
	public class FileNameGenerator
	{
		private readonly Dictionary<string, string> _fileNames = new Dictionary<string, string>();
		private readonly HashSet<string> _usedFileNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		public string GetFileName(Guid id, string name, string extension)
		{
			string fileName = FindFileName(id, extension);
			if (fileName == null)
			{
				string baseName = Regex.Replace(name ?? "", "[^A-Za-z0-9_-]", "_");
				if (baseName.Length == 0)
				{
					baseName = "file";
				}
				fileName = baseName + extension;
				for (int i = 2; _usedFileNames.Contains(fileName); i++)
				{
					fileName = baseName + "_" + i + extension;
				}
				_usedFileNames.Add(fileName);
				_fileNames.Add(id.ToString("N") + extension, fileName);
			}
			return fileName;
		}

		/// <summary>
		/// The name given to the artifact for the extension, or null if none was given.
		/// </summary>
		public string FindFileName(Guid id, string extension)
		{
			string fileName;
			_fileNames.TryGetValue(id.ToString("N") + extension, out fileName);
			return fileName;
		}

		public void Reset()
		{
			_fileNames.Clear();
			_usedFileNames.Clear();
		}
	}
}
