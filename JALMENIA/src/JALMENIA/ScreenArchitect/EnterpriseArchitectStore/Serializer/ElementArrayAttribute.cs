/*
 * Attribute describing how a collection property is stored as child elements: its item provider,
 * isolation (on by default), stereotype, key property and an associated property type and name.
 */
namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer
{
	using System;

	using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;

	public class ElementArrayAttribute : Attribute
	{
		private EaPropertyType _eaPropertyType;
		private bool _isolated = true;
		public string Name { get; set; }
		public Type ItemProvider { get; set; }
		public bool Isolated { get { return _isolated; } set { _isolated = value; } }
		public string IsolatedElementStereotype { get; set; }
		public string KeyPropertyName { get; set; }
		public EaPropertyType EaPropertyType { get { return _eaPropertyType; } set { _eaPropertyType = value; } }
		public string EaPropertyName { get; set; }
	}
}
