namespace AlviTec.EnterpriseArchitect.API.Models
{
    /// <summary>
    /// A status type of the project; the name is its key.
    /// </summary>
    public class StatusType
    {
        public virtual string Name { get; set; }
        public virtual string Description { get; set; }
    }
}
