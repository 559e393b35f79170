/*
 * Checks ByteEnumerator, which wraps another enumerator, and DataEnumerator, which walks a list or
 * an inclusive index range of it with a separate peek position; the Try forms throw
 * ParsingException where the plain forms return false.
 */
using System;
using System.Collections.Generic;

using Xunit;
using Zentevik.Obtedex.TherapyDataContainers.DataParsing.Common;
using Zentevik.Obtedex.TherapyDataContainers.Exception;

namespace Zentevik.Obtedex.TherapyDataContainers.Tests
{
    /// <summary>
    /// ByteEnumerator over any enumerator, and DataEnumerator over a list or a range of it.
    /// </summary>
    public class EnumeratorTests
    {
        #region ByteEnumerator

        [Fact]
        public void ByteEnumeratorThrowsPastTheEndOnlyInTheTryForms()
        {
            ByteEnumerator enumerator = new ByteEnumerator(new List<byte> { 0x0A, 0x0B, 0x0C, 0x0D }.GetEnumerator());

            enumerator.TryMoveNext();
            Assert.Equal(0x0A, enumerator.CurrentByte);
            // TryMove(2) from 0x0A skips 0x0B and lands on 0x0C.
            enumerator.TryMove(2);
            Assert.Equal(0x0C, enumerator.CurrentByte);
            Assert.True(enumerator.Move(1));
            Assert.Equal(0x0D, enumerator.CurrentByte);

            // On the last byte Move returns false while both Try forms throw; Reset goes back to
            // before the first byte.
            Assert.False(enumerator.Move(1));
            Assert.Throws<ParsingException>(() => enumerator.TryMove(1));
            Assert.Throws<ParsingException>(() => enumerator.TryMoveNext());

            enumerator.Reset();
            enumerator.TryMoveNext();
            Assert.Equal(0x0A, enumerator.CurrentByte);
        }

        #endregion

        #region DataEnumerator

        [Fact]
        public void DataEnumeratorReadsOnlyItsRange()
        {
            List<byte> data = new List<byte> { 0x10, 0x11, 0x12, 0x13, 0x14, 0x15, 0x16 };
            // The range 1 to 5 includes both ends, 0x11 to 0x15, and positions are indexes into
            // the whole list.
            DataEnumerator enumerator = new DataEnumerator(data, 1, 5);

            Assert.Throws<InvalidOperationException>(() => enumerator.Current);
            Assert.Equal(0x11, enumerator.TryGetNext());
            Assert.Equal(1, enumerator.CurrentPosition);
            // TryGetRange(3) returns 0x12 to 0x14 and leaves the position on the last of them,
            // index 4.
            Assert.Equal(new byte[] { 0x12, 0x13, 0x14 }, enumerator.TryGetRange(3));
            Assert.Equal(4, enumerator.CurrentPosition);
            Assert.Equal(0x15, enumerator.TryGetNext());
            // Index 5 is the range's end, so one more read throws.
            Assert.Throws<ParsingException>(() => enumerator.TryGetNext());
        }

        [Fact]
        public void DataEnumeratorRangeOrMovePastTheEndThrows()
        {
            List<byte> data = new List<byte> { 0x10, 0x11, 0x12, 0x13, 0x14, 0x15, 0x16 };
            DataEnumerator enumerator = new DataEnumerator(data, 1, 5);

            // Six bytes are asked for but the range holds five.
            Assert.Throws<ParsingException>(() => enumerator.TryGetRange(6));

            enumerator.Reset();
            // From the reset state the first step reaches index 1, so five steps reach index 5,
            // byte 0x15.
            enumerator.TryMove(5);
            Assert.Equal(0x15, enumerator.CurrentByte);
            Assert.Throws<ParsingException>(() => enumerator.TryMove(1));
        }

        [Fact]
        public void PeekMovesWithoutMovingTheMainPosition()
        {
            DataEnumerator enumerator = new DataEnumerator(new List<byte> { 0x10, 0x11, 0x12, 0x13 });
            enumerator.TryGetNext();

            enumerator.SetPeekToCurrent();
            // Peek starts from the current byte at index 0 and moves to 0x12 at index 2 while the
            // main position stays on 0x10; two more steps would pass the last index 3, so PeekMove
            // returns false instead of throwing.
            Assert.True(enumerator.PeekMove(2));
            Assert.Equal(0x12, enumerator.PeekCurrent);
            Assert.Equal(0x10, enumerator.CurrentByte);
            Assert.False(enumerator.PeekMove(2));
        }

        #endregion
    }
}
