using System;

namespace Zentevik.Obtedex.TherapyDataContainers.DataParsing.Common
{
    /// <summary>
    /// Static helpers over a 64-bit value; bit 0 is the least significant bit. Each bit number is
    /// checked up front, so a bad index throws instead of being reduced modulo 64 by the shift.
    /// </summary>
    public static class BitManipulator
    {
        /// <summary>
        /// Is the bit set (1) or clear (0) of the specified number
        /// </summary>
        /// <param name="number"> Number to test </param>
        /// <param name="bitNumber"> Bit number to test </param>
        /// <returns> true if set false if clear (could be a zero) </returns>
        public static bool IsBitSet(ulong number, byte bitNumber)
        {
            bool result = false;

            // The check matters because C# masks a ulong shift count to its low 6 bits, so bit 64
            // would otherwise test bit 0 without any error.
            if (bitNumber <= 63)
            {
                ulong bit = 1;
                // The shift is done on a ulong holding 1 rather than an int literal, which would
                // only reach bit 31.
                bit = bit << bitNumber;
                result = (( number & bit) == 0) ? false : true;
            }
            else
            {
                throw new IndexOutOfRangeException("IsBitSet(ulong number, byte bitNumber) : " +
                    "The specified bit number is out of range. The bit number specified was : " + bitNumber);
            }

            return result;
        }

        /// <summary>
        /// Clears the bit specified by the bitNumber of the number
        /// </summary>
        /// <param name="number"> Number to clear the bit of</param>
        /// <param name="bitNumber"> Bit number to clear </param>
        /// <returns> cleared bit number </returns>
        public static ulong ClearBit(ulong number, byte bitNumber)
        {

            ulong result = 0;

            if (bitNumber <= 63)
            {
                ulong bit = 1;
                bit = bit << bitNumber;
                // Inverting leaves every bit set except the target, so the AND clears only that
                // bit. For example, clearing bit 1 of 0b1111 gives 0b1101.
                bit = ~bit;
                result = number & bit;
            }
            else
            {
                throw new IndexOutOfRangeException("ClearBit(ulong number, byte bitNumber) : " +
                    "The specified bit number is out of range. The bit number specified was : " + bitNumber);
            }

            return result;
        }

        /// <summary>
        /// Sets the bit specified by the bitNumber of the number
        /// </summary>
        /// <param name="number"> Number to set the bit of</param>
        /// <param name="bitNumber"> Bit number to set </param>
        /// <returns> set bit number </returns>
        public static ulong SetBit(ulong number, byte bitNumber)
        {
            ulong result = 0;

            if (bitNumber <= 63)
            {
                ulong bit = 1;
                bit = bit << bitNumber;
                result = number | bit;
            }
            else
            {
                throw new IndexOutOfRangeException("SetBit(ulong number, byte bitNumber) : " +
                    "The specified bit number is out of range. The bit number specified was : " + bitNumber);
            }

            return result;
        }

        /// <summary>
        /// Return the value of the number for the specified bit field (continous serial bits)
        /// </summary>
        /// <param name="number"> Number to return bit field for </param>
        /// <param name="bfStart"> Bit field number from the right (zero based) of the start of the bit field</param>
        /// <param name="bfLength"> Number of bits long </param>
        /// <returns> value of the bit field </returns>
        public static ulong GetBitField(ulong number, byte bfStart, byte bfLength)
        {

            // All three checks must pass before the mask is built. Together they mean start is in
            // 0..63, length is in 1..64 and start plus length is at most 64, so the field never
            // runs off the top of the value.
            if (bfStart > 63)
            {
                throw new IndexOutOfRangeException("GetBitField : The requested start index is out of range. The value for bfStart is : " + bfStart);
            }

            if (bfLength < 1 || bfLength > 64)
            {
                throw new IndexOutOfRangeException("GetBitField : The requested bit field length is out of range. The value for bfLength is : " + bfLength);
            }

            if ((bfStart + bfLength) > 64)
            {
                throw new IndexOutOfRangeException("GetBitField : The requested length is out of range. The value for bfLength is not valid from starting index. Length is : " + 
                    bfLength + " Start index is : " + bfStart);
            }


            ulong mask = ulong.MaxValue;
            // A 64-bit field takes the full mask, because 1ul << 64 would wrap to 1ul << 0 and the
            // mask would come out as 0.
            if (bfLength != 64)
            {
                    // Sets the low bfLength bits; for example, a length of 3 gives (1 << 3) - 1 =
                    // 0b111.
                    mask = (1ul << bfLength) - 1ul;
            }
            // Moving the field down to bit 0 before masking returns its plain value. For example,
            // 0xABCD with start 4 and length 8 gives 0xBC.
            number = number >> bfStart;
            return (number & mask);
        }

        /// <summary>
        /// Return the value of the number with the specified bit field (continous serial bits) set to binary 1
        /// </summary>
        /// <param name="number"> Number to return bit field for </param>
        /// <param name="bfStart"> Bit field number from the right (zero based) of the start of the bit field</param>
        /// <param name="bfLength"> Number of bits long </param>
        /// <returns> value of the bit field </returns>
        public static ulong SetBitField(ulong number, byte bfStart, byte bfLength)
        {
            if (bfStart > 63)
            {
                throw new IndexOutOfRangeException("SetBitField : The requested start index is out of range. The value for bfStart is : " + bfStart);
            }

            if (bfLength < 1 || bfLength > 64)
            {
                throw new IndexOutOfRangeException("SetBitField :The requested bit field length is out of range. The value for bfLength is : " + bfLength);
            }

            if ((bfStart + bfLength) > 64)
            {
                throw new IndexOutOfRangeException("SetBitField :The requested length is out of range. The value for bfLength is not valid from starting index. Length is : " + 
                    bfLength + " Start index is : " + bfStart);
            }

            ulong mask = ulong.MaxValue;
            if (bfLength != 64)
            {
                mask = (1ul << bfLength) - 1ul;
            }
            // The mask is moved up to the field's position, because this method changes bits in
            // place instead of reading them out.
            mask <<= bfStart;

            ulong result = number | mask;
            return result;
        }

        /// <summary>
        ///  Return the value of the number with the specified bit field (continous serial bits) cleared
        ///  to binary 0
        /// </summary>
        /// <param name="number"> Number to return bit field for </param>
        /// <param name="bfStart"> Bit field number from the right (zero based) of the start of the bit field</param>
        /// <param name="bfLength"> Number of bits long </param>
        /// <returns> value of the bit field </returns>
        public static ulong ClearBitField(ulong number, byte bfStart, byte bfLength)
        {
            if (bfStart > 63)
            {
                throw new IndexOutOfRangeException("ClearBitField : The requested start index is out of range. The value for bfStart is : " + bfStart);
            }

            if (bfLength < 1 || bfLength > 64)
            {
                throw new IndexOutOfRangeException("ClearBitField :The requested bit field length is out of range. The value for bfLength is : " + bfLength);
            }

            if ((bfStart + bfLength) > 64)
            {
                throw new IndexOutOfRangeException("ClearBitField :The requested length is out of range. The value for bfLength is not valid from starting index. Length is : " + 
                    bfLength + " Start index is : " + bfStart);
            }

            ulong mask = ulong.MaxValue;
            if (bfLength != 64)
            {
                mask = (1ul << bfLength) - 1ul;
            }
            mask <<= bfStart;
            // After inversion, only bits outside the field are 1, so the AND clears the field and
            // keeps every other bit.
            mask = ~mask;

            ulong result = number & mask;
            return result;
        }


        /// <summary>
        /// Moves each set bit i of the input to the position depermutationConfig[i]. The config
        /// must have at least 64 entries, each in 0..63, or SetBit throws. Clear input bits place
        /// nothing, and when two entries name the same position the bits are ORed together there.
        /// </summary>
        public static ulong DepermuteNumber(ulong sixty4BitResult, byte[] depermutationConfig)
        {
            ulong depermutation = 0;
            for (int bitcounter = 0; bitcounter <= 63; bitcounter++)
            {
                if (IsBitSet(sixty4BitResult, (byte)bitcounter))
                {
                    depermutation = BitManipulator.SetBit(depermutation, depermutationConfig[bitcounter]);
                }
            }

            return depermutation;
        }

        /// <summary>
        /// Methods that sets destination byte bits to value of the source int bits using provided
        /// lsb and msb positions. Only bits within [lsbPosition:msbPosition] range will be changed.
        /// </summary>
        /// <param name="destination">Final byte value that will have its bits modified</param>
        /// <param name="lsbPosition">Bit position of the LSB bit starting from position 0</param>
        /// <param name="msbPosition">Bit position of the MSB bit starting from position 0</param>
        /// <param name="source">Int containing new bit values</param>
        public static void AssignBitField(ref byte destination, int lsbPosition, int msbPosition, int source)
        {
            if (lsbPosition < 0 || lsbPosition > 7)
            {
                throw new ArgumentOutOfRangeException("lsbPosition",
                    "The specified lsb position is out of range. It must be within the" +
                    " integer range [0, 7]. The specified value was " + lsbPosition + ".");
            }

            if (msbPosition < 0 || msbPosition > 7)
            {
                throw new ArgumentOutOfRangeException("msbPosition",
                    "The specified msb position is out of range. It must be within the" +
                    " integer range [0, 7]. The specified value was " + msbPosition + ".");
            }

            if (msbPosition < lsbPosition)
            {
                throw new ArgumentException(
                    "The msb position must be greater than or equal to the lsb position." +
                    " The specified value was " + msbPosition + ".", "msbPosition");
            }


            // Builds a run of ones from lsb to msb inclusive; for example, lsb 2 and msb 4 give
            // 0b11100.
            int mask = 0x0;
            for (int i = lsbPosition; i <= msbPosition; ++i)
            {
                mask += 0x1 << i;
            }

            // Source bits above the field width are dropped by the mask, so an oversized source
            // cannot spill into the neighbouring bits.
            int newFieldValue = (source << lsbPosition) & mask;
            // The field bits of the destination are cleared first, then the new value is ORed in,
            // so every bit outside the field keeps its value.
            destination = Convert.ToByte((destination & ~mask) | newFieldValue);
        }
    }
}
