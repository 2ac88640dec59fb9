namespace AlviTec.EnterpriseArchitect.API.Models
{
    /// <summary>
    /// A cross reference whose client is a package; kept in the same table as Xref.
    /// </summary>
    public class PackageXref : Xref
    {
    }
}
