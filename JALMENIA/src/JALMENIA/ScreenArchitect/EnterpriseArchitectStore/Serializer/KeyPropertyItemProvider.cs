/*
 * Pairs collection items with existing elements by a key. On the item side the key is the string
 * form of a named public property. On the element side it is the string form of a configured
 * property. IsOrphan reports an element that no item matches. FindElementForItem returns the first
 * element whose key matches the item, or null. Both read keys through the two private helpers, so
 * a misnamed item property fails on the first comparison.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using ScreenArchitect.Store.Utils;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer
{
	public class KeyPropertyItemProvider : AbstractItemProvider
	{
		private readonly EaProperty _eaProperty;
		private readonly string _propertyName;

		public KeyPropertyItemProvider(string propertyName, EaProperty eaProperty)
		{
			if (string.IsNullOrEmpty(propertyName))
			{
				throw new ArgumentNullException("propertyName");
			}
			if (eaProperty == null)
			{
				throw new ArgumentNullException("eaProperty");
			}
			_propertyName = propertyName;
			_eaProperty = eaProperty;
		}

		/// <summary>
		/// Returns true when no item has the element's key.
		/// </summary>
		public override bool IsOrphan(IEnumerable items, Element element)
		{
			string elementKey = GetKeyFromElement(element);
			// An empty item sequence never enters the loop, so every element counts as an orphan.
			foreach (object item in items)
			{
				string itemKey = GetKeyFromItem(item);
				// Keys compare as ordinal strings, so an item Id of 42 (int) matches an element
				// property stored as "42".
				if (elementKey == itemKey)
				{
					return false;
				}
			}
			return true;
		}

		public override Element FindElementForItem(List<Element> elements, object item)
		{
			foreach (Element element in elements)
			{
				string elementKey = GetKeyFromElement(element);
				string itemKey = GetKeyFromItem(item);
				if (elementKey == itemKey)
				{
					return element;
				}
			}
			return null;
		}

		private string GetKeyFromItem(object item)
		{
			Type type = item.GetType();
			PropertyInfo propertyInfo = type.GetProperty(_propertyName);
			if (propertyInfo == null)
			{
				throw new Exception("Incorrectly configured KeyPropertyItemProvider, we tried attempting to retrieve a property with"
				                    + " the name \"" + _propertyName + "\" from type \"" + type.FullName + "\", but it was not present,"
				                    + " or was not public, is the ElementArrayAttribute configured correctly for this property?");
			}
			return Convert.ToString(propertyInfo.GetValue(item, null));
		}

		private string GetKeyFromElement(Element element)
		{
			return Convert.ToString(element.GetPropertyValue(_eaProperty));
		}
	}
}
