/*
 * Defines what every prototype generator supplies: a name, options added to a shared list, default
 * settings, and a Generate call taking filled settings and a progress callback, whose string
 * result GeneratorController opens.
 */
using Castle.Core;
using JALMENIA.Commons.Controls;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator
{
	/// <summary>
	/// Abstract base class for any prototype generator.
	/// </summary>
	[Transient]
	public abstract class AbstractGenerator
	{
		public abstract string Name { get; }
		public abstract void ContributeOptions(System.Collections.Generic.List<AbstractGeneratorOption> options);
		public abstract string Generate(AbstractGeneratorSettings settings, IProgressCallback progressCallback);
		public abstract AbstractGeneratorSettings GetDefaultSettings();

	}
}
