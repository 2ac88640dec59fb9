/*
 * States for a text parser: unknown, inside whitespace, or inside a word.
 */
namespace ScreenArchitect.Utility
{
    public enum WordParserState
    {
        Unknown,
        WhiteSpace,
        Word
    }
}
