/*
 * Stores a collection as the child elements of a parent element and reads it back. Serialize first
 * deletes children the item provider reports as orphans, then finds or creates an element for each
 * item and hands the pair to the element serializer; Deserialize turns every child, in order, into
 * an object through the same serializer.
 */
using System.Collections;
using System.Collections.Generic;
using AlviTec.EnterpriseArchitect.API.Models;
using AlviTec.EnterpriseArchitect.API.Repositories;
using ScreenArchitect.Store.Serializer;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer
{
	public class ElementArraySerializationStrategy : AbstractSerializationStrategy
	{
		private readonly IElementRepository _elementRepository;
		private readonly AbstractItemProvider _itemProvider;
		private readonly ElementSerializer _serializer;

		public ElementArraySerializationStrategy(ElementSerializer serializer,
			AbstractItemProvider itemProvider,
			IElementRepository elementRepository)
		{
			_serializer = serializer;
			_itemProvider = itemProvider;
			_elementRepository = elementRepository;
		}

		public override void Serialize(object parent, object value)
		{
			var parentElement = (Element)parent;
			var items = (IEnumerable)value;

			List<Element> elements = GetElementsFromParent(parentElement);

			// Orphans are removed before matching, so a deleted element cannot be picked up again
			// for an item.
			RemoveOrphans(items, elements);
			foreach (var item in items)
			{
				var element = _itemProvider.FindElementForItem(elements, item);
				if (element == null)
				{
					element = new Element
					{
						Name = "new",
						Package = parentElement.Package,
						Parent = parentElement
					};

					if (parentElement.Children == null) parentElement.Children = new List<Element>();
					parentElement.Children.Add(element);
					// The new element is added to the working list as well, so later items in this
					// loop can match it.
					elements.Add(element);
				}

				_serializer.Serialize(element, item);
			}
		}

		/// <summary>
		/// Returns a copy of the children list, never null, so removals from the parent's Children
		/// do not disturb loops over the result.
		/// </summary>
		public List<Element> GetElementsFromParent(Element parentElement)
		{
			var elements = new List<Element>();

			if (parentElement != null && parentElement.Children != null)
			{
				foreach (var element in parentElement.Children)
				{
					elements.Add(element);
				}
			}

			return elements;
		}

		public override object Deserialize(object parent)
		{
			var parentElement = (Element)parent;

			List<Element> elements = GetElementsFromParent(parentElement);

			IList<object> items = new List<object>();
			foreach (var element in elements)
			{
				items.Add(_serializer.Deserialize(element));
			}
			return items;
		}

		private void RemoveOrphans(IEnumerable items, List<Element> elements)
		{
			// Walking backwards keeps the remaining indices valid while entries are removed.
			for (int i = elements.Count - 1; i >= 0; i--)
			{
				var element = elements[i];
				if (_itemProvider.IsOrphan(items, element))
				{
					DeleteElement(element);
					elements.RemoveAt(i);
				}
			}
		}

		private void DeleteElement(Element element)
		{
			element.Parent.Children.Remove(element);
			_elementRepository.Delete(element);
		}
	}
}
