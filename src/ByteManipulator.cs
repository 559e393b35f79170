using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using Zentevik.Obtedex.TherapyDataContainers.Exception;

namespace Zentevik.Obtedex.TherapyDataContainers.DataParsing.Common
{

    /// <summary>
    /// Converts between byte runs and unsigned integers. The instance's byte-order flag decides
    /// which input byte is treated as most significant; the default constructor leaves the flag
    /// false, which means big-endian.
    /// </summary>
    public class ByteManipulator
    {
        #region Constants
        //Standard Masks
        public const uint mask2B16b = 0xFFFF;
        public const uint mask2B13b = 0x1FFF;
        public const uint mask2B12b = 0x0FFF;
        public const uint mask2B11b = 0x07FF;
        public const uint mask2B7b = 0x007F;
        public const uint mask2B6b = 0x003F;
        public const uint mask2B5b = 0x001F;
        public const uint mask2B4b = 0x000F;
        public const uint mask2B3b = 0x0007;
        public const uint mask2B2b = 0x0003;
        public const uint mask2B1b = 0x0001;

        public const byte mask1B8b = 0xFF;
        public const byte mask1B7b = 0x7F;
        public const byte mask1B6b = 0x3F;
        public const byte mask1B5b = 0x1F;
        public const byte mask1B4b = 0xF;
        public const byte mask1B3b = 0x7;
        public const byte mask1B2b = 0x3;
        public const byte mask1B1b = 0x1;

        #endregion
        #region Properties
        private bool ByteOrderLittleEndian { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// A true argument selects little-endian order, where the first byte read is the least
        /// significant.
        /// </summary>
        public ByteManipulator(bool swapEnds)
        {
            ByteOrderLittleEndian = swapEnds;
        }

        public ByteManipulator()
        {
        }
        #endregion

        #region Internal Functions
        /// <summary>
        /// byte1 is the first byte in stream order. In little-endian mode it becomes the low byte,
        /// so 0x12 followed by 0x34 gives 0x3412; in big-endian mode it gives 0x1234.
        /// </summary>
        private uint TwoByteUint(uint byte1, uint byte0)
        {
            uint twoByteValue = 0;

            if (ByteOrderLittleEndian == true)
            {
                twoByteValue = (byte0 << 8) + byte1;
            }
            else
            {
                twoByteValue = (byte1 << 8) + byte0;
            }

            return twoByteValue;
        }

        public byte[] UintToTwoByte(uint value)
        {
            byte[] value2Bytes = new byte[2];
            if (ByteOrderLittleEndian == true)
            {
                value2Bytes[0] = (byte)(value & 0xFF);
                // Only the low 16 bits of value are written; higher bits are dropped without any
                // error.
                value2Bytes[1] = (byte)((value & 0xFF00) >> 8);
            }
            else
            {
                value2Bytes[1] = (byte)(value & 0xFF);
                value2Bytes[0] = (byte)((value & 0xFF00) >> 8);
            }
            return value2Bytes;
        }

        /// <summary>
        /// Converts two bytes in enumerator to unsiged integer
        /// The enumerator is moved past the two bytes read
        /// </summary>
        /// <param name="qEnumerator"> Enumerator to retrieve two bytes of values from</param>
        /// <returns>Unsigned integer</returns>
        public uint TwoByte(OneTimeCircularQEnumerator qEnumerator)
        {
            uint firstByte = Convert.ToUInt32(qEnumerator.Current);

            // The enumerator is advanced past both bytes, so it ends up on the byte after the
            // value. The IEnumerator overload, by contrast, stops on the second byte. The return
            // value of MoveNext is ignored here.
            qEnumerator.MoveNext();

            uint secondByte = Convert.ToUInt32(qEnumerator.Current);

            qEnumerator.MoveNext();

            return TwoByteUint(firstByte, secondByte);
        }

        /// <summary>
        /// Converts two bytes at the specified position to unsigned integer
        /// </summary>
        /// <param name="data"> Data to retrieve two bytes of values from</param>
        /// <param name="position"> Zero based position of first byte</param>
        /// <returns>Unsigned integer</returns>
        public uint TwoByte(byte[] data, int position)
        {
            uint firstByte = data[position];
            uint secondByte = data[position + 1];

            return TwoByteUint(firstByte, secondByte);
        }

        /// <summary>
        /// Converts two bytes in enumerator to unsiged integer
        /// </summary>
        /// <param name="enumerator"> Enumerator to retrieve two bytes of values from</param>
        /// <returns>Unsigned integer</returns>
        public uint TwoByte(IEnumerator enumerator)
        {
            uint firstByte = Convert.ToUInt32(enumerator.Current);

            // The enumerator is left on the second byte, not past it, and a failed move is not
            // detected.
            enumerator.MoveNext();

            uint secondByte = Convert.ToUInt32(enumerator.Current);

            return TwoByteUint(firstByte, secondByte);
        }

        /// <summary>
        /// Converts two bytes in enumerator to unsiged integer
        /// </summary>
        /// <param name="enumerator"> Enumerator to retrieve two bytes of values from</param>
        /// <returns>Unsigned integer</returns>
        public uint TryTwoByte(ByteEnumerator enumerator)
        {
            uint firstByte = enumerator.CurrentByte;

            // Throws ParsingException when the second byte is missing, and leaves the enumerator
            // on the second byte.
            enumerator.TryMoveNext();

            uint secondByte = enumerator.CurrentByte;

            return TwoByteUint(firstByte, secondByte);
        }

        /// <summary>
        /// Converts two bytes in enumerator to unsiged integer
        /// </summary>
        /// <param name="enumerator"> Enumerator to retrieve two bytes of values from</param>
        /// <returns>Unsigned integer</returns>
        public uint TryTwoByte(DataEnumerator enumerator)
        {
            uint firstByte = enumerator.CurrentByte;

            enumerator.TryMoveNext();

            uint secondByte = enumerator.CurrentByte;

            return TwoByteUint(firstByte, secondByte);
        }

        /// <summary>
        /// Converts two bytes in from array to unsiged integer
        /// </summary>
        /// <param name="data"> Data to retrieve two bytes of values from</param>
        /// <param name="position"> Zero based position of first byte</param>
        /// <returns>Unsigned integer</returns>
        public uint TwoByte(ArrayList data, int position)
        {
            uint firstByte = Convert.ToUInt32(data[position]);
            uint secondByte = Convert.ToUInt32(data[position + 1]);

            return TwoByteUint(firstByte, secondByte);
        }

        /// <summary>
        /// Converts two bytes in from array to unsiged integer
        /// </summary>
        /// <param name="data"> Data to retrieve two bytes of values from</param>
        /// <param name="position"> Zero based position of first byte</param>
        /// <returns>Unsigned integer</returns>
        public uint TwoByte(IList<byte> data, int position)
        {
            uint firstByte = data[position];
            uint secondByte = data[position + 1];

            return TwoByteUint(firstByte, secondByte);
        }

        /// <summary>
        /// Coverts the two bytes passed to the method to unsigned integer
        /// </summary>
        /// <param name="byte1"> MSB of the data</param>
        /// <param name="byte0"> LSB of the data</param>
        /// <returns>Unsigned integer</returns>
        public uint TwoByte(byte byte1, byte byte0)
        {
            return TwoByteUint(byte1, byte0);
        }

        /// <summary>
        /// Converts two bytes in signed form from the data enumerator  to a single integer
        /// Note that all the two bytes read are handled as signed numbers. If they are not signed 
        /// then you might want to use the TryTwoByte method
        /// Assumption is that byte order is MSB first, unless the byte order is little endian
        /// </summary>
        /// <param name="enumerator"> Enumerator to retrieve two bytes of values from</param>
        /// <returns>Signed integer</returns>
        public int TryTwoByteSigned(DataEnumerator enumerator)
        {

            byte byte0 = 0;
            sbyte byte1 = 0;
            if (ByteOrderLittleEndian == false)
            {
                byte1 = (sbyte)enumerator.CurrentByte;
                enumerator.TryMoveNext();
                byte0 = enumerator.CurrentByte;
            }
            else
            {
                byte0 = enumerator.CurrentByte;
                enumerator.TryMoveNext();
                byte1 = (sbyte)enumerator.CurrentByte;
            }

            // byte1 is widened to int with its sign, so the shift gives a negative high part
            // whenever the top bit is set.
            return (byte1 << 8) + byte0;
        }

        /// <summary>
        /// byte2 is the first byte in stream order; the callers pass their bytes in that order, from
        /// firstByte to lastByte.
        /// </summary>
        private uint ThreeByteUint(uint byte2, uint byte1, uint byte0)
        {
            uint threeByteValue = 0;

            if (ByteOrderLittleEndian == true)
            {
                // In little-endian mode the first stream byte is the low byte, so 01 02 03 gives
                // 0x030201; in big-endian mode the same bytes give 0x010203.
                threeByteValue = (byte0 << 16) + (byte1 << 8) + byte2;
            }
            else
            {
                threeByteValue = (byte2 << 16) + (byte1 << 8) + byte0;
            }

            return threeByteValue;

        }

        /// <summary>
        /// Converts three bytes in from array to unsiged integer
        /// </summary>
        /// <param name="data"> Data to retrieve three bytes of values from</param>
        /// <param name="position"> Zero based position of first byte</param>
        /// <returns>Unsigned integer</returns>
        public uint ThreeByte(byte[] data, int position)
        {
            uint firstByte = data[position];
            uint middleValue = data[position + 1];
            uint lastByte = data[position + 2];

            return ThreeByteUint(firstByte, middleValue, lastByte);
        }

        public byte[] UintToThreeByte(uint value)
        {
            byte[] value3Bytes = new byte[3];
            if (ByteOrderLittleEndian == true)
            {
                value3Bytes[0] = (byte)(value & 0xFF);
                value3Bytes[1] = (byte)((value & 0xFF00) >> 8);
                // Only the low 24 bits are written; the top byte of value is dropped.
                value3Bytes[2] = (byte)((value & 0xFF0000) >> 16);
            }
            else
            {
                value3Bytes[2] = (byte)(value & 0xFF);
                value3Bytes[1] = (byte)((value & 0xFF00) >> 8);
                value3Bytes[0] = (byte)((value & 0xFF0000) >> 16);
            }
            return value3Bytes;
        }

        /// <summary>
        /// Converts three bytes in enumerator to unsiged integer
        /// The enumerator is moved past the three bytes read
        /// </summary>
        /// <param name="qEnumerator"> Enumerator to retrieve three bytes of values from</param>
        /// <returns>Unsigned integer</returns>
        public uint ThreeByte(OneTimeCircularQEnumerator qEnumerator)
        {
            uint firstByte = Convert.ToUInt32(qEnumerator.Current);

            qEnumerator.MoveNext();

            uint middleValue = Convert.ToUInt32(qEnumerator.Current);

            qEnumerator.MoveNext();

            uint lastByte = Convert.ToUInt32(qEnumerator.Current);

            qEnumerator.MoveNext();

            return ThreeByteUint(firstByte, middleValue, lastByte);

        }

        /// <summary>
        /// Converts three bytes in from array to unsiged integer
        /// </summary>
        /// <param name="data"> Data to retrieve three bytes of values from</param>
        /// <param name="position"> Zero based position of first byte</param>
        /// <returns>Unsigned integer</returns>
        public uint ThreeByte(IList data, int position)
        {
            uint firstByte = Convert.ToUInt32(data[position]);
            uint middleValue = Convert.ToUInt32(data[position + 1]);
            uint lastByte = Convert.ToUInt32(data[position + 2]);

            return ThreeByteUint(firstByte, middleValue, lastByte);
        }

        /// <summary>
        /// Converts three bytes beginning with current position on the enumerator
        /// </summary>
        /// <param name="enumerator"> Enumerator to retrieve three bytes of values from</param>
        /// <returns>Unsigned integer</returns>
        public uint ThreeByte(IEnumerator enumerator)
        {
            uint firstByte = Convert.ToUInt32(enumerator.Current);
            enumerator.MoveNext();

            uint middleValue = Convert.ToUInt32(enumerator.Current);
            enumerator.MoveNext();

            uint lastByte = Convert.ToUInt32(enumerator.Current);

            return ThreeByteUint(firstByte, middleValue, lastByte);
        }

        /// <summary>
        /// Converts three bytes beginning with current position
        /// Enumerator will be positioned on the last byte read on return
        /// </summary>
        /// <param name="enumerator"> Data to retrieve three bytes of values from</param>
        /// <returns>Unsigned integer</returns>
        public uint TryThreeByte(ByteEnumerator enumerator)
        {
            uint firstByte = enumerator.CurrentByte;
            enumerator.TryMoveNext();

            uint middleValue = enumerator.CurrentByte;
            enumerator.TryMoveNext();

            uint lastByte = enumerator.CurrentByte;

            return ThreeByteUint(firstByte, middleValue, lastByte);
        }

        /// <summary>
        /// Converts three bytes beginning with current position
        /// Enumerator will be positioned on the last byte read on return
        /// </summary>
        /// <param name="enumerator"> Data to retrieve three bytes of values from</param>
        /// <returns>Unsigned integer</returns>
        public uint TryThreeByte(DataEnumerator enumerator)
        {
            uint firstByte = enumerator.CurrentByte;
            enumerator.TryMoveNext();

            uint middleValue = enumerator.CurrentByte;
            enumerator.TryMoveNext();

            uint lastByte = enumerator.CurrentByte;

            return ThreeByteUint(firstByte, middleValue, lastByte);
        }


        /// <summary>
        /// byte3 is the first byte in stream order. In big-endian mode 01 02 03 04 gives
        /// 0x01020304, and in little-endian mode it gives 0x04030201.
        /// </summary>
        private uint fourByteUint(uint byte3, uint byte2, uint byte1, uint byte0)
        {
            uint fourByteValue = 0;

            if (ByteOrderLittleEndian == true)
            {
                fourByteValue = (byte0 << 24) + (byte1 << 16) + (byte2 << 8) + byte3;
            }
            else
            {
                fourByteValue = (byte3 << 24) + (byte2 << 16) + (byte1 << 8) + byte0;
            }

            return fourByteValue;
        }

        /// <summary>
        /// Converts four bytes in from array to unsiged integer
        /// </summary>
        /// <param name="data"> Data to retrieve four bytes of values from</param>
        /// <param name="position"> Zero based position of first byte</param>
        /// <returns>Unsigned integer</returns>
        public uint FourByte(byte[] data, int position)
        {

            uint firstByte = data[position];
            uint middleValueA = data[position + 1];
            uint middleValueB = data[position + 2];
            uint lastByte = data[position + 3];

            return fourByteUint(firstByte, middleValueA, middleValueB, lastByte);
        }

        public byte[] UintToFourByte(uint value)
        {
            byte[] value4Bytes = new byte[4];
            if (ByteOrderLittleEndian == true)
            {
                value4Bytes[0] = (byte)(value & 0xFF);
                value4Bytes[1] = (byte)((value & 0xFF00) >> 8);
                value4Bytes[2] = (byte)((value & 0xFF0000) >> 16);
                value4Bytes[3] = (byte)((value & 0xFF000000) >> 24);
            }
            else
            {
                value4Bytes[3] = (byte)(value & 0xFF);
                value4Bytes[2] = (byte)((value & 0xFF00) >> 8);
                value4Bytes[1] = (byte)((value & 0xFF0000) >> 16);
                value4Bytes[0] = (byte)((value & 0xFF000000) >> 24);
            }
            return value4Bytes;
        }

        /// <summary>
        /// Converts four bytes in from enumerator to unsiged integer
        /// The enumerator is moved past the four bytes read
        /// </summary>
        /// <param name="qEnumerator"> Enumerator to retrieve four bytes of values from</param>
        /// <returns>Unsigned integer</returns>
        public uint FourByte(OneTimeCircularQEnumerator qEnumerator)
        {
            uint firstByte = Convert.ToUInt32(qEnumerator.Current);

            qEnumerator.MoveNext();

            uint middleValueA = Convert.ToUInt32(qEnumerator.Current);

            qEnumerator.MoveNext();

            uint middleValueB = Convert.ToUInt32(qEnumerator.Current);

            qEnumerator.MoveNext();

            uint lastByte = Convert.ToUInt32(qEnumerator.Current);

            qEnumerator.MoveNext();

            return fourByteUint(firstByte, middleValueA, middleValueB, lastByte);
        }

        /// <summary>
        /// Converts four bytes in from array to unsiged integer
        /// </summary>
        /// <param name="data"> Data to retrieve four bytes of values from</param>
        /// <param name="position"> Zero based position of first byte</param>
        /// <returns>Unsigned integer</returns>
        public uint FourByte(IList data, int position)
        {
            uint firstByte = Convert.ToUInt32(data[position]);
            uint middleValueA = Convert.ToUInt32(data[position + 1]);
            uint middleValueB = Convert.ToUInt32(data[position + 2]);
            uint lastByte = Convert.ToUInt32(data[position + 3]);

            return fourByteUint(firstByte, middleValueA, middleValueB, lastByte);
        }

        /// <summary>
        /// Converts the four bytes in from enumerator beginning with the current position
        /// </summary>
        /// <param name="enumerator"> Enumerator to retrieve four bytes of values from</param>
        /// <returns>Unsigned integer</returns>
        public uint FourByte(IEnumerator enumerator)
        {
            uint firstByte = Convert.ToUInt32(enumerator.Current);
            enumerator.MoveNext();

            uint middleValueA = Convert.ToUInt32(enumerator.Current);
            enumerator.MoveNext();

            uint middleValueB = Convert.ToUInt32(enumerator.Current);
            enumerator.MoveNext();

            uint lastByte = Convert.ToUInt32(enumerator.Current);

            return fourByteUint(firstByte, middleValueA, middleValueB, lastByte);
        }

        /// <summary>
        /// Converts four bytes beginning with current position
        /// Enumerator will be positioned on the last byte read on return
        /// </summary>
        /// <param name="enumerator"> Data to retrieve four bytes of values from</param>
        /// <returns>Unsigned integer</returns>
        public uint TryFourByte(ByteEnumerator enumerator)
        {
            uint firstByte = enumerator.CurrentByte;
            enumerator.TryMoveNext();

            uint middleValueA = enumerator.CurrentByte;
            enumerator.TryMoveNext();

            uint middleValueB = enumerator.CurrentByte;
            enumerator.TryMoveNext();

            uint lastByte = enumerator.CurrentByte;

            return fourByteUint(firstByte, middleValueA, middleValueB, lastByte);
        }

        /// <summary>
        /// Converts four bytes beginning with current position
        /// Enumerator will be positioned on the last byte read on return
        /// </summary>
        /// <param name="enumerator"> Data to retrieve four bytes of values from</param>
        /// <returns>Unsigned integer</returns>
        public uint TryFourByte(DataEnumerator enumerator)
        {
            uint firstByte = enumerator.CurrentByte;
            enumerator.TryMoveNext();

            uint middleValueA = enumerator.CurrentByte;
            enumerator.TryMoveNext();

            uint middleValueB = enumerator.CurrentByte;
            enumerator.TryMoveNext();

            uint lastByte = enumerator.CurrentByte;

            return fourByteUint(firstByte, middleValueA, middleValueB, lastByte);
        }


        /// <summary>
        /// Combines seven byte values, the first being the most significant, to unsigned long
        /// </summary>
        /// <returns> Seven bytes as unsigned long</returns>
        private static ulong sevenByteUlong(uint byte6, uint byte5, uint byte4, uint byte3, uint byte2, uint byte1, uint byte0)
        {
            ulong subRangeCombined = 0;

            subRangeCombined = (byte)byte6;
            subRangeCombined = (subRangeCombined << 8) + (byte)byte5;
            subRangeCombined = (subRangeCombined << 8) + (byte)byte4;
            subRangeCombined = (subRangeCombined << 8) + (byte)byte3;
            subRangeCombined = (subRangeCombined << 8) + (byte)byte2;
            subRangeCombined = (subRangeCombined << 8) + (byte)byte1;
            subRangeCombined = (subRangeCombined << 8) + (byte)byte0;
            return subRangeCombined;
        }

        /// <summary>
        /// Convert seven bytes in the postion specified in the array to unsined long
        /// </summary>
        /// <param name="data"> Data to convert</param>
        /// <param name="position"> Start position (zero based) to convert at </param>
        /// <returns> Seven bytes as unsigned long</returns>
        public static ulong sevenByte(ArrayList data, int position)
        {
            uint firstByte = Convert.ToUInt32(data[position]);
            position++;

            uint byte1 = Convert.ToUInt32(data[position]);
            position++;

            uint byte2 = Convert.ToUInt32(data[position]);
            position++;

            uint byte3 = Convert.ToUInt32(data[position]);
            position++;

            uint byte4 = Convert.ToUInt32(data[position]);
            position++;

            uint byte5 = Convert.ToUInt32(data[position]);
            position++;

            uint lastByte = Convert.ToUInt32(data[position]);

            return sevenByteUlong(firstByte, byte1, byte2, byte3, byte4, byte5, lastByte);
        }

        /// <summary>
        /// Copy eight bytes in the postion specified in the array to a new list
        /// </summary>
        /// <param name="data"> Data to convert</param>
        /// <param name="position"> Start position (zero based) to convert at </param>
        /// <returns> Eight bytes as unsigned integers</returns>
        public static ArrayList eightByte(ArrayList data, int position)
        {
            ArrayList bytes = new ArrayList();

            // lsb
            bytes.Add(Convert.ToUInt32(data[position]));
            position++;
            bytes.Add(Convert.ToUInt32(data[position]));
            position++;

            bytes.Add(Convert.ToUInt32(data[position]));
            position++;
            bytes.Add(Convert.ToUInt32(data[position]));
            position++;
            bytes.Add(Convert.ToUInt32(data[position]));
            position++;
            bytes.Add(Convert.ToUInt32(data[position]));
            position++;
            bytes.Add(Convert.ToUInt32(data[position]));
            position++;
            bytes.Add(Convert.ToUInt32(data[position]));

            return bytes;
        }

        /// <summary>
        /// Copy nine bytes in the postion specified in the array to a new list
        /// </summary>
        /// <param name="data"> Data to convert</param>
        /// <param name="position"> Start position (zero based) to convert at </param>
        /// <returns> Nine bytes as unsigned integers</returns>
        public static ArrayList nineByte(ArrayList data, int position)
        {
            ArrayList bytes = new ArrayList();

            // lsb
            bytes.Add(Convert.ToUInt32(data[position]));
            position++;
            bytes.Add(Convert.ToUInt32(data[position]));
            position++;

            bytes.Add(Convert.ToUInt32(data[position]));
            position++;
            bytes.Add(Convert.ToUInt32(data[position]));
            position++;
            bytes.Add(Convert.ToUInt32(data[position]));
            position++;
            bytes.Add(Convert.ToUInt32(data[position]));
            position++;
            bytes.Add(Convert.ToUInt32(data[position]));
            position++;
            bytes.Add(Convert.ToUInt32(data[position]));
            position++;
            bytes.Add(Convert.ToUInt32(data[position]));

            return bytes;
        }

        #region Extract
        /// <summary>
        /// Extract the specified number of bits,
        /// The size can cross byte boundaries, up to two bytes
        /// </summary>
        /// <param name="data"> Data array of bytes to extract from</param>
        /// <param name="dataStartIndex"> Where the two byte range to be extracted is </param>
        /// <param name="bitStart"> Bit position that begins extraction </param>
        /// <param name="size"> Number of bits to extract </param>
        /// <returns>bit extracted value</returns>
        public static uint ExtractBits(ArrayList data, int dataStartIndex, int bitStart, int size)
        {
            if (size <= 0 || size > 16)
            {
                throw new ArgumentOutOfRangeException("size",
                    "Returning 2 bytes only, bit start and end must contain at most 2 bytes");
            }

            // Fields of up to 8 bits are read in one piece. Longer fields are split into a high
            // part of size - 8 bits followed by a low part of 8 bits.
            if (size <= 8)
            {
                return extractByte(data, dataStartIndex, bitStart, size);
            }

            uint extractedValue = 0;
            int firstByteSize = size - 8;

            extractedValue = extractByte(data, dataStartIndex, bitStart, firstByteSize);
            extractedValue <<= 8;
            // The low part starts right where the high part ends. For example, size 12 at bitStart
            // 0 reads bits 0-3 as the high nibble, then bits 4-11 as the low byte.
            extractedValue += extractByte(data, dataStartIndex, bitStart + firstByteSize, 8);

            return extractedValue;
        }

        /// <summary>
        /// Extract at most eight bits, which may bridge two bytes
        /// </summary>
        /// <param name="data"> Data array of bytes to extract from</param>
        /// <param name="dataStartIndex"> Where the two byte range to be extracted is </param>
        /// <param name="bitStart"> Bit position (from the left) that begins extraction </param>
        /// <param name="size"> Number of bits to extract </param>
        /// <returns>bit extracted value</returns>
        private static uint extractByte(ArrayList data, int dataStartIndex, int bitStart, int size)
        {
            // Bits are counted from the most significant bit of the first byte, and bitStart may
            // reach into later bytes. The index (bitStart / 8) + dataStartIndex, plus the next
            // byte when a field crosses a boundary, must lie inside data.
            uint extractedValue = 0;

            // Byte index is the element that holds the first bit requested
            int byteIndex = (bitStart / 8) + dataStartIndex;

            // Grab the byte from the array
            uint byteValue = Convert.ToUInt32(data[byteIndex]);

            // calculate where the requested bits start within the byte (zero based from the left)
            int blockLeftZeroBasedIndex = (bitStart - (8 * (bitStart / 8)));

            // if the requested size runs past the end of the byte
            if (blockLeftZeroBasedIndex + size > 8)
            {
                // We are bridging two bytes
                // Calculate how many bits from the first byte we want to extract
                int numBitsFromFirstByte = 8 - blockLeftZeroBasedIndex;

                // Apply the mask
                byteValue &= selectByteWideBitMask(numBitsFromFirstByte);

                // Now shift left by the number of bits to recieve
                // from next byte in the stream
                int numOfBitsInSecondByte = size - (8 - blockLeftZeroBasedIndex);
                // This makes room for the bits taken from the second byte. For example, bitStart 6
                // with size 4 takes 2 bits from the first byte, shifts them left by 2, and adds
                // the top 2 bits of the second byte.
                byteValue <<= numOfBitsInSecondByte;

                // Pick up the bits from the second byte
                uint secondByte = Convert.ToUInt32(data[byteIndex + 1]);

                // Now shift right so only the wanted bits from the left remain
                int secondByteShiftRightBitCount = 8 - numOfBitsInSecondByte;
                secondByte >>= secondByteShiftRightBitCount;

                // Return byte value
                extractedValue = byteValue + secondByte;
            }
            else
            {
                // We are within one byte
                // shift right by amount
                int shiftRightBitCount = 8 - size - blockLeftZeroBasedIndex;
                extractedValue = byteValue >> shiftRightBitCount;

                // bits left of the range are masked off
                byte mask = 0;
                // No mask is needed for a full byte, because the shift count is then 0 and all 8
                // bits are wanted.
                if (size < 8)
                {
                    mask = selectByteWideBitMask(size);
                    extractedValue &= mask;
                }
            }

            return extractedValue;
        }
        #endregion


        /// <summary>
        /// Returns the low size bits set, for size 1 to 8. Any other size returns 0, which clears
        /// everything it is applied to.
        /// </summary>
        private static byte selectByteWideBitMask(int size)
        {
            byte mask = 0;
            switch (size)
            {
                case 1:
                    mask = mask1B1b;
                    break;
                case 2:
                    mask = mask1B2b;
                    break;
                case 3:
                    mask = mask1B3b;
                    break;
                case 4:
                    mask = mask1B4b;
                    break;
                case 5:
                    mask = mask1B5b;
                    break;
                case 6:
                    mask = mask1B6b;
                    break;
                case 7:
                    mask = mask1B7b;
                    break;
                case 8:
                    mask = mask1B8b;
                    break;
                default:
                    break;
            }

            return mask;
        }

        /// <summary>
        /// Converts a string into a byte array
        /// </summary>
        /// <param name="stringToConvert">String to be converted</param>
        /// <returns>A byte array coresponding to the string</returns>
        public static byte[] ConvertStringToByteArray(string stringToConvert)
        {
            ASCIIEncoding encoding = new ASCIIEncoding();
            // Characters outside ASCII are encoded as '?', one byte per character.
            return encoding.GetBytes(stringToConvert);
        }

        /// <summary>
        /// Counts the trailing zero bits, which is the shift that aligns a field mask to bit 0; for
        /// example, 0x30 gives 4. A mask of 0 never ends the loop.
        /// </summary>
        public static int GetShift(int mask)
        {
            int shift = 0;
            while ((mask & 0x1) == 0)
            {
                shift++;
                mask = mask >> 1;
            }
            return shift;
        }


        /// <summary>
        /// Returns the position just above the lowest run of ones, which is the field's end bit,
        /// exclusive; for example, 0x30 gives 6. Ones above a gap are ignored, and a mask of 0
        /// never ends the loop.
        /// </summary>
        public static int GetLeftmostOnBit(int mask)
        {
            int bit = 0;
            while ((mask & 0x1) == 0)
            {
                bit++;
                mask = mask >> 1;
            }

            while ((mask & 0x1) == 1)
            {
                bit++;
                mask = mask >> 1;
            }

            return bit;
        }

        /// <summary>
        /// Treats the list as one big number with the most significant byte first, shifts it right
        /// by shift bits, which must be 1 to 7, and returns the result in the same order with
        /// leading zero bytes dropped; for example, { 0x12, 0x34 } shifted by 4 gives
        /// { 0x01, 0x23 }. A shift of 8 or more leaves the mask as 0 or the carry shift negative.
        /// </summary>
        public static List<byte> ShiftByteListRight(List<byte> bytes, int shift)
        {
            if (shift < 1)
            {
                // With no shift, the same list instance is returned instead of a copy.
                return bytes;
            }

            List<byte> shifted = new List<byte>();
            byte rightBits = 0;
            byte mask = selectByteWideBitMask(shift);
            // Walking from the first element, the low bits of each byte are carried into the top of
            // the next, less significant, output byte.
            for (int index = 0; index < bytes.Count; index++)
            {
                byte byteRight = (byte)(bytes[index] >> shift);

                byteRight |= rightBits;
                rightBits = (byte)((bytes[index] & mask) << (8 - shift));

                // Zero bytes are skipped until the first nonzero one, so leading zeros in the
                // output are dropped.
                if (shifted.Count != 0 || byteRight != 0)
                {
                    shifted.Add(byteRight);
                }
            }

            // An all-zero or empty input still returns one zero byte rather than an empty list.
            if (shifted.Count == 0)
            {
                shifted.Add(0);
            }
            return shifted;
        }
        #endregion
    }
}
