/*
 * Undoes a fixed bit permutation over a 125-bit block: the 16 input bytes supply 125 bits, and
 * each output bit is read from the source position whose entry in Encodings.BitJumbler125 names
 * that output index.
 */
namespace JALMENIA.ScreenArchitect.Licensing.Decoder
{
    public class BitJumbler125BitDecoder
    {
        public BitJumbler125BitDecoder()
        {
            if (Encodings.BitJumbler125.Length != 125)
            {
                throw new LicenseException("The BitJumbler125BitDecoder expectings the encodings array to container 125 elements");
            }
        }

        public byte[] UnjumbleBytes(byte[] source)
        {
            if (source.Length != 16)
            {
                throw new LicenseException("BitJumbler15 expects a 16 byte array");
            }
            var sourceSink = new BitSink();
            var resultSink = new BitSink();
            // Fifteen whole bytes give 120 bits and five bits of the last byte complete the 125,
            // so the remaining bits of that byte never reach the result.
            sourceSink.AddBytes(source, source.Length - 1);
            sourceSink.AddBits(source[source.Length - 1], 5);

            for (int i = 0; i < 125; i++)
            {
                resultSink.AddBit(sourceSink.PeekBit(DecodeOffset(i)));
            }

            return resultSink.ReadAllBytes();
        }

        /// <summary>
        /// Inverts the table by a linear scan for the first index holding the requested value, so
        /// every value from 0 to 124 must appear in it.
        /// </summary>
        private static int DecodeOffset(int encodedOffset)
        {
            for (int i = 0; i < Encodings.BitJumbler125.Length; i++)
            {
                if (Encodings.BitJumbler125[i] == encodedOffset)
                {
                    return i;
                }
            }
            throw new LicenseException(string.Format("The BitJumbler125BitDecoder array is corrupt, could not remap encoded offset: {0}",encodedOffset));
        }
    }
}
