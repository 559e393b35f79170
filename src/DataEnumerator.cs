using System;
using System.Collections;
using System.Collections.Generic;

using Zentevik.Obtedex.TherapyDataContainers.Exception;

namespace Zentevik.Obtedex.TherapyDataContainers.DataParsing.Common
{
    /// <summary>
    /// <inheritdoc cref="IEnumerator" />
    /// </summary>
    public class DataEnumerator : IEnumerator
    {
        #region Properties
        /// <summary>
        /// Data over which to enumerate
        /// </summary>
        private List<byte> enumeratorData;

        /// <summary>
        /// Start position of enumeration (zero based)
        /// </summary>
        private int startDataIndex;

        /// <summary>
        /// End position of enumeration
        /// </summary>
        private int endDataIndex;

        /// <summary>
        /// Current Index inside the enumeration
        /// </summary>
        private int curIndex;

        /// <summary>
        /// Current Index inside the peek enumeration
        /// </summary>
        private int peekIndex;
        #endregion

        #region Constructors

        /// <summary>
        /// Create a default DataEnumerator
        /// </summary>
        /// <param name="data"> Data over which to enumerate</param>
        public DataEnumerator(List<byte> data)
        {
            enumeratorData = data;

            // Starting one before the first element means MoveNext must be called first; Current
            // throws until then.
            startDataIndex = -1; //Have to call MoveNext first
            endDataIndex = enumeratorData.Count - 1;

            curIndex = startDataIndex;
            peekIndex = startDataIndex;
        }

        /// <summary>
        /// Create a Data enumerotor that will enumerator over the specified block in the data array
        /// </summary>
        /// <param name="data">Data Array</param>
        /// <param name="start">Start position to enumerate at</param>
        /// <param name="len">Length of the data to enumerate</param>
        public DataEnumerator(List<byte> data, int start, int len)
        {
            enumeratorData = data;

            startDataIndex = start-1;//Have to call MoveNext first
            // The end index is inclusive. Start and length are not checked against data.Count, so
            // a range past the end only fails when a byte is read.
            endDataIndex = start + len - 1; //zero based subtract one

            curIndex = startDataIndex;
            peekIndex = startDataIndex;
        }

        #endregion

        #region Basic IEnumerator Properties

        /// <summary>
        /// Resets the enumerator.
        /// </summary>
        public void Reset()
        {
            curIndex = startDataIndex;
            peekIndex = startDataIndex;
        }

        /// <summary>
        /// Gets the current.
        /// </summary>
        public object Current
        {
            get
            {
                // Also throws after Reset, because curIndex then equals startDataIndex again.
                if (curIndex <= startDataIndex)
                {
                    throw new InvalidOperationException("Enumerator has not been Initialized");
                }

                return enumeratorData[curIndex];
            }

        }

        /// <summary>
        /// Move the Enumerator ahead by one position
        /// </summary>
        /// <returns> true if the enumerator moved forward, false otherwise</returns>
        public bool MoveNext()
        {
            //check if the requested value is within range, if not return false
            if (curIndex + 1 > endDataIndex)
            {
                return false;
            }

            // It is in bounds it's OK to increment the pointer
            ++curIndex;
            return true;
        }
        #endregion

        /// <summary>
        /// Gets the current position of the the enumerator.
        /// </summary>
        public int CurrentPosition
        {
            get
            {
                return curIndex;
            }
        }

        #region Extension Methods
        /// <summary>
        /// Try moving the enumerator forward by one position
        /// </summary>
        public void TryMoveNext()
        {
            //check if the requested value is within range, if not throw exception
            if (curIndex + 1 > endDataIndex)
            {
                throw new ParsingException("ByteEnumerator cannot move forward");
            }

            // It is in bounds it's OK to increment the pointer
            ++curIndex;
        }

        /// <summary>
        /// Gets the current byte that the enumerator is pointing to
        /// </summary>
        public byte CurrentByte
        {
            get
            {
                if (curIndex <= startDataIndex)
                {
                    throw new InvalidOperationException("Enumerator has not been Initialized");
                }

                return enumeratorData[curIndex];
            }
        }

        /// <summary>
        /// Move the enumerator to the next position and return the byte that is current
        /// </summary>
        public byte TryGetNext()
        {
            TryMoveNext();
            return CurrentByte;
        }

        /// <summary>
        /// Return a range of values starting with the next value
        /// </summary>
        /// <param name="range"> Number of values to return</param>
        /// <returns> List<byte> </returns>
        public List<byte> TryGetRange(int range)
        {
            TryMoveNext();

            // TryMoveNext has already moved onto the first byte of the range, so the last byte is
            // at curIndex + range - 1, and it must not pass endDataIndex.
            if ((curIndex + range - 1) > endDataIndex)
            {
                throw new ParsingException("Range exeded the length of data");
            }

            List<byte> listRange = enumeratorData.GetRange(curIndex, range);
            // The enumerator ends on the last byte of the range. A range of 0 still leaves the one
            // position moved by TryMoveNext.
            curIndex += (range - 1); // -1 since one was already moved by TryMoveNext

            return (listRange);
        }

        /// <summary>
        /// Set the peek index to the current position
        /// </summary>
        public void SetPeekToCurrent()
        {
            // The peek index lets the caller look ahead without moving the main position. It is
            // set only here, by PeekMoveNext and PeekMove, and by Reset.
            peekIndex = curIndex;
        }

        /// <summary>
        /// Gets the current peek byte that the enumerator is pointing to
        /// </summary>
        public byte PeekCurrent
        {
            get
            {
                if (peekIndex <= startDataIndex)
                {
                    throw new InvalidOperationException("Enumerator has not been Initialized");
                }

                return enumeratorData[peekIndex];
            }
        }

        /// <summary>
        /// Move the peek position ahead by one position
        /// </summary>
        /// <returns> true if the peek position moved forward, false otherwise</returns>
        public bool PeekMoveNext()
        {
            //check if the requested value is within range, if not return false
            if (peekIndex + 1 > endDataIndex)
            {
                return false;
            }

            // It is in bounds it's OK to increment the pointer
            ++peekIndex;
            return true;
        }

        /// <summary>
        /// Move the peek position by the specified number
        /// </summary>
        /// <param name="count"> Number of position to move</param>
        /// <returns> False if cannot move as many as requested</returns>
        public bool PeekMove(int count)
        {
            bool moveOK = true;
            // MoveNext runs in the iterator part, after the body, so count moves are made. The
            // loop stops on the first failure, which is then returned as false.
            for (int i = 0; (i < count) && (moveOK != false); moveOK = PeekMoveNext(), ++i) ;

            return moveOK;
        }

        /// <summary>
        /// Tests if the enumerator can move forward by the number specified
        /// and moves it forward if possible, othewize throws an exception
        /// </summary>
        /// <param name="count"> Number of times to move forward </param>
        public void TryMove(int count)
        {
            if (Move(count) == false)
            {
                throw new ParsingException("ByteEnumerator cannot move forward");
            }
        }

        /// <summary>
        /// Moves the enumerator by the specified number
        /// </summary>
        /// <param name="count">Number of times to move forward </param>
        /// <returns>False if cannot move as many as requested</returns>
        private bool Move(int count)
        {
            bool moveOK = true;
            // Any moves that succeeded before a failure are kept, so a failing TryMove leaves the
            // enumerator moved part of the way.
            for (int i = 0; (i < count) && (moveOK != false); moveOK = MoveNext(), ++i) ;

            return moveOK;
        }
        #endregion
    }
}
