using System;
using System.Collections;
using System.Collections.Generic;

namespace Zentevik.Obtedex.TherapyDataContainers.DataParsing.Common
{
    /// <summary>
    /// A container class that consists of one large byte array that is treated as a circular
    /// queue. The validity of elements in the array is defined by using two indexes, head and tail.
    /// Additionally two more indexes defined the bounds to be wrapped around. For example,
    /// the circular data queue can consist of a smaller array.
    /// 
    /// Usually the container will coresspond to a hardware buffer and be defined by the head and
    /// tail pointers
    /// </summary>
    public class DataBlockAsCircularQ : IEnumerable
    {
        #region Properties

        // Container that holds the data.  This is actually a queue
        // if the indexes are wrapped around it's circular
        byte[] data;

        // First the block itself first indicies.
        uint startBlock;

        // Last block
        uint endBlock;

        // Head pointer
        int dataHead;

        // Tail pointer.
        int dataTail;
        #endregion

        #region Constructors

        /// <summary>
        /// A container class that consists of one large byte array that is treated as a circular
        /// queue. The validity of elements in the array is defined by using two indexes, head and tail.
        /// Additionally two more indexes defined the bounds to be wrapped around. For example,
        /// the circular data queue can consist of a smaller array.
        /// 
        /// Usually the container will coresspond to a hardware buffer and be defined by the head and
        /// tail pointers
        /// </summary>
        public DataBlockAsCircularQ(byte[] data, uint startDataBlockIndex, uint endDataBlockIndex, int dataHeadIndex, int dataTailIndex)
        {
            // Head and tail must both lie within the start and end block indices, inclusive. The
            // bounds are not checked against the length of data.
            if ((dataHeadIndex < startDataBlockIndex) || (dataHeadIndex > endDataBlockIndex))
            {
                throw new IndexOutOfRangeException("Data head is not withing the bounds of the indices.");
            }

            if ((dataTailIndex < startDataBlockIndex) || (dataTailIndex > endDataBlockIndex))
            {
                throw new IndexOutOfRangeException("Data tail is not withing the bounds of the indices.");
            }

            startBlock = startDataBlockIndex;
            endBlock = endDataBlockIndex;
            dataHead = dataHeadIndex;
            dataTail = dataTailIndex;
            this.data = data;
        }
        #endregion

        #region Indexer
        /// <summary>
        /// Colls index operator implementaton
        /// </summary>
        /// <param name="index"> Index</param>
        /// <returns> Byte in the data array</returns>
        public byte this[int index]
        {
            get
            {
                // The index is a raw position in the whole array, not an offset from head or from
                // startBlock.
                return data[index];
            }
        }
        #endregion

        #region IEnumerable Implementation

        /// <summary>
        /// Generic enumerable object to iterate trough the container
        /// </summary>
        /// <returns> Enumerator for the container</returns>
        public IEnumerator GetEnumerator()
        {
            // Each call creates a new enumerator over the same array, so the data is shared, not
            // copied.
            return new OneTimeCircularQEnumerator(startBlock, endBlock, dataHead, dataTail, this);
        }
        #endregion
    }
}
