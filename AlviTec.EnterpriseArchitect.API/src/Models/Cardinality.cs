namespace AlviTec.EnterpriseArchitect.API.Models
{
    /// <summary>
    /// Other covers any multiplicity outside the four listed forms, such as explicit ranges.
    /// </summary>
    public enum Cardinality
    {
        /// <summary>
        /// 1
        /// </summary>
        One,

        /// <summary>
        /// 1..*
        /// </summary>
        OneOrMore,

        /// <summary>
        /// 0..*
        /// </summary>
        ZeroOrMore,

        /// <summary>
        /// 0..1
        /// </summary>
        ZeroOrOne,

        /// <summary>
        /// Something else.  Probably "3" or "*1".  Eg, 3..5 or 1..*4
        /// </summary>
        Other
    }
}
