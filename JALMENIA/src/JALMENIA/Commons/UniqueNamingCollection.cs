/*
 * Hands out names that stay unique while ignoring case, starting from an initial set. A taken name
 * gets the smallest free numeric suffix from 0. For example, with "Item" and "item0" present,
 * "ITEM" becomes "ITEM1". Every result is added to the set.
 */
using System;
using System.Collections.Generic;

namespace JALMENIA.Commons
{
	public class UniqueNamingCollection
	{
		private readonly List<string> _names = new List<string>();

		public UniqueNamingCollection(IEnumerable<string> names)
		{
			_names.AddRange(names);
		}

		public string GetUniqueName(string name)
		{
			if (NameExists(name))
			{
				name = FindFirstUnique(name);
			}

			_names.Add(name);

			return name;
		}

		private string FindFirstUnique(string name)
		{
			int suffix = 0;
			while (NameExists(name + suffix))
				++suffix;
			return name + suffix;
		}

		private bool NameExists(string name)
		{
			return _names.Exists(
				delegate(string n)
					{
						return n.Equals(name, StringComparison.InvariantCultureIgnoreCase);
					}
				);
		}
	}
}
