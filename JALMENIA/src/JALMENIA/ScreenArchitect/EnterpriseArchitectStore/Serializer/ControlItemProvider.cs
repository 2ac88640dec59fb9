/*
 * Matches prototype controls to elements through an ArtifactId tagged value holding the control's
 * Id, falling back to a case-insensitive name match. The item collection must be a
 * ControlCollection and each item a Control, because both are cast directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AlviTec.EnterpriseArchitect.API.Models;
using AlviTec.EnterpriseArchitect.API.Repositories;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using PControl = JALMENIA.ScreenArchitect.PrototypeModel.Control;
using PControlCollection = JALMENIA.ScreenArchitect.PrototypeModel.ControlCollection;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer
{
	public class ControlItemProvider : AbstractItemProvider
	{
		/// <summary>
		/// An element counts as orphaned only when it carries a non-empty ArtifactId that no
		/// control in the collection has; elements whose tag yields the Guid.Empty default are
		/// kept.
		/// </summary>
		public override bool IsOrphan(IEnumerable items, Element element)
		{
			Guid artifactId = element.ReadTaggedValue("ArtifactId", Guid.Empty);
			var controls = (PControlCollection)items;

			if (artifactId != Guid.Empty && !controls.Contains(artifactId)) return true;
			return false;
		}

		public override Element FindElementForItem(List<Element> elements, object item)
		{
			var control = (PControl)item;
			var exisitingElement = FindElementByArtifactId(elements, control.Id);

			if (exisitingElement == null) exisitingElement = FindElementByName(elements, control.Name);
			return exisitingElement;
		}

		private Element FindElementByArtifactId(List<Element> elements, Guid artifactId)
		{
			foreach (var existing in elements)
			{
				var existingId = existing.ReadTaggedValue("ArtifactId", Guid.Empty);
				if (existingId == artifactId) return existing;
			}
			return null;
		}

		private Element FindElementByName(List<Element> elements, string name)
		{
			return elements.Find(e => e.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));
		}
	}
}
