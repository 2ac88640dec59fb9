using Castle.Core;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator
{
	/// <summary>
	/// Abstract base class for the settings for the prototype generator.
	/// </summary>
	[Transient]
	public abstract class AbstractGeneratorSettings
	{
		/// <summary>
		/// Screens to generate prototypes for. It is null until something assigns it.
		/// </summary>
		public ScreenNode[] Targets { get; set; }
   }
}
