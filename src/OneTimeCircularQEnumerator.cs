using System;
using System.Collections;

namespace Zentevik.Obtedex.TherapyDataContainers.DataParsing.Common
{
    /// <summary>
    /// Enumerate through the blocks in a dataBlockASCircularQ structure. This class sees the data in the q as a serial
    /// stream of bytes. The current design of this structure does not allow a refresh of its q data.
    /// </summary>
    public class OneTimeCircularQEnumerator : IEnumerator
    {
        /// <summary>
        /// All positions are byte offsets into the q, and the constructor starts curPos at
        /// dataHead, so the first byte is readable through Current before any MoveNext call.
        /// </summary>
        private Int32 curPos;           // the current marker in the circular stream
        private UInt32 lowerBoundary;   // the lowest addressed byte in the q container
        private UInt32 upperBoundary;   // the last addressed byte in the q container.
        private Int32 dataHead;         // the first byte of data to be in the enumeration
        private Int32 dataTail;         // the last byte of data to be in the enumeration
        private DataBlockAsCircularQ qData; // reference toward the scratch buffer containing the actual data
        private bool wrapped;           // wrappingWillHappen and wrapped are used together to determine if the enumeration reaches the
        private bool wrappingWillHappen;// end of the data block. wrappingWillHappen is true when the data crosses the upper boundary,
                                        // wrapped is true once the enumeration has moved back to the lower boundary.
        /// <summary>
        /// Initialize the structure in order to enumerate the data in a circular q.
        /// </summary>
        /// <param name="startDataBlockIndex">This is the memory address (offset) of the start of the valid data block containing the data stream</param>
        /// <param name="endDataBlockIndex">This is the memory address (offset) of the end of the valid data block containing the data stream</param>
        /// <param name="dataHeadIndex"></param>
        /// <param name="dataTailIndex"></param>
        /// <param name="q">A reference to the array of bytes containing the serial data stream</param>
        public OneTimeCircularQEnumerator(UInt32 startDataBlockIndex, UInt32 endDataBlockIndex, Int32 dataHeadIndex, Int32 dataTailIndex, DataBlockAsCircularQ q)
        {
            // Boundaries and data offsets are stored as given and never checked against the length
            // of the q, so an index outside it fails only when qData is read.
            lowerBoundary = startDataBlockIndex;
            upperBoundary = endDataBlockIndex;
            dataHead = dataHeadIndex;
            dataTail = dataTailIndex;
            qData = q;
            // This must come after the four fields are set, because WillDataWrapHappen reads them
            // and can throw ArgumentOutOfRangeException from here.
            wrappingWillHappen = WillDataWrapHappen();
            curPos = dataHead;
        }

        /// <summary>
        /// This property returns a boolean value indicated whether data is available or if the end of the data block has been
        /// reached. 
        /// </summary>
        public bool AnythingLeft
        {
            get
            {
                bool retVal = false;

                // if the wrapping will happen and wrapping has already occurred, since wrapping will not happen twice
                // the only legitimate value for cur is < dataTail
                if (wrappingWillHappen )
                {
                    if (wrapped )
                    {
                        if (curPos < dataTail)
                        {
                            retVal = true;
                        }   // end if curPos < dataEnd
                        else
                        {
                            // DateAsCircularQEnumerator::AnythingLeft: End of data block reached
                            retVal = false;
                        }   // else no more data to process
                    }   // end if wrapping occurred
                    else
                    {
                        // wrapping still could occur so that the enumeration could end on either side of the break
                        if (curPos < upperBoundary)
                        {
                            retVal = true;
                        }   // still in the upper section of the data
                        else if (curPos == upperBoundary)
                        {
                            // At the upper boundary, a tail equal to the lower boundary means no
                            // byte lies past the wrap to move to, so the enumeration counts as
                            // finished.
                            if (dataTail == lowerBoundary )
                            {
                                retVal = false;
                            }
                            else
                            {
                                retVal = true;
                            }
                        }   // end if curPos is at the upperBoundary.
                    }   // else wrapping could still occur
                } // end if wrapping will occur
                else
                {
                    if (curPos < dataTail)
                    {
                        retVal = true;
                    }   // end if curPos < dataEnd
                    else
                    {
                        // DateAsCircularQEnumerator::AnythingLeft: End of data block reached
                        retVal = false;
                    }   // else no more data to process
                }
                return retVal;
            }
        } // end AnythingLeft

        /// <summary>
        /// For a given HEAD and TAIL, and if there is a valid DATA block upper and lower boundary, and the CUR is a valid data
        /// address between HEAD and TAIL - then this property returns the number of BYTES remaining from the CUR address.
        /// </summary>
        public int HowManyBytesRemain
        {
            get
            {
                int bytesRemain = 0;

                if (wrapped)
                {
                    // After wrapping, cur and tail lie in the same lower run, so the count is a
                    // plain span. When cur has already passed tail, the result is zero or
                    // negative.
                    bytesRemain = dataTail - curPos + 1;
                }   // end if the enumeration has wrapped
                else if (wrappingWillHappen)
                {
                    // The upper run holds upper - cur + 1 bytes and the lower run holds tail -
                    // lower + 1. For example, with lower 0, upper 9, cur 8 and tail 2, that gives
                    // 2 + 3 = 5 bytes.
                    bytesRemain = (int)upperBoundary - curPos + ( dataTail- (int)lowerBoundary) + 2;
                }   // end if wrapping will happen but has not occurred.
                else
                {
                    bytesRemain = dataTail - curPos + 1;
                }   // else it's as easy as TAIL - CUR + 1;
                return bytesRemain;
            }
        }

        /// <summary>
        /// Reset the enumeration back 1 slot toward the beginning of the q
        /// </summary>
        public void ReWind()
        {
            // if q wrapping can, or did happen
            if (wrappingWillHappen)
            {
                // Stepping back from the lower boundary must return to the upper boundary and
                // clear wrapped. Otherwise the later checks would treat the position as still past
                // the wrap.
                if (wrapped)
                {
                    // if the enumeration is at the end of the q buffer
                    if (curPos == lowerBoundary)
                    {
                        // then move the index to the upper end of the q buffer and set wrapped back to false so that
                        // the enumeration continues
                        curPos = (int)upperBoundary;
                        wrapped = false;
                    }   // end if the enumeration is pointing to the beginning of the circular with wrap
                    else
                    {
                        curPos--;
                    }
                }   // end if the q has already wrapped
                else
                {
                    // The rewind stops at dataHead, so calling ReWind at the first byte leaves
                    // curPos unchanged.
                    if (curPos != dataHead)
                    {
                        curPos--;
                    }   // end if curPos isn't at the dataHead
                }   // else wrapping hasn't happended but could
            }   // end if wrapping might occur.
            else
            {
                if (curPos != dataHead)
                {
                    curPos--;
                }   // end if curPos is not at the dataHead
            }   // else wrapping will not occur
        }   // end ReWind

        /// <summary>
        /// Does not update the curPos offset, but rather, returns what the data pointed by by the enumerator plus 1 byte would be.
        /// </summary>
        /// <param name="someThingToPeek">On return as false, this argument indicates that no data was available to enumerator beyond the curPos
        /// when the caller called peek.</param>
        /// <returns>The next byte in the enumeration, if DataAvailable returns true</returns>
        public byte Peek(out bool someThingToPeek)
        {
            someThingToPeek = true;
            Int32 newCurPos = curPos;

            // if the wrapping will happen and wrapping has already occurred, since wrapping will not happen twice
            // the only legitimate value for cur is < dataTail
            if (wrappingWillHappen)
            {
                if (wrapped)
                {
                    if (newCurPos < dataTail)
                    {
                        newCurPos++;
                    }   // end if newCurPos < dataEnd
                    else
                    {
                        someThingToPeek = false;
                    }   // else no more data to process
                }   // end if wrapping occurred
                else
                {
                    // wrapping not occured but could still occur.
                    if (newCurPos < upperBoundary)
                    {
                        newCurPos++;
                    }   // still in the upper section of the data
                    else if (newCurPos == upperBoundary)
                    {
                        // This mirrors MoveNext but never sets wrapped, so peeking across the
                        // boundary leaves the enumerator's state untouched.
                        if (dataTail == lowerBoundary)
                        {
                            someThingToPeek = false;
                        }   // the enumeration stops here because wrapping will actually occur
                        else
                        {
                            // this is the position when the addressing moves to the bottom of the blockm but no byte has been
                            // accessed yet.
                            newCurPos = (int)lowerBoundary;
                        }
                    } // end if curPos is at the upperBoundary.
                }   // else wrapping could still occur
            }   // end if wrapping will occur
            else
            {
                if (newCurPos < dataTail)
                {
                    newCurPos++;
                }   // end if newCurPos < dataTail
                else
                {
                    someThingToPeek = false;
                }   // else no more data to process
            }   // else no wrap considerations
            // The q is read even when someThingToPeek is false. In that case the byte returned is
            // the one at curPos, so callers must check the out flag first.
            return qData[newCurPos];
        }   // end Peek

        /// <summary>
        /// This function is called in the constructor to determine if a 'wrap around' will have to happen in the course of this
        /// enumeration
        /// </summary>
        /// <returns></returns>
        private bool WillDataWrapHappen()
        {
            bool retVal = false;

            // verify the block bounds against the data addresses
            if (lowerBoundary >= upperBoundary)
            {
                // An inverted or zero-width block only throws when both data offsets fall inside
                // the range it names. Any other inverted setup passes this check.
                if ((dataHead >= lowerBoundary) && (dataTail >= lowerBoundary) && (dataHead <= upperBoundary) && (dataTail <= upperBoundary))
                {
                    throw new ArgumentOutOfRangeException();
                }   // end if all of the indicies are inside the block.
            }   // end if the boundaries are inverted
            // the wrap case will occur if the HEAD is at a greater block index address than the tail
            if (dataHead > dataTail)
            {
                retVal = true;
            }   // end if wrap will be needed.

            return retVal;
        }

        #region IEnumerator Members

        /// <summary>
        /// Reset the starting pointer to the beginning of the series of byte encoded data
        /// </summary>
        public void Reset()
        {
            // wrapped is cleared too, so the moves after a Reset cross the wrap again instead of
            // comparing against dataTail as though they were already in the lower run.
            curPos = dataHead;
            wrapped = false;
        }

        /// <summary>
        /// return the current byte stored by this enumeration
        /// </summary>
        public object Current
        {
            get
            {
                return qData[curPos];
            }
        }

        /// <summary>
        /// Move the enumeration to the next byte of data. This function uses the structures values for the HEAD, TAIL, and boundaries
        /// to determine if either the HEAD marker must be wrapped around or of the enumeration is at the end of the valid list of data.
        /// </summary>
        /// <returns></returns>
        public bool MoveNext()
        {
            bool roomForMove = true;

            // if there's an immiment wrap situation and not yet wrapped, the outcome is different than if there is no wrap
            // since there's no wrap already there yet, so check the upper and lower boundaries only
            if (wrappingWillHappen)
            {
                if ( wrapped )
                {
                    // Once wrapped, the enumeration never returns to the upper run on its own.
                    // Only ReWind from the lower boundary undoes the wrap.
                    if (curPos < dataTail)
                    {
                        curPos++;
                    }   // end if newCurPos < dataEnd
                    else
                    {
                        roomForMove = false;
                    }   // else no more data to process
                }   // end if wrapping occurred
                else
                {
                    // wrapping not occured but could still occur.
                    if (curPos < upperBoundary)
                    {
                        curPos++;
                    }   // still in the upper section of the data
                    else if (curPos == upperBoundary)
                    {
                        // wrapped is set only when the move reaches the lower boundary, so a failed
                        // move here leaves HowManyBytesRemain and ReWind on the upper run.
                        if (dataTail == lowerBoundary)
                        {
                            roomForMove = false;
                        }   // the enumeration stops here because wrapping will actually occur
                        else
                        {
                            // this is the position when the addressing moves to the bottom of the blockm but no byte has been
                            // accessed yet.
                            wrapped = true;
                            curPos = (int)lowerBoundary;
                        }
                    } // end if curPos is at the upperBoundary.
                }   // else wrapping could still occur
            }   // end if wrapping will occur
            else
            {
                // if there's no wrap at all, the enumeration may continue ( the caller should stop the enumeration at some point to prevent
                // an exception from being thrown )
                if (curPos < dataTail)
                {
                    curPos++;
                }   // end if newCurPos < dataTail
                else
                {
                    roomForMove = false;
                }   // else no more data to process
            }   // else no wrap considerations
            return roomForMove;
        }   // end MoveNext
        #endregion
    }   // end OneTimeCircularQEnumerator
}   // end Zentevik.Obtedex.TherapyDataContainers.DataParsing.Common
