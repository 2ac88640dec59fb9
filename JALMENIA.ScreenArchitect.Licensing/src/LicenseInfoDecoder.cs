/*
 * Parses an unjumbled 16-byte license block into a LicenseInfo. The bytes are overlaid on the
 * PayloadWithCrc layout by marshaling and regrouped into the compact Payload. A fixed Chunk value,
 * the duplicated reserved bytes and two table-derived reserved bytes must all match. The Payload
 * is then marshaled back to bytes, and the supplied checksum over them must equal the four stored
 * checksum bytes. Only then are day counts turned into dates, the product/license byte split, and
 * the sequence number mapped back through Encodings.SequenceMap.
 */
using System;
using System.Runtime.InteropServices;
using JALMENIA.ScreenArchitect.Licensing.Checksum;

namespace JALMENIA.ScreenArchitect.Licensing.Decoder
{
    public class LicenseInfoDecoder
    {
        private static readonly ProductAndLicenseDecoder _productAndLicenseEncoder = new ProductAndLicenseDecoder();
        private static readonly DateTime StartDate = new DateTime(2007, 1, 1);

        /// <summary>
        /// Pack = 1 gives a 9-byte layout with no padding; its marshaled bytes, in this field
        /// order, are what the checksum covers, so reordering or resizing fields changes every
        /// checksum.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct Payload
        {
            public byte ProductAndLicenseType;
            public byte Sequence2;
            public ushort Generated;
            public ushort Expires;
            public byte Reserved1;
            public byte Reserved2;
            public byte Sequence1;
        }

        /// <summary>
        /// Sixteen one-byte fields, matching the 16 bytes BitJumbler125BitDecoder produces; the
        /// field order fixes which byte position holds which value.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct PayloadWithCrc
        {
            public byte Reserved1Again;
            public byte Crc16Byte1;
            public byte ProductAndLicenseType;
            public byte Generated1;
            public byte Crc16Byte3;
            public byte Generated2;
            public byte Expires1;
            public byte Crc16Byte4;
            public byte Reserved1;
            public byte Sequence1;
            public byte Reserved2Again;
            public byte Expires2;
            public byte Crc16Byte2;
            public byte Sequence2;
            public byte Reserved2;
            public byte Chunk;
        }

        /// <summary>
        /// These size checks keep every lookup below in range, since the reserved tables are
        /// indexed by a value modulo 256 and SequenceMap by a ushort.
        /// </summary>
        public LicenseInfoDecoder()
        {
            if (Encodings.ReservedStuff1.Length != 256)
            {
                throw new LicenseException("The Encodings.ReservedStuff1 must have 256 elements");
            }

            if (Encodings.ReservedStuff2.Length != 256)
            {
                throw new LicenseException("The Encodings.ReservedStuff1 must have 256 elements");
            }

            if (Encodings.SequenceMap.Length != UInt16.MaxValue + 1)
            {
                throw new LicenseException("The Encodings.SequenceMap must have 65536 elements");
            }
        }

        /// <summary>
        /// BitConverter uses machine byte order, so on little-endian hardware the first argument
        /// becomes the low byte: Join(0x10, 0x02) gives 0x0210, which is 528.
        /// </summary>
        private UInt16 Join(byte hi, byte low)
        {
            byte[] bytes = { hi,low };
            return BitConverter.ToUInt16(bytes, 0);
        }

        public LicenseInfo DecodeLicenseInfo(IChecksum checksum, byte[] bytes)
        {
            // If bytes holds fewer than 16 entries, RawDeserialize returns null and this unboxing
            // cast throws a NullReferenceException; bytes past the sixteenth are ignored.
            var decodedPayload = (PayloadWithCrc)RawDeserialize(bytes, typeof(PayloadWithCrc));
            var origCrc = GetPayloadCrc(decodedPayload);

            if (decodedPayload.Chunk != 26)
            {
                throw new LicenseException("Unexpected chunk value");
            }

            var payload = new Payload();
            payload.Expires = Join(decodedPayload.Expires1, decodedPayload.Expires2);
            payload.Generated = Join(decodedPayload.Generated1, decodedPayload.Generated2);
            payload.ProductAndLicenseType = decodedPayload.ProductAndLicenseType;
            payload.Reserved1 = decodedPayload.Reserved1;
            payload.Reserved2 = decodedPayload.Reserved2;
            payload.Sequence1 = decodedPayload.Sequence1;
            payload.Sequence2 = decodedPayload.Sequence2;

            if (decodedPayload.Reserved1 != decodedPayload.Reserved1Again)
            {
                throw new LicenseException("Reserved1 and Reserved1Again didn't match, invalid license.");
            }

            if (decodedPayload.Reserved2 != decodedPayload.Reserved2Again)
            {
                throw new LicenseException("Reserved2 and Reserved2Again didn't match, invalid license.");
            }

            var reserved1 = CalculatePayloadReserved1Contents(payload);
            var reserved2 = CalculatePayloadReserved2Contents(payload);

            if (reserved1 != payload.Reserved1)
            {
                throw new LicenseException("Reserved1 didn't match, invalid license");
            }

            if (reserved2 != payload.Reserved2)
            {
                throw new LicenseException("Reserved2 didn't match, invalid license");
            }

            // The checksum covers the 9-byte Payload rather than the received bytes, so the stored
            // checksum bytes, the Again copies and Chunk are excluded from it.
            var rawBytes = RawSerialize(payload);
            checksum.Update(rawBytes);

            var calculatedCrc = checksum.Value;

            if (calculatedCrc != origCrc)
            {
                throw new LicenseException("Checksum didn't match, invalid license");
            }

            var result = new LicenseInfo();
            result.ExpireyDate = UShortToDate(payload.Expires);
            // An Expires of zero means the license never expires; ExpireyDate is still set, to
            // StartDate itself.
            result.CanExpire = payload.Expires == 0 ? false : true;
            result.GeneratedDate = UShortToDate(payload.Generated);
            result.LicenseType = _productAndLicenseEncoder.GetLicenseType(payload.ProductAndLicenseType);
            result.ProductType = _productAndLicenseEncoder.GetProductType(payload.ProductAndLicenseType);
            byte[] seqBytes = { payload.Sequence1, payload.Sequence2 };
            result.SequenceNumber = DecodeSequence(BitConverter.ToUInt16(seqBytes, 0));

            return result;
        }

        private static UInt16 EncodeSequence(ushort sequenceNumber)
        {
            return Encodings.SequenceMap[sequenceNumber];
        }

        /// <summary>
        /// Recovers the original number by scanning SequenceMap for the first index whose entry
        /// equals the encoded value.
        /// </summary>
        private static UInt16 DecodeSequence(ushort encodedSequenceNumber)
        {
            for (ushort i = 0; i < Encodings.SequenceMap.Length; i++)
            {
                if (Encodings.SequenceMap[i] == encodedSequenceNumber)
                {
                    return i;
                }
            }
            throw new LicenseException(string.Format("Failed to map encode sequence number: {0} to a real sequence number, lookup table is corrupt!", encodedSequenceNumber));
        }

        /// <summary>
        /// Sums the five fields as ints, at most 131835, and indexes the table with the sum modulo
        /// 256: Expires 100, Generated 50, product byte 33, Sequence1 5 and Sequence2 7 sum to 195,
        /// selecting ReservedStuff1[195].
        /// </summary>
        private static byte CalculatePayloadReserved1Contents(Payload payload)
        {
            long checksum = payload.Expires + payload.Generated + payload.ProductAndLicenseType + payload.Sequence1 + payload.Sequence2;
            return Encodings.ReservedStuff1[(checksum%256)];
        }

        private static byte CalculatePayloadReserved2Contents(Payload payload)
        {
            // The mixed sum can be negative, and a negative remainder would be an invalid index,
            // so Math.Abs comes first: the same example gives 100 + 50 - 33 + 5 - 7 = 115.
            long checksum = Math.Abs(payload.Expires + payload.Generated - payload.ProductAndLicenseType + payload.Sequence1 - payload.Sequence2);
            return Encodings.ReservedStuff2[(checksum%256)];
        }

        /// <summary>
        /// Builds the 16-byte layout from a Payload and a four-byte checksum, writing each reserved
        /// byte into both of its slots so the duplicate checks in DecodeLicenseInfo agree.
        /// </summary>
        private static PayloadWithCrc ConvertToPayloadWithCrc(Payload payload, UInt32 crc)
        {
            //it is done this way solely to avoid calulating the crc on the bytes
            var crcBytes = BitConverter.GetBytes(crc);
            var genBytes = BitConverter.GetBytes(payload.Generated);
            var expBytes = BitConverter.GetBytes(payload.Expires);
            return new PayloadWithCrc
                       {
                           Crc16Byte1 = crcBytes[0],
                           Crc16Byte2 = crcBytes[1],
                           Crc16Byte3 = crcBytes[2],
                           Crc16Byte4 = crcBytes[3],
                           Generated1 = genBytes[0],
                           Generated2 = genBytes[1],
                           Expires1 = expBytes[0],
                           Expires2 = expBytes[1],
                           ProductAndLicenseType = payload.ProductAndLicenseType,
                           Reserved1 = payload.Reserved1,
                           Reserved2 = payload.Reserved2,
                           Sequence1 = payload.Sequence1,
                           Sequence2 = payload.Sequence2,
                           Reserved1Again = payload.Reserved1,
                           Reserved2Again = payload.Reserved2
                       };
        }

        /// <summary>
        /// Reassembles the stored checksum with Crc16Byte1 as the first, and on little-endian
        /// hardware the lowest, byte, matching how ConvertToPayloadWithCrc splits it.
        /// </summary>
        private static uint GetPayloadCrc(PayloadWithCrc payload)
        {
            byte[] bytes = { payload.Crc16Byte1, payload.Crc16Byte2, payload.Crc16Byte3,payload.Crc16Byte4 };
            return BitConverter.ToUInt32(bytes, 0);
        }

        /// <summary>
        /// Counts whole days since StartDate, dropping any fraction; only counts from 0 to 65535
        /// fit the ushort.
        /// </summary>
        private static ushort DateToUShort(DateTime dateTime)
        {
            return (ushort)dateTime.Subtract(StartDate).TotalDays;
        }

        private static DateTime UShortToDate(ushort days)
        {
            return StartDate.AddDays(days);
        }

        /// <summary>
        /// Copies a struct's marshaled form into a new byte array through a temporary unmanaged
        /// buffer that is freed before returning.
        /// </summary>
        private static byte[] RawSerialize(object anything)
        {
            int rawsize = Marshal.SizeOf(anything);
            IntPtr buffer = Marshal.AllocHGlobal(rawsize);
            Marshal.StructureToPtr(anything, buffer, false);
            byte[] rawdatas = new byte[rawsize];
            Marshal.Copy(buffer, rawdatas, 0, rawsize);
            Marshal.FreeHGlobal(buffer);
            return rawdatas;
        }

        /// <summary>
        /// Reads only the first Marshal.SizeOf(anytype) bytes, and returns null when fewer are
        /// supplied.
        /// </summary>
        private static object RawDeserialize(byte[] rawdatas, Type anytype)
        {
            int rawsize = Marshal.SizeOf(anytype);
            if (rawsize > rawdatas.Length)
                return null;
            IntPtr buffer = Marshal.AllocHGlobal(rawsize);
            Marshal.Copy(rawdatas, 0, buffer, rawsize);
            object retobj = Marshal.PtrToStructure(buffer, anytype);
            Marshal.FreeHGlobal(buffer);
            return retobj;
        }
    }
}
