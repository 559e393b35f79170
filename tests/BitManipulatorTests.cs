/*
 * Checks the static single-bit and bit-field helpers on 64-bit values, with the edges at bit 63
 * and at a full 64-bit field, then bit depermutation and assigning a field inside a byte. Bits are
 * numbered from the least significant, so bit 0 is the value 1.
 */
using System;

using Xunit;
using Zentevik.Obtedex.TherapyDataContainers.DataParsing.Common;

namespace Zentevik.Obtedex.TherapyDataContainers.Tests
{
    /// <summary>
    /// Bits and bit fields of a 64-bit value.
    /// </summary>
    public class BitManipulatorTests
    {
        #region Single bits

        [Fact]
        public void SingleBitsAreTestedSetAndClearedUpToBit63()
        {
            Assert.True(BitManipulator.IsBitSet(0x8000000000000000, 63));
            Assert.False(BitManipulator.IsBitSet(0x8000000000000000, 0));
            // Setting bit 1 of 0x8 adds 0x2 to give 0xA; clearing bit 1 of 0xF removes it to give
            // 0xD.
            Assert.Equal(0xAul, BitManipulator.SetBit(0x8, 1));
            Assert.Equal(0x8000000000000000ul, BitManipulator.SetBit(0, 63));
            Assert.Equal(0xDul, BitManipulator.ClearBit(0xF, 1));
        }

        [Fact]
        public void Bit64IsOutOfRangeInsteadOfWrappingToBit0()
        {
            // C# masks a 64-bit shift count to its low six bits, so a shift by 64 acts as a shift
            // by 0; these cases hold that bit 64 throws instead of touching bit 0.
            Assert.Throws<IndexOutOfRangeException>(() => BitManipulator.IsBitSet(1, 64));
            Assert.Throws<IndexOutOfRangeException>(() => BitManipulator.SetBit(0, 64));
            Assert.Throws<IndexOutOfRangeException>(() => BitManipulator.ClearBit(1, 64));
        }

        #endregion

        #region Bit fields

        [Fact]
        public void FieldIsReadSetAndClearedInPlace()
        {
            // Bits 4 to 11 of 0xABCD are 0xBC; setting them all gives 0xAFFD and clearing them
            // gives 0xA00D, with the nibbles outside the field kept.
            Assert.Equal(0xBCul, BitManipulator.GetBitField(0xABCD, 4, 8));
            Assert.Equal(0xAFFDul, BitManipulator.SetBitField(0xABCD, 4, 8));
            Assert.Equal(0xA00Dul, BitManipulator.ClearBitField(0xABCD, 4, 8));
        }

        [Fact]
        public void FullSixtyFourBitFieldTakesTheWholeValue()
        {
            Assert.Equal(0x8000000000000001ul, BitManipulator.GetBitField(0x8000000000000001, 0, 64));
            Assert.Equal(ulong.MaxValue, BitManipulator.SetBitField(0x10, 0, 64));
            Assert.Equal(0ul, BitManipulator.ClearBitField(ulong.MaxValue, 0, 64));
        }

        /// <summary>
        /// Start 64 is past bit 63, start 60 with length 5 would end at bit 64, and a zero length
        /// is an empty field; all three throw.
        /// </summary>
        [Theory]
        [InlineData(64, 1)]
        [InlineData(60, 5)]
        [InlineData(0, 0)]
        public void FieldOutsideTheValueOrEmptyThrows(byte start, byte length)
        {
            Assert.Throws<IndexOutOfRangeException>(() => BitManipulator.GetBitField(ulong.MaxValue, start, length));
            Assert.Throws<IndexOutOfRangeException>(() => BitManipulator.SetBitField(0, start, length));
            Assert.Throws<IndexOutOfRangeException>(() => BitManipulator.ClearBitField(ulong.MaxValue, start, length));
        }

        #endregion

        #region Depermutation and byte fields

        [Fact]
        public void DepermuteMovesEachSetBitToItsConfiguredPosition()
        {
            byte[] reverse = new byte[64];
            for (int i = 0; i < 64; i++)
            {
                // Bit i maps to bit 63 - i, so the table is its own inverse.
                reverse[i] = (byte)(63 - i);
            }

            // Bits 63, 1 and 0 of the input land on bits 0, 62 and 63, giving 0xC000000000000001.
            Assert.Equal(0xC000000000000001ul, BitManipulator.DepermuteNumber(0x8000000000000003, reverse));
        }

        [Fact]
        public void AssignBitFieldReplacesOnlyTheFieldBits()
        {
            byte destination = 0xFF;
            // The second and third arguments are the first and last bit of the field, both
            // included: bits 2 to 4 of 0xFF take 010, giving 0xEB.
            BitManipulator.AssignBitField(ref destination, 2, 4, 0x2);
            Assert.Equal(0xEB, destination);

            // Source bits above the field's width are dropped.
            destination = 0x00;
            BitManipulator.AssignBitField(ref destination, 2, 4, 0xFF);
            Assert.Equal(0x1C, destination);
        }

        [Fact]
        public void AssignBitFieldRejectsBadPositions()
        {
            byte destination = 0;
            // A start above the end is an argument error; a bit past 7 of the byte, or a negative
            // one, is out of range.
            Assert.Throws<ArgumentException>(() => BitManipulator.AssignBitField(ref destination, 4, 2, 1));
            Assert.Throws<ArgumentOutOfRangeException>(() => BitManipulator.AssignBitField(ref destination, 8, 8, 1));
            Assert.Throws<ArgumentOutOfRangeException>(() => BitManipulator.AssignBitField(ref destination, 0, -1, 1));
        }

        #endregion
    }
}
