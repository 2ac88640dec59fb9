namespace JALMENIA.ScreenArchitect.Licensing.Decoder
{
    /// <summary>
    /// Turns the characters of a key into 5-bit values and packs them into bytes.
    /// </summary>
    public static class CharacterUtils
    {
        // Digits and upper-case letters without I, O and S, which read like 1, 0 and 5.
        private const string Alphabet = "0123456789ABCDEFGHJKLMNPQRTUVWXY";

        public static string FilterOutDashes(string key)
        {
            return key.Replace("-", string.Empty);
        }

        public static byte[] ConvertToBytes(string characters)
        {
            var result = new byte[characters.Length];
            for (int i = 0; i < characters.Length; i++)
            {
                int value = Alphabet.IndexOf(char.ToUpperInvariant(characters[i]));
                if (value < 0)
                {
                    throw new LicenseException(string.Format("Unexpected character in license: {0}", characters[i]));
                }
                result[i] = (byte)value;
            }
            return result;
        }

        public static BitSink PackBytes(byte[] values, int bitsPerValue)
        {
            var sink = new BitSink();
            foreach (byte value in values)
            {
                sink.AddBits(value, bitsPerValue);
            }
            return sink;
        }

        public static byte[] ToArray(BitSink packed)
        {
            return packed.ReadAllBytes();
        }
    }
}
