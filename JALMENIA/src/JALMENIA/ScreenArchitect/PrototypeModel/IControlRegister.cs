/*
 * Registry of control Types with a count, index access, add, remove and a membership check.
 */
using System;

namespace JALMENIA.ScreenArchitect.PrototypeModel
{
	public interface IControlRegister
	{
		int Count { get; }

		Type this[int index] { get; }

		void RegisterControl(Type controlType);

		void UnregisterControl(Type controlType);

		bool IsRegistered(Type controlType);
	}
}
