/*
 * Sorts a collection by one property of its items, resolved by reflection from the given item type
 * at construction. The property's type selects a typed comparison (string, short/int/long or
 * Guid); any other type fails at construction. For descending order the comparison's arguments are
 * swapped. FilterResults copies the source into a list and sorts it with PropertyComparer.
 * PropertyComparer places null items after all others and compares the rest by their property
 * values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using JALMENIA.Commons;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer
{
	public class OrderByCollectionFilter : AbstractCollectionFilter
	{
		private readonly Comparison<object> _comparer;
		private readonly PropertyInfo _property;

		public OrderByCollectionFilter(string propertyName, Type type, bool descending)
		{
			_property = type.GetProperty(propertyName);
			if (_property == null)
			{
				throw new ArgumentException("Could not resolve property with name \"" + propertyName + "\".");
			}
			Type propertyType = _property.PropertyType;
			_comparer = CreateComparerForType(propertyType, descending);
		}

		private Comparison<object> CreateComparerForType(Type propertyType, bool descending)
		{
			if (propertyType == typeof (string))
			{
				return CreateStringComparer(descending);
			}
			// All three integer widths share one comparer that widens both values to long.
			if (propertyType == typeof (int) || propertyType == typeof (long) || propertyType == typeof (short))
			{
				return CreateIntegerComparer(descending);
			}
			if (propertyType == typeof (Guid))
			{
				return CreateGuidComparer(descending);
			}
			throw new Exception("Can not create a suitable comparer, \"" + propertyType.FullName + "\" is currently unsupported.");
		}

		private Comparison<object> CreateGuidComparer(bool descending)
		{
			if (descending)
			{
				return (a, b) => ((Guid) b).CompareTo((Guid) a);
			}
			return (a, b) => ((Guid) a).CompareTo((Guid) b);
		}

		private Comparison<object> CreateIntegerComparer(bool descending)
		{
			if (descending)
			{
				// Descending swaps the arguments. For a=1 and b=3 this gives 3.CompareTo(1), a
				// positive result, so 3 sorts before 1.
				return (a, b) =>
				       	{
				       		long r = Convert.ToInt64(a);
				       		return Convert.ToInt64(b).CompareTo(r);
				       	};
			}
			return (a, b) =>
			       	{
			       		long l = Convert.ToInt64(a);
			       		long r = Convert.ToInt64(b);
			       		return l.CompareTo(r);
			       	};
		}

		private Comparison<object> CreateStringComparer(bool descending)
		{
			if (descending)
			{
				// string.Compare here is culture-sensitive and orders a null string before any
				// other string.
				return (a, b) => string.Compare((string) b, (string) a);
			}
			return (a, b) => string.Compare((string) a, (string) b);
		}

		private int PropertyComparer(object a, object b)
		{
			if (a == null && b == null)
			{
				return 0;
			}
			// Null items sort last whatever the descending flag, because these checks run before
			// the typed comparison.
			if (a == null && b != null)
			{
				return 1;
			}
			if (a != null && b == null)
			{
				return -1;
			}
			object valueOfA = _property.GetValue(a, null);
			object valueOfB = _property.GetValue(b, null);
			return _comparer.Invoke(valueOfA, valueOfB);
		}

		public override IEnumerable FilterResults(IEnumerable source)
		{
			var list = source.ToList<object>();
			list.Sort(PropertyComparer);
			return list;
		}
	}
}
