/*
 * Holds one rewrite rule whose pattern is either a plain string or a Regex. A string pattern
 * matches only the whole input, ignoring case, and Apply then returns the replacement unchanged. A
 * Regex pattern has its matches substituted within the input.
 */
using System;
using System.Text.RegularExpressions;

namespace JALMENIA.Commons.Text
{
	[Serializable]
	public sealed class Inflection
	{
		object _pattern;
		string _replace;

		public Inflection(object pattern, object replace)
		{
			_pattern = pattern;
			_replace = (string) replace;
		}

		public object Pattern
		{
			get { return _pattern; }
			set { _pattern = value; }
		}

		public string Replace
		{
			get { return _replace; }
			set { _replace = value; }
		}

		public string Apply(string str)
		{
			if (_pattern is string)
			{
				return _replace;
			}

			return (_pattern as Regex).Replace(str, _replace);
		}

		public bool IsMatch(string str)
		{
			if (_pattern is string)
			{
				return String.Compare((string) _pattern, str, true, System.Globalization.CultureInfo.InvariantCulture) == 0;
			}

			return (_pattern as Regex).IsMatch(str);
		}
	}
}
