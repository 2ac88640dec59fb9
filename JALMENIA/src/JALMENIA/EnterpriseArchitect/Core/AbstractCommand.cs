using System;
using System.Collections.Generic;
using System.Globalization;

namespace JALMENIA.EnterpriseArchitect.Core
{
	/// <summary>
	/// Represents the base class for working commands
	/// </summary>
	/// <remarks>
	/// A command allows the caller to execute a SQL statement that will
	/// return an exact <see cref="Type"/>d data return type.
	/// </remarks>
	public abstract class AbstractCommand
	{
		private readonly string _commandText;
		/// <summary>
		/// Parameter values are stored already turned into SQL literal text, keyed by their @ name.
		/// </summary>
		private readonly Dictionary<string, string> _parameters = new Dictionary<string, string>();

		protected AbstractCommand(string commandText)
		{
			if (String.IsNullOrEmpty(commandText))
			{
				throw new ArgumentNullException("commandText");
			}
			_commandText = commandText;
		}

		protected Dictionary<string, string> Parameters
		{
			get { return _parameters; }
		}

		protected string CommandText
		{
			get { return _commandText; }
		}

		protected void AddParameter(string name, object value)
		{
			// Throws NullReferenceException for a null name.
			if (!name.StartsWith("@"))
			{
				throw new ArgumentException("parameter name should begin with '@'", "name");
			}
			if (value == null)
			{
				_parameters[name] = "NULL";
			}
			// A null value still ends as NULL because ConvertToLiteral maps null the same way.
			_parameters[name] = ConvertToLiteral(value);
		}

		protected string GetCommandTextInjectedWithParameters()
		{
			var parser = new CommandTextParser();
			parser.Parse(CommandText);

			foreach (var pair in _parameters)
			{
				// Placeholders in the text with no added parameter are left to the parser.
				parser.SetReplacement(pair.Key, pair.Value);
			}

			return parser.ToString();
		}

		private static string ConvertToLiteral(object value)
		{
			if (value == null)
			{
				return "NULL";
			}
			if (value is byte[])
			{
				return "0x" + ToHexString((byte[]) value);
			}
			if (value is DateTime)
			{
				// The date is wrapped in quotes, giving for example '2020-01-31
				// 13:05:00'; the 24-hour clock is used.
				return "'" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
			}
			if (value is int || value is short || value is int? || value is short? || value is double || value is double? ||
				value is float || value is float? || value is byte || value is byte?)
			{
				// These numbers are written in the invariant culture, so a double always uses a dot
				// decimal separator.
				return Convert.ToString(value, CultureInfo.InvariantCulture);
			}

			// Single quotes are doubled so that O'Brien becomes 'O''Brien'; null text becomes ''.
			return String.Format("'{0}'", (Convert.ToString(value) ?? String.Empty).Replace("'", "''"));
		}

		private static string ToHexString(byte[] bytes)
		{
			var c = new[]
			        {
			        	'0', '1', '2', '3',
			        	'4', '5', '6', '7',
			        	'8', '9', 'A', 'B',
			        	'C', 'D', 'E', 'F'
			        };

			var hex = new char[bytes.Length * 2];

			for (int i = 0; i < bytes.Length; i++)
			{
				int b = bytes[i];
				// Each byte yields two upper-case digits, high nibble first; 0x3C gives "3C".
				hex[i*2] = c[b >> 4];
				hex[i*2 + 1] = c[b & 0x0F];
			}

			return new String(hex);
		}
	}
}
