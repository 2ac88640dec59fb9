/*
 * Typed holder for one value. SetValue casts the incoming object to T, so a value of another type
 * throws InvalidCastException.
 */
using System;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer
{
	[Serializable]
	public class SerializationContainer<T> : BaseSerializationContainer
	{
		private T _value;

		public T Value
		{
			get { return _value; }
			set { _value = value; }
		}

		public override void SetValue(object value)
		{
			_value = (T) value;
		}

		public override object GetValue()
		{
			return _value;
		}
	}
}
