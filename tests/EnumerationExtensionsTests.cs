/*
 * Checks the Has and Is enum extensions: Has is true when every bit of the flag is set, Is only
 * when the two values are equal.
 */
using System;

using Xunit;
using Zentevik.Obtedex.TherapyDataContainers.DataParsing.Common;

namespace Zentevik.Obtedex.TherapyDataContainers.Tests
{
    /// <summary>
    /// Flag checks on enum values.
    /// </summary>
    public class EnumerationExtensionsTests
    {
        [Flags]
        private enum Channels
        {
            Flow = 1,
            Pressure = 2,
            Leak = 4
        }

        private enum SmallChannels : byte
        {
            Flow = 1
        }

        [Fact]
        public void HasTestsTheFlagBitsAndIsTheWholeValue()
        {
            Channels recorded = Channels.Flow | Channels.Pressure;

            Assert.True(recorded.Has(Channels.Pressure));
            Assert.False(recorded.Has(Channels.Leak));
            // Pressure is set but so is Flow, so the values differ and Is is false.
            Assert.False(recorded.Is(Channels.Pressure));
            Assert.True(recorded.Is(Channels.Flow | Channels.Pressure));
        }

        [Fact]
        public void EnumWhoseUnderlyingTypeIsNotIntNeverMatches()
        {
            // An enum backed by byte gives false from both, even for its own value.
            Assert.False(SmallChannels.Flow.Has(SmallChannels.Flow));
            Assert.False(SmallChannels.Flow.Is(SmallChannels.Flow));
        }
    }
}
