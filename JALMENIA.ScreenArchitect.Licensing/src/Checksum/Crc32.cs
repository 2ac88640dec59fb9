/*
 * Computes a running CRC-32: Update can be called again with later buffers, and Value holds the
 * checksum of all bytes fed so far. The 256-entry table is built once and shared by every
 * instance.
 */
namespace JALMENIA.ScreenArchitect.Licensing.Checksum
{
    /// <summary>
    /// CRC-32 with the IEEE 802.3 polynomial (reflected, 0xEDB88320).
    /// </summary>
    public class Crc32 : IChecksum
    {
        private static readonly uint[] Table = CreateTable();
        private uint _crc;

        public long Value
        {
            get { return _crc; }
        }

        public void Update(byte[] buffer)
        {
            // The register is inverted on entry and on exit, so several chunked calls give the
            // same result as one pass over all the bytes. A new instance starts at zero, so its
            // first call begins with all bits set.
            uint crc = ~_crc;
            foreach (byte b in buffer)
            {
                crc = Table[(crc ^ b) & 0xff] ^ (crc >> 8);
            }
            _crc = ~crc;
        }

        private static uint[] CreateTable()
        {
            var table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                }
                table[n] = c;
            }
            return table;
        }
    }
}
