/*
 * Checks DataBlockAsCircularQ, which reads a block of a buffer, bounded by start and end indexes,
 * as a ring running from a head index to a tail index, together with its
 * OneTimeCircularQEnumerator. The enumerator is already on the head byte when handed out, counts
 * the bytes left including the current one, and supports Peek, ReWind and Reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Xunit;
using Zentevik.Obtedex.TherapyDataContainers.DataParsing.Common;

namespace Zentevik.Obtedex.TherapyDataContainers.Tests
{
    /// <summary>
    /// A ring buffer read as one stream through DataBlockAsCircularQ and its enumerator. The
    /// buffer holds its own index at each position, so every byte read names where it was.
    /// </summary>
    public class CircularQTests
    {
        private static readonly byte[] Buffer = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };

        /// <summary>
        /// The whole block 0..9 with the head at 7 and the tail at 2: 7, 8, 9, 0, 1, 2.
        /// </summary>
        private static OneTimeCircularQEnumerator Wrapping()
        {
            return (OneTimeCircularQEnumerator)new DataBlockAsCircularQ(Buffer, 0, 9, 7, 2).GetEnumerator();
        }

        /// <summary>
        /// Reads Current, then moves on until MoveNext returns false.
        /// </summary>
        private static List<byte> ReadToEnd(IEnumerator enumerator)
        {
            // Current is read before the first MoveNext because the enumerator starts on the head,
            // not before it.
            List<byte> read = new List<byte> { (byte)enumerator.Current };
            while (enumerator.MoveNext())
            {
                read.Add((byte)enumerator.Current);
            }
            return read;
        }

        #region Reading

        /// <summary>
        /// The second case wraps from the block's end at 6 back to its start at 2, not to index 0;
        /// the third has the head before the tail and does not wrap.
        /// </summary>
        [Theory]
        [InlineData(0u, 9u, 7, 2, new byte[] { 7, 8, 9, 0, 1, 2 })]
        [InlineData(2u, 6u, 5, 3, new byte[] { 5, 6, 2, 3 })]
        [InlineData(0u, 9u, 2, 5, new byte[] { 2, 3, 4, 5 })]
        public void StreamRunsFromHeadToTailWrappingWithinTheBlock(uint start, uint end, int head, int tail, byte[] expected)
        {
            DataBlockAsCircularQ queue = new DataBlockAsCircularQ(Buffer, start, end, head, tail);

            Assert.Equal(expected, ReadToEnd(queue.GetEnumerator()));
        }

        [Fact]
        public void RemainingBytesCountDownAcrossTheWrap()
        {
            OneTimeCircularQEnumerator stream = Wrapping();

            Assert.True(stream.AnythingLeft);
            // The count includes the current byte: six for 7, 8, 9, 0, 1, 2; on the tail it is 1
            // and AnythingLeft is already false, so AnythingLeft asks about bytes beyond the
            // current one.
            Assert.Equal(6, stream.HowManyBytesRemain);
            stream.MoveNext();
            Assert.Equal(5, stream.HowManyBytesRemain);
            stream.MoveNext();
            stream.MoveNext();
            Assert.Equal(3, stream.HowManyBytesRemain);
            stream.MoveNext();
            stream.MoveNext();
            Assert.Equal(1, stream.HowManyBytesRemain);
            Assert.False(stream.AnythingLeft);
        }

        #endregion

        #region Peek, ReWind and Reset

        [Fact]
        public void PeekLooksAcrossTheWrapWithoutMoving()
        {
            OneTimeCircularQEnumerator stream = Wrapping();
            stream.MoveNext();
            stream.MoveNext();

            // On 9, Peek returns the next byte 0 from across the wrap and reports more to come,
            // while Current stays 9.
            Assert.Equal(0, stream.Peek(out bool more));
            Assert.True(more);
            Assert.Equal((byte)9, stream.Current);
            Assert.True(stream.MoveNext());
            Assert.Equal((byte)0, stream.Current);

            stream.MoveNext();
            stream.MoveNext();
            stream.Peek(out more);
            // On the tail there is nothing to peek at, so more is false.
            Assert.False(more);
        }

        [Fact]
        public void ReWindStepsBackAcrossTheWrapAndStopsAtTheHead()
        {
            OneTimeCircularQEnumerator stream = Wrapping();
            // At the head ReWind has nowhere to go and stays on 7.
            stream.ReWind();
            Assert.Equal((byte)7, stream.Current);

            stream.MoveNext();
            stream.MoveNext();
            stream.MoveNext();
            // From 0, ReWind steps back across the wrap to 9, and the count grows back to 4.
            stream.ReWind();
            Assert.Equal((byte)9, stream.Current);
            Assert.Equal(4, stream.HowManyBytesRemain);
            Assert.True(stream.MoveNext());
            Assert.Equal((byte)0, stream.Current);
        }

        [Fact]
        public void AFailedMoveAtTheUpperBoundaryLeavesTheStreamUnwrapped()
        {
            // With the tail on the lower boundary, the moves stop at the upper boundary.
            OneTimeCircularQEnumerator stream = (OneTimeCircularQEnumerator)new DataBlockAsCircularQ(Buffer, 0, 9, 7, 0).GetEnumerator();
            // With the tail at 0 the moves give 7, 8, 9 and then fail at 9, so ReWind steps back
            // to 8 and the next move returns to 9.
            ReadToEnd(stream);

            stream.ReWind();

            Assert.True(stream.MoveNext());
            Assert.Equal((byte)9, stream.Current);
        }

        [Fact]
        public void ResetAfterAWrapReadsTheWholeStreamAgain()
        {
            OneTimeCircularQEnumerator stream = Wrapping();
            ReadToEnd(stream);

            // Reset returns to the head even after a wrap, and Current is readable right away.
            stream.Reset();

            Assert.Equal(new byte[] { 7, 8, 9, 0, 1, 2 }, ReadToEnd(stream));
        }

        #endregion

        #region Errors

        [Fact]
        public void HeadOrTailOutsideTheBlockThrows()
        {
            // Head 7 and tail 1 each lie outside the block 2 to 6.
            Assert.Throws<IndexOutOfRangeException>(() => new DataBlockAsCircularQ(Buffer, 2, 6, 7, 3));
            Assert.Throws<IndexOutOfRangeException>(() => new DataBlockAsCircularQ(Buffer, 2, 6, 5, 1));
        }

        #endregion
    }
}
