using System;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer
{
	/// <summary>
	/// Names a serialization strategy type to use for the marked member.
	/// </summary>
	public class CustomStrategyAttribute : Attribute
	{
		private readonly Type _strategyType;
		public CustomStrategyAttribute(Type strategyType)
		{
			_strategyType = strategyType;
		}
		public Type StrategyType { get { return _strategyType; } }
	}
}
