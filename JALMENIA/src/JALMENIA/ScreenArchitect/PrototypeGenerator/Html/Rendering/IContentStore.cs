using System;
using System.IO;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html.Rendering
{
	/// <summary>
	/// Provides a storage mechanism for rendered html.
	/// </summary>
	/// <remarks>
	/// The idea is that storage mechanism might vary depending on where the html is required.
	/// </remarks>
	public interface IContentStore
	{
		/// <summary>
		/// Creates a new stream for writing to a given artifact.
		/// </summary>
		Stream CreateNewFileStream(Artifact artifact, string extension, out string fileName);

		/// <summary>
		/// Creates a new stream for writing to a given output filename.
		/// </summary>
		Stream CreateNewFileStream(String fileName);
	}
}
