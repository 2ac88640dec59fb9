/*
 * Carries two settable Guids: an artifact id and an element Guid.
 */
using System;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Controls
{
	public interface IArtifactReference
	{
		Guid ArtifactId { get; set; }

		Guid ElementGuid { get; set; }
	}
}
