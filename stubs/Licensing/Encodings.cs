// Stand-in for the licence key format's tables, which are not part of this code base.
// The lengths are right, so the decoders start; no entry of BitJumbler125 names a bit offset,
// so every key is refused with a LicenseException. Compiled into the licensing assembly.
namespace JALMENIA.ScreenArchitect.Licensing.Decoder
{
    public static class Encodings
    {
        public static readonly int[] BitJumbler125 = Filled(125, -1);

        public static readonly byte[] ReservedStuff1 = new byte[256];

        public static readonly byte[] ReservedStuff2 = new byte[256];

        public static readonly ushort[] SequenceMap = new ushort[65536];

        private static int[] Filled(int length, int value)
        {
            var result = new int[length];
            for (int i = 0; i < length; i++)
            {
                result[i] = value;
            }
            return result;
        }
    }
}
