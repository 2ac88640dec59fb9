namespace ScreenArchitect.Utility
{
    /// <summary>
    /// A word found by WordParser, with its inclusive start and end index in the input.
    /// </summary>
    public class Word
    {
        public Word(string text, int start, int end)
        {
            Text = text;
            Start = start;
            End = end;
        }

        public string Text { get; private set; }
        public int Start { get; private set; }
        public int End { get; private set; }
    }
}
