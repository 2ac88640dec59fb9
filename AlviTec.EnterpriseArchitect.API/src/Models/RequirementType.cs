namespace AlviTec.EnterpriseArchitect.API.Models
{
    /// <summary>
    /// A requirement type of the project; the name is its key.
    /// </summary>
    public class RequirementType
    {
        public virtual string Name { get; set; }
        public virtual string Description { get; set; }
        public virtual string Notes { get; set; }
    }
}
