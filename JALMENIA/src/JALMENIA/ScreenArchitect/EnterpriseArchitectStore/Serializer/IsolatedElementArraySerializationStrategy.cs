/*
 * Stores an element array under its own child element of the parent, not directly beneath the
 * parent. Serialize looks up the child by the configured name. When there is none, it creates a
 * Class element in the parent's package. It then applies the optional stereotype and hands the
 * child to the base array strategy. Deserialize reads through the same child, returns null when
 * the child is absent, and releases the child through EaMarshaller once the base read ends.
 */
using System;
using AlviTec.EnterpriseArchitect.API.Models;
using AlviTec.EnterpriseArchitect.API.Repositories;
using JALMENIA.EnterpriseArchitect.Core;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer
{
	public class IsolatedElementArraySerializationStrategy : ElementArraySerializationStrategy
	{
		private readonly string _name;
		private readonly string _stereotype;

		public IsolatedElementArraySerializationStrategy(string name, string stereotype, global::ScreenArchitect.Store.Serializer.ElementSerializer serializer, AbstractItemProvider itemProvider, IElementRepository elementRepository)
			: base(serializer, itemProvider, elementRepository)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException("name");
			}
			_name = name;
			_stereotype = stereotype;
		}

		public override void Serialize(object parent, object value)
		{
			Element anchestorElement = (Element)parent;
			Element element = anchestorElement.Children.ByName(_name);
			if (element == null)
			{
				element = new Element {Name = _name, Type = "Class", Package = anchestorElement.Package, Parent = anchestorElement};
				if (anchestorElement.Children == null)
				{
					anchestorElement.Children = new System.Collections.Generic.List<Element>();
				}
				anchestorElement.Children.Add(element);
			}
			// Without a configured stereotype, the child's current stereotype is left as it is.
			if (!string.IsNullOrEmpty(_stereotype))
			{
				element.Stereotype = _stereotype;
			}
			base.Serialize(element, value);
		}

		public override object Deserialize(object parent)
		{
			Element anchestorElement = (Element)parent;
			Element element = anchestorElement.Children.ByName(_name);
			if (element == null)
			{
				return null;
			}
			try
			{
				return base.Deserialize(element);
			}
			finally
			{
				// Placed in finally so that the child is released even when base deserialization
				// throws.
				EaMarshaller.ReleaseObject(element);
			}
		}
	}
}
