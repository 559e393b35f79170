/*
 * Checks the static TherapyModeUtilities rules that place a TherapyModes value in groups such as
 * bi-level, flex, auto or AVAPS, the rules where a TherapyModeVariantFlags value also takes part,
 * and the mapping from modes to what may be displayed. Display items are GenericListItem values
 * whose DataID is the mode's number and whose DataValue is its enum name.
 */
using System.Collections.Generic;
using System.Linq;

using Xunit;
using Zentevik.Obtedex.TherapyDataContainers.DataParsing.Common;

namespace Zentevik.Obtedex.TherapyDataContainers.Tests
{
    /// <summary>
    /// The rules that sort therapy modes, and the list of modes that may be displayed.
    /// </summary>
    public class TherapyModeUtilitiesTests
    {
        #region Mode groups

        [Fact]
        public void EachGroupTakesAModeInAndLeavesAModeOut()
        {
            // Each pair gives one mode inside a group and one outside; the groups overlap, so ASV
            // is bi-level but not vent bi-level, and BiPAPn is both a flex and a BiPAP mode while
            // AutoBiPAP is not a BiPAP mode.
            Assert.True(TherapyModeUtilities.IsBiLevelMode(TherapyModes.ASV));
            Assert.False(TherapyModeUtilities.IsBiLevelMode(TherapyModes.CPAP));
            Assert.True(TherapyModeUtilities.IsVentBiLevelMode(TherapyModes.BiPAP_ST));
            Assert.False(TherapyModeUtilities.IsVentBiLevelMode(TherapyModes.ASV));
            Assert.True(TherapyModeUtilities.IsASVMode(TherapyModes.ASVn));
            Assert.False(TherapyModeUtilities.IsASVMode(TherapyModes.BiPAP));
            Assert.True(TherapyModeUtilities.IsAutoSVMode(TherapyModes.ASV_Auto));
            Assert.False(TherapyModeUtilities.IsAutoSVMode(TherapyModes.PAV_T));
            Assert.True(TherapyModeUtilities.IsSinglePressureMode(TherapyModes.CPAP_Vent));
            Assert.False(TherapyModeUtilities.IsSinglePressureMode(TherapyModes.BiPAP));
            Assert.True(TherapyModeUtilities.IsFlexMode(TherapyModes.BiPAPn));
            Assert.False(TherapyModeUtilities.IsFlexMode(TherapyModes.CPAP));
            Assert.True(TherapyModeUtilities.IsAutoCPAPMode(TherapyModes.AutoCPAP_EZ));
            Assert.False(TherapyModeUtilities.IsAutoCPAPMode(TherapyModes.AutoBiPAP));
            Assert.True(TherapyModeUtilities.IsAutoBiPAPMode(TherapyModes.AutoBiPAPn));
            Assert.False(TherapyModeUtilities.IsAutoBiPAPMode(TherapyModes.AutoCPAP));
            Assert.True(TherapyModeUtilities.IsBiPAPMode(TherapyModes.BiPAPn));
            Assert.False(TherapyModeUtilities.IsBiPAPMode(TherapyModes.AutoBiPAP));
            Assert.True(TherapyModeUtilities.IsCFlex(TherapyModes.CPAPCheck_CFlex));
            Assert.False(TherapyModeUtilities.IsCFlex(TherapyModes.AutoCPAP_AFlex));
            Assert.True(TherapyModeUtilities.IsBiFlex(TherapyModes.PAV_T_BiFlex));
            Assert.False(TherapyModeUtilities.IsBiFlex(TherapyModes.CPAP_CFlex));
            Assert.True(TherapyModeUtilities.IsAVAPSMode(TherapyModes.AVAPS_Auto));
            Assert.False(TherapyModeUtilities.IsAVAPSMode(TherapyModes.BiPAP_S));
            Assert.True(TherapyModeUtilities.IsSleepMode(TherapyModes.VPAP));
            Assert.False(TherapyModeUtilities.IsSleepMode(TherapyModes.BiPAP_S));
        }

        /// <summary>
        /// With Auto, CPAP and CPAPCheck count as auto and auto trial modes and leave their own
        /// group; with None, CPAP is only a CPAP mode and CPAPCheck only a CPAP check mode.
        /// AutoTrial is an auto trial mode with no variant, while AutoCPAP_EZ is auto but not auto
        /// trial.
        /// </summary>
        [Theory]
        [InlineData(TherapyModes.CPAP, TherapyModeVariantFlags.Auto, true, true, false, false)]
        [InlineData(TherapyModes.CPAP, TherapyModeVariantFlags.None, false, false, false, true)]
        [InlineData(TherapyModes.CPAPCheck, TherapyModeVariantFlags.Auto, true, true, false, false)]
        [InlineData(TherapyModes.CPAPCheck, TherapyModeVariantFlags.None, false, false, true, false)]
        [InlineData(TherapyModes.AutoTrial, TherapyModeVariantFlags.None, true, true, false, false)]
        [InlineData(TherapyModes.AutoCPAP_EZ, TherapyModeVariantFlags.None, true, false, false, false)]
        public void AutoVariantSplitsTheSinglePressureModes(TherapyModes mode, TherapyModeVariantFlags variant,
            bool auto, bool autoTrial, bool cpapCheck, bool cpap)
        {
            Assert.Equal(auto, TherapyModeUtilities.IsAutoMode(mode, variant));
            Assert.Equal(autoTrial, TherapyModeUtilities.IsAutoTrialMode(mode, variant));
            Assert.Equal(cpapCheck, TherapyModeUtilities.IsCPAPCheckMode(mode, variant));
            Assert.Equal(cpap, TherapyModeUtilities.IsCPAPMode(mode, variant));
        }

        #endregion

        #region Display

        [Fact]
        public void DisplayListPairsEachShownModeWithItsNameInValueOrder()
        {
            // The list runs in enum value order, so CPAP_CFlexPlus at 33 follows PAV_T_BiFlex at
            // 25; modes such as ProductCheck, CPAP_Vent, the n modes, the ESCD modes, AutoCPAP_EZ
            // and VPAP do not appear.
            TherapyModes[] expected =
            {
                TherapyModes.CPAP, TherapyModes.AutoCPAP, TherapyModes.BiPAP, TherapyModes.BiPAP_BiFlex,
                TherapyModes.AutoBiPAP, TherapyModes.AutoCPAP_CFlex, TherapyModes.AutoBiPAP_BiFlex,
                TherapyModes.CPAP_CFlex, TherapyModes.BiPAP_S, TherapyModes.BiPAP_ST, TherapyModes.BiPAP_T,
                TherapyModes.AutoCPAP_AFlex, TherapyModes.ASV, TherapyModes.PAV_T, TherapyModes.PAV_T_BiFlex,
                TherapyModes.CPAP_CFlexPlus, TherapyModes.AutoCPAP_Premium, TherapyModes.CFlex_PREMIUM,
                TherapyModes.AutoTrial, TherapyModes.AutoTrial_CFlex, TherapyModes.AutoTrial_AFlex,
                TherapyModes.CPAPCheck, TherapyModes.CPAPCheck_CFlex, TherapyModes.CPAPCheck_AFlex
            };

            IList<GenericListItem> modes = TherapyModeUtilities.GetValidDisplayModes();

            // DataID is the mode cast to int and DataValue its enum name, so renaming an enum
            // member changes the displayed text.
            Assert.Equal(expected.Select(mode => (int)mode), modes.Select(item => item.DataID));
            Assert.Equal(expected.Select(mode => mode.ToString()), modes.Select(item => item.DataValue));
        }

        [Theory]
        [InlineData(TherapyModes.ASVn_Flex, TherapyModes.ASV, false)]
        [InlineData(TherapyModes.AutoBiPAPn, TherapyModes.AutoBiPAP, false)]
        [InlineData(TherapyModes.BiPAPn, TherapyModes.BiPAP, false)]
        [InlineData(TherapyModes.BiPAP_S_AVAPS, TherapyModes.BiPAP_S_AVAPS, true)]
        public void NModesAreHiddenAndDisplayAsTheirPlainMode(TherapyModes mode, TherapyModes display, bool valid)
        {
            // Each n mode displays as its mode without the n and is not itself a valid display
            // mode, with ASVn_Flex shown as plain ASV; BiPAP_S_AVAPS maps to itself.
            Assert.Equal(display, TherapyModeUtilities.GetDisplayMode(mode));
            Assert.Equal(valid, TherapyModeUtilities.ValidDisplayMode(mode));
        }

        #endregion
    }
}
