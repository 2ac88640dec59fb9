/*
 * Tagged-value name constants, each string equal to its member name, plus the default tagged-value
 * type name, whose value is "Type".
 */
namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore
{
	public static class StandardTaggedValueNames
	{
		public const string Anchor = "Anchor";
		public const string ArtifactId = "ArtifactId";
		public const string AttachedProperties = "AttachedProperties";
		public const string Enabled = "Enabled";
		public const string Height = "Height";
		public const string Left = "Left";
		public const string Locked = "Locked";
		public const string Text = "Text";
		public const string Top = "Top";
		public const string Url = "Url";
		public const string Width = "Width";
		public const string ZOrder = "ZOrder";
        /// <summary>
        /// This is the same literal as BackColor in both TaggedValueNames classes, so all three
        /// name the same key.
        /// </summary>
        public const string BackColor = "BackColor";
	}

	public static class TaggedValueTypes
	{
		public const string Default = "Type";
	}
}
