/*
 * Attribute marking a type as stored in an element; the stereotype constructor rejects null or
 * empty values with ArgumentNullException.
 */
using System;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer
{
	public class ElementAttribute : Attribute
	{
		public ElementAttribute()
		{

		}

		public ElementAttribute(string stereotype)
		{
			if (string.IsNullOrEmpty(stereotype)) throw new ArgumentNullException("stereotype");
			this.StereoType = stereotype;
		}

		public string StereoType { get; set; }
		public string Namespace { get; set; }
	}
}
