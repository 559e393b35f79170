using System;

using Zentevik.Obtedex.TherapyDataContainers.DataParsing.Common;

namespace Zentevik.Obtedex.TherapyDataContainers.Example
{
    /// <summary>
    /// Reads a record that wraps round the end of a device's ring buffer, then lists the therapy
    /// modes that may be displayed.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // An eight-byte ring buffer whose valid data runs from the head at 5 to the tail at 2:
            // a two-byte status at 5..6, then a four-byte counter at 7, 0, 1 and 2.
            byte[] buffer = { 0xB2, 0xC3, 0xD4, 0xEE, 0xEE, 0x12, 0x34, 0xA1 };
            DataBlockAsCircularQ queue = new DataBlockAsCircularQ(buffer, 0, 7, 5, 2);
            OneTimeCircularQEnumerator record = (OneTimeCircularQEnumerator)queue.GetEnumerator();

            ByteManipulator reader = new ByteManipulator();
            uint status = reader.TwoByte(record);
            uint counter = reader.FourByte(record);
            ulong version = BitManipulator.GetBitField(status, 12, 4);

            Console.WriteLine("Status:  0x{0:X4}", status);
            Console.WriteLine("Version: {0} (bits 12..15 of the status)", version);
            Console.WriteLine("Counter: 0x{0:X8}", counter);

            Console.WriteLine("Display modes:");
            foreach (GenericListItem mode in TherapyModeUtilities.GetValidDisplayModes())
            {
                Console.WriteLine("{0,4}  {1}", mode.DataID, mode.DataValue);
            }
        }
    }
}
