namespace AlviTec.EnterpriseArchitect.API
{
    /// <summary>
    /// These numbers are written into EA strings as DBType=&lt;number&gt;, so they must not be
    /// renumbered.
    /// </summary>
    public enum DbType
    {
        MySql = 0,

        // Enterprise Architect had the DbType as "1" for both Microsoft Jet 3.5 and Microsoft Jet 4.0
        SqlServerAndAccess = 1,
        Oracle = 3,
        Postgresql = 4
    }
}
