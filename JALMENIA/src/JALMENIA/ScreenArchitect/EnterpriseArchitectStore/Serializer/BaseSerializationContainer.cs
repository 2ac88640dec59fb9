/*
 * Untyped serializable base for a container that holds one value as object.
 */
using System;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer
{
	[Serializable]
	public abstract class BaseSerializationContainer
	{
		public abstract void SetValue(object value);

		public abstract object GetValue();
	}
}
