using System;

namespace Zentevik.Obtedex.TherapyDataContainers.DataParsing.Common
{
    /// <summary>
    /// This interface provides a common interface for classes containing a contigous block of memory in which the BEGIN, END, and LOBLOCK and HIBLOCK
    /// are minimum required properties. All of these properties are byte offsets into the block. BEGIN is the index to the start of valid data within the block.
    /// END is the offset to the LAST byte in the valid data within the block. the LOBLOCK and HIBLOCK are used to detemnine if a 'wrap' is required during the 
    /// enumeration of valid values for the data structure. Any structure implementing this interface should expose the base address of the block cast as a byte array.
    /// <param name="beginData">
    /// The memory offset from the bas eaddress to the head of the valid data stream
    /// </param>
    /// <param name="endData">
    /// The memory offset from the base address to the last byte of the valid data stream
    /// </param>
    /// <param name="blockLoBoundary">
    /// The memory offset from the base address to the low boundary of memory to use in the circular array enumerator
    /// </param>
    /// <param name="blockHiBoundary">
    /// The memory offset from the base address to the high boundary of the memory to use in the circular array enumeration.
    /// </param>
    /// </summary>
    public interface ICircularDataBlock
    {
        /// <summary>
        /// The memory offset from the base address to the head of the valid data stream
        /// </summary>
        UInt32 BeginData { get; set; }

        /// <summary>
        /// The memory offset from the base address to the last byte of the valid data stream
        /// </summary>
        UInt32 EndData { get; set; }

        /// <summary>
        /// The memory offset from the base address to the low boundary of memory to use in the circular array enumerator
        /// </summary>
        UInt32 BlockLoBoundary { get; set; }

        /// <summary>
        /// The memory offset from the base address to the high boundary of the memory to use in the circular array enumeration.
        /// </summary>
        UInt32 BlockHiBoundary { get; set; }

    }   // end interface ICircularDataBlock
}   // end Zentevik.Obtedex.TherapyDataContainers.DataParsing.Common
