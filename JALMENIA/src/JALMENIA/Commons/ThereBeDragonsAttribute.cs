/*
 * Marker attribute, allowed once on any target and inherited by subclasses; its optional reason
 * string is not stored.
 */
using System;

namespace JALMENIA.Commons
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public sealed class ThereBeDragonsAttribute : Attribute
	{
		public ThereBeDragonsAttribute() { }
		public ThereBeDragonsAttribute(string whyAreYouUsingThis) { }
	}
}
