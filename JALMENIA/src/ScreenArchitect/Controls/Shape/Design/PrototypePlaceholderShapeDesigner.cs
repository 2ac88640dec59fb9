namespace ScreenArchitect.Controls.Shape.Design
{
    /// <summary>
    /// Shows only the text and the link, and the link action.
    /// </summary>
    internal class PrototypePlaceholderShapeDesigner : PrototypeBoxShapeDesigner
    {
        protected override string[] KeptProperties
        {
            get { return new[] { "Link" }; }
        }
    }
}
