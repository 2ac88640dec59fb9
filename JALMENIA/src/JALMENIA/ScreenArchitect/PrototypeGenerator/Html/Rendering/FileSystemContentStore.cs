using System.IO;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html.Rendering
{
	/// <summary>
	/// Writes files below an output folder; file names are relative to it.
	/// </summary>
	public class FileSystemContentStore : IContentStore
	{
		private readonly string _rootPath;
		private readonly FileNameGenerator _fileNameGenerator;

		public FileSystemContentStore(string rootPath, FileNameGenerator fileNameGenerator)
		{
			_rootPath = rootPath;
			_fileNameGenerator = fileNameGenerator;
		}

		public Stream CreateNewFileStream(Artifact artifact, string extension, out string fileName)
		{
			fileName = _fileNameGenerator.GetFileName(artifact.Id, artifact.Name, extension);
			return CreateNewFileStream(fileName);
		}

		/// <summary>
		/// Creates the file's folders; an existing file is overwritten.
		/// </summary>
		public Stream CreateNewFileStream(string fileName)
		{
			string path = Path.Combine(_rootPath, fileName);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			return File.Create(path);
		}
	}
}
