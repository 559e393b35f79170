/*
 * Checks ByteManipulator's conversions between byte runs and unsigned integers in either byte
 * order, read from arrays, lists and several enumerator kinds, then its static bit-level helpers.
 * An instance made without arguments treats the first byte as most significant, and passing true
 * reverses that. Reads from an enumerator start on its current byte, and the Try forms throw
 * ParsingException when the bytes run out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Xunit;
using Zentevik.Obtedex.TherapyDataContainers.DataParsing.Common;
using Zentevik.Obtedex.TherapyDataContainers.Exception;

namespace Zentevik.Obtedex.TherapyDataContainers.Tests
{
    /// <summary>
    /// Byte runs to and from unsigned integers, read from collections and enumerators, and the
    /// bit-level helpers.
    /// </summary>
    public class ByteManipulatorTests
    {
        #region Byte runs

        [Theory]
        [InlineData(false, 0x0102u, 0x010203u, 0x01020304u)]
        [InlineData(true, 0x0201u, 0x030201u, 0x04030201u)]
        public void ByteRunsConvertInTheChosenByteOrder(bool littleEndian, uint two, uint three, uint four)
        {
            // The leading 0x00 at index 0 shows that reads at offset 1 honour the offset; bytes 01
            // 02 give 0x0102 big-endian and 0x0201 little-endian.
            byte[] bytes = { 0x00, 0x01, 0x02, 0x03, 0x04 };
            ArrayList arrayList = new ArrayList(bytes);
            ByteManipulator manipulator = littleEndian ? new ByteManipulator(true) : new ByteManipulator();

            Assert.Equal(two, manipulator.TwoByte(bytes, 1));
            Assert.Equal(two, manipulator.TwoByte(arrayList, 1));
            Assert.Equal(two, manipulator.TwoByte(new List<byte>(bytes), 1));
            Assert.Equal(two, manipulator.TwoByte(0x01, 0x02));
            Assert.Equal(three, manipulator.ThreeByte(bytes, 1));
            Assert.Equal(three, manipulator.ThreeByte(arrayList, 1));
            Assert.Equal(four, manipulator.FourByte(bytes, 1));
            Assert.Equal(four, manipulator.FourByte(arrayList, 1));

            // Turning each expected value back into bytes with the same instance restores 01 02 03
            // 04, so the writers undo the readers in either order.
            Assert.Equal(new byte[] { 0x01, 0x02 }, manipulator.UintToTwoByte(two));
            Assert.Equal(new byte[] { 0x01, 0x02, 0x03 }, manipulator.UintToThreeByte(three));
            Assert.Equal(new byte[] { 0x01, 0x02, 0x03, 0x04 }, manipulator.UintToFourByte(four));
        }

        [Fact]
        public void SevenBytesCombineFirstMostSignificantAndEightOrNineAreCopied()
        {
            ArrayList data = new ArrayList(new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09 });

            // sevenByte is static and combines the first byte as the most significant: 01 through
            // 07 become 0x01020304050607.
            Assert.Equal(0x01020304050607ul, ByteManipulator.sevenByte(data, 1));
            // Cast<uint> only unboxes items that are boxed uint values, so this also checks that
            // each copied byte comes back as a uint.
            Assert.Equal(new uint[] { 1, 2, 3, 4, 5, 6, 7, 8 }, ByteManipulator.eightByte(data, 1).Cast<uint>());
            Assert.Equal(new uint[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 }, ByteManipulator.nineByte(data, 1).Cast<uint>());
        }

        #endregion

        #region Enumerators

        [Fact]
        public void RingBufferValuesAreReadInStreamOrderAcrossTheWrap()
        {
            byte[] buffer = { 0x00, 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88, 0x99 };
            OneTimeCircularQEnumerator stream =
                (OneTimeCircularQEnumerator)new DataBlockAsCircularQ(buffer, 0, 9, 6, 4).GetEnumerator();
            ByteManipulator manipulator = new ByteManipulator();

            // Reads over this enumerator follow one another with no MoveNext between them, and
            // after the tail byte 0x44 nothing is left.
            Assert.Equal(0x6677u, manipulator.TwoByte(stream));
            Assert.Equal(0x889900u, manipulator.ThreeByte(stream));
            Assert.Equal(0x11223344u, manipulator.FourByte(stream));
            Assert.False(stream.AnythingLeft);
        }

        [Fact]
        public void EnumeratorValuesLeaveTheEnumeratorOnTheLastByteRead()
        {
            IEnumerator bytes = new List<byte> { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09 }.GetEnumerator();
            ByteManipulator manipulator = new ByteManipulator();

            // A plain enumerator must be moved onto the first byte before a read and moved again
            // between reads, since each read leaves it on the last byte it used.
            bytes.MoveNext();
            Assert.Equal(0x0102u, manipulator.TwoByte(bytes));
            bytes.MoveNext();
            Assert.Equal(0x030405u, manipulator.ThreeByte(bytes));
            bytes.MoveNext();
            Assert.Equal(0x06070809u, manipulator.FourByte(bytes));
            Assert.Equal((byte)0x09, bytes.Current);
        }

        [Fact]
        public void TryReadsWorkOverByteAndDataEnumerators()
        {
            List<byte> data = new List<byte> { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09 };
            ByteManipulator manipulator = new ByteManipulator(true);
            ByteEnumerator byteEnumerator = new ByteEnumerator(data.GetEnumerator());
            DataEnumerator dataEnumerator = new DataEnumerator(data);

            // ByteEnumerator and DataEnumerator need the same TryMoveNext before each read;
            // little-endian 06 07 08 09 gives 0x09080706.
            byteEnumerator.TryMoveNext();
            dataEnumerator.TryMoveNext();
            Assert.Equal(0x0201u, manipulator.TryTwoByte(byteEnumerator));
            Assert.Equal(0x0201u, manipulator.TryTwoByte(dataEnumerator));
            byteEnumerator.TryMoveNext();
            dataEnumerator.TryMoveNext();
            Assert.Equal(0x050403u, manipulator.TryThreeByte(byteEnumerator));
            Assert.Equal(0x050403u, manipulator.TryThreeByte(dataEnumerator));
            byteEnumerator.TryMoveNext();
            dataEnumerator.TryMoveNext();
            Assert.Equal(0x09080706u, manipulator.TryFourByte(byteEnumerator));
            Assert.Equal(0x09080706u, manipulator.TryFourByte(dataEnumerator));
        }

        [Theory]
        [InlineData(false, 0xFF, 0xFE)]
        [InlineData(true, 0xFE, 0xFF)]
        public void TwoByteSignedKeepsTheSignInEitherOrder(bool littleEndian, byte first, byte second)
        {
            // 0xFFFE read as a signed 16-bit value is -2; both byte orders build that value, and
            // the result keeps the sign instead of becoming 65534.
            DataEnumerator enumerator = new DataEnumerator(new List<byte> { first, second });
            enumerator.TryMoveNext();

            Assert.Equal(-2, new ByteManipulator(littleEndian).TryTwoByteSigned(enumerator));
        }

        [Fact]
        public void TooFewBytesLeftThrowsParsingException()
        {
            ByteManipulator manipulator = new ByteManipulator();
            ByteEnumerator byteEnumerator = new ByteEnumerator(new List<byte> { 0x01 }.GetEnumerator());
            DataEnumerator dataEnumerator = new DataEnumerator(new List<byte> { 0x01, 0x02, 0x03 });
            byteEnumerator.TryMoveNext();
            dataEnumerator.TryMoveNext();

            // One byte cannot make two and three cannot make four, so both reads throw instead of
            // returning a partial value.
            Assert.Throws<ParsingException>(() => manipulator.TryTwoByte(byteEnumerator));
            Assert.Throws<ParsingException>(() => manipulator.TryFourByte(dataEnumerator));
        }

        #endregion

        #region Bit-level helpers

        [Theory]
        [InlineData(2, 4, 0xBu)]
        [InlineData(4, 6, 0x31u)]
        [InlineData(0, 12, 0xAC5u)]
        public void ExtractBitsCountsFromTheLeftOfTheFirstByte(int bitStart, int size, uint expected)
        {
            // Within one byte, across the byte boundary, and over eight bits.
            ArrayList data = new ArrayList { (byte)0x00, (byte)0xAC, (byte)0x53 };

            // Bits are counted from the most significant bit of the byte at the index: 0xAC 0x53
            // is 10101100 01010011, so bits 4 to 9 are 110001, which is 0x31.
            Assert.Equal(expected, ByteManipulator.ExtractBits(data, 1, bitStart, size));
        }

        [Fact]
        public void ExtractBitsRejectsSizesOutsideOneToSixteen()
        {
            ArrayList data = new ArrayList { (byte)0xAC, (byte)0x53, (byte)0x00 };

            // Sizes 0 and 17 fall outside 1 to 16 and throw.
            Assert.Throws<ArgumentOutOfRangeException>(() => ByteManipulator.ExtractBits(data, 0, 0, 0));
            Assert.Throws<ArgumentOutOfRangeException>(() => ByteManipulator.ExtractBits(data, 0, 0, 17));
        }

        [Fact]
        public void MaskShiftAndEndBitComeFromTheLowestRunOfOnes()
        {
            // 0x30 is binary 110000: its lowest set bit is 4, and 6 is the first clear bit above
            // the run of ones at bits 4 and 5; bit 8 of 0x130 lies above that run and does not
            // change the result.
            Assert.Equal(4, ByteManipulator.GetShift(0x30));
            Assert.Equal(6, ByteManipulator.GetLeftmostOnBit(0x30));
            Assert.Equal(6, ByteManipulator.GetLeftmostOnBit(0x130));
        }

        [Fact]
        public void ShiftByteListRightCarriesIntoTheLessSignificantByteAndKeepsTheOrder()
        {
            // The list is read as one big-endian number: 0x1234 shifted right by 4 is 0x0123, so
            // the low nibble of the first byte carries into the top of the second, and 0x000100
            // shifted by 1 becomes the single byte 0x80.
            Assert.Equal(new byte[] { 0x01, 0x23 }, ByteManipulator.ShiftByteListRight(new List<byte> { 0x12, 0x34 }, 4));
            // A zero low byte stays and takes the carried bits.
            Assert.Equal(new byte[] { 0x01, 0x20 }, ByteManipulator.ShiftByteListRight(new List<byte> { 0x12, 0x00 }, 4));
            // Leading zero bytes are dropped, down to a single zero.
            Assert.Equal(new byte[] { 0x80 }, ByteManipulator.ShiftByteListRight(new List<byte> { 0x00, 0x01, 0x00 }, 1));
            // Shifting 0x01 right by 1 leaves zero, which is kept as the single byte 0x00 rather
            // than an empty list.
            Assert.Equal(new byte[] { 0x00 }, ByteManipulator.ShiftByteListRight(new List<byte> { 0x01 }, 1));
        }

        [Fact]
        public void StringBecomesOneAsciiBytePerCharacter()
        {
            // Each character becomes one byte; é has no ASCII code and comes out as 0x3F, the
            // question mark.
            Assert.Equal(new byte[] { 0x41, 0x42, 0x3F }, ByteManipulator.ConvertStringToByteArray("AB\u00e9"));
        }

        #endregion
    }
}
