using System.Collections.Generic;

namespace JALMENIA.ScreenArchitect.Licensing.Decoder
{
    /// <summary>
    /// A sequence of bits, most significant bit first. ReadAllBytes packs eight bits a byte; the
    /// bits left over at the end form the low bits of the last byte, as AddBits reads them.
    /// </summary>
    public class BitSink
    {
        private readonly List<bool> _bits = new List<bool>();

        public void AddBit(bool bit)
        {
            _bits.Add(bit);
        }

        /// <summary>
        /// Adds the low <paramref name="count"/> bits of value, most significant first.
        /// </summary>
        public void AddBits(byte value, int count)
        {
            for (int i = count - 1; i >= 0; i--)
            {
                AddBit(((value >> i) & 1) != 0);
            }
        }

        public void AddBytes(byte[] bytes, int count)
        {
            for (int i = 0; i < count; i++)
            {
                AddBits(bytes[i], 8);
            }
        }

        public bool PeekBit(int index)
        {
            return _bits[index];
        }

        public byte[] ReadAllBytes()
        {
            var result = new List<byte>();
            int value = 0;
            for (int i = 0; i < _bits.Count; i++)
            {
                value = (value << 1) | (_bits[i] ? 1 : 0);
                if (i % 8 == 7)
                {
                    result.Add((byte)value);
                    value = 0;
                }
            }
            if (_bits.Count % 8 != 0)
            {
                result.Add((byte)value);
            }
            return result.ToArray();
        }
    }
}
