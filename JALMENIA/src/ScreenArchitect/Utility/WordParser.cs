/*
 * Splits a string into whitespace-separated words with a three-state scanner, yielding a Word
 * built from each word's text and its inclusive start and end indices. It runs lazily: nothing is
 * scanned until the result is enumerated, and a null input throws only then. Leading, trailing and
 * repeated whitespace produce no empty words, and an empty string yields nothing.
 */
using System;
using System.Collections.Generic;

namespace ScreenArchitect.Utility
{
    public static class WordParser
    {
        public static IEnumerable<Word> Parse(string input)
        {
            WordParserState state = WordParserState.Unknown;
            var start = 0;
            // Example "ab  c": 'a' switches to Word with start 0, and the space at index 2 yields
            // "ab" (0..1). Then 'c' at index 4 sets start to 4, and the check after the loop
            // yields "c" (4..4).
            for (var i = 0; i < input.Length; i++)
            {
                var current = input[i];
                var isWhitespace = char.IsWhiteSpace(current);

                switch (state)
                {
                    case WordParserState.Unknown:
                        state = isWhitespace ? WordParserState.WhiteSpace : WordParserState.Word;
                        break;

                    case WordParserState.Word:
                        if (isWhitespace)
                        {
                            yield return GetWord(input, start, i - 1);
                            state = WordParserState.WhiteSpace;
                            start = i;
                        }
                        break;

                    case WordParserState.WhiteSpace:
                        if (!isWhitespace)
                        {
                            start = i;
                            state = WordParserState.Word;
                        }
                        break;

                    default:
                        throw new Exception("Unexpected parser state encountered: " + state);
                }
            }

            if (state == WordParserState.Word)
            {
                yield return GetWord(input, start, input.Length - 1);
            }
        }

        /// <summary>
        /// end is inclusive, hence the +1 in the length.
        /// </summary>
        static Word GetWord(string input, int start, int end)
        {
            int len = end - start + 1;
            return new Word(input.Substring(start, len), start, end);
        }

    }
}
