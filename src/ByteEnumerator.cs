using System;
using System.Collections;

using Zentevik.Obtedex.TherapyDataContainers.Exception;

namespace Zentevik.Obtedex.TherapyDataContainers.DataParsing.Common
{
    /// <summary>
    /// <inheritdoc cref="System.Collections.IEnumerator" />
    /// Unlike the base class, this class also has methods to try moving the enumerator forward and
    /// throw an exception if the enumerator cannot move forward
    /// </summary>
    public class ByteEnumerator : IEnumerator
    {
        /// <summary>
        /// Enumerator that this class wraps.
        /// </summary>
        private IEnumerator realEnumerator;


        /// <summary>
        /// Initializes a new instance of the <see cref="ByteEnumerator"/> class.
        /// </summary>
        /// <param name="ienumerator"> Enumerator to base extension upon </param>
        public ByteEnumerator(IEnumerator ienumerator)
        {
            realEnumerator = ienumerator;
        }


        #region Basic IEnumerator Properties

        /// <summary>
        /// Resets the enumerator.
        /// </summary>
        public void Reset()
        {
            realEnumerator.Reset();
        }

        /// <summary>
        /// Gets the current.
        /// </summary>
        public object Current
        {
            get
            {
                return realEnumerator.Current;
            }
        }

        #endregion

        #region Extension Methods
        /// <summary>
        /// Try moving the enumerator forward by one position
        /// </summary>
        public void TryMoveNext()
        {
            // Turns the end of data into a ParsingException, so a caller reading a fixed-length
            // record fails loudly instead of reading a stale Current.
            if (realEnumerator.MoveNext() == false)
            {
                throw new ParsingException("ByteEnumerator cannot move forward");
            }
        }

        /// <summary>
        /// Moves the enumerator forward by one position
        /// </summary>
        /// <returns>True for move, false for cannot move</returns>
        public bool MoveNext()
        {
            return realEnumerator.MoveNext();
        }

        /// <summary>
        /// Gets the current byte
        /// </summary>
        public byte CurrentByte
        {
            get
            {
                return Convert.ToByte(realEnumerator.Current);
            }
        }

        /// <summary>
        /// Try move specified number of positions
        /// </summary>
        /// <param name="count"> Number to move</param>
        public void TryMove(int count)
        {
            if(Move(count) == false)
            {
                throw new ParsingException("ByteEnumerator cannot move forward");
            }
        }

        /// <summary>
        /// Move specified number of positions
        /// </summary>
        /// <param name="count"> Number to move </param>
        /// <returns> true if move succeeded, false if did not</returns>
        public bool Move(int count)
        {
            bool moveOK = true;
            // Stops at the first failed move. A count of zero or less moves nothing and returns
            // true.
            for (int i = 0; (i < count) && (moveOK != false); ++i)
            {
                moveOK = realEnumerator.MoveNext();
            }
            return moveOK;
        }

        #endregion
    }
}
