namespace AlviTec.EnterpriseArchitect.API.Models
{
    /// <summary>
    /// Converts between the stored multiplicity text and Cardinality. Text outside the four known
    /// forms is Other, and Other has no text of its own, so it gives null.
    /// </summary>
    public static class CardinalityUtility
    {
        public static Cardinality GetCardinalityFromText(string text)
        {
            switch (text)
            {
                case "1":
                    return Cardinality.One;
                case "1..*":
                    return Cardinality.OneOrMore;
                case "0..*":
                case "*":
                    return Cardinality.ZeroOrMore;
                case "0..1":
                    return Cardinality.ZeroOrOne;
                default:
                    return Cardinality.Other;
            }
        }

        public static string GetTextForCardinality(Cardinality cardinality)
        {
            switch (cardinality)
            {
                case Cardinality.One:
                    return "1";
                case Cardinality.OneOrMore:
                    return "1..*";
                case Cardinality.ZeroOrMore:
                    return "0..*";
                case Cardinality.ZeroOrOne:
                    return "0..1";
                default:
                    return null;
            }
        }
    }
}
