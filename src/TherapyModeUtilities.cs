using System;
using System.ComponentModel;
using System.Collections.Generic;
using Zentevik.Obtedex.TherapyDataContainers;

namespace Zentevik.Obtedex.TherapyDataContainers.DataParsing.Common
{
    /// <summary>
    /// This class provided utility methods for TherapyModes. 
    /// </summary>
    /// <remarks>
    /// Classes should use application specific methods that employ these Utilities when more 
    /// complex logic is needed. These generic methods are provided as a convenience and for 
    /// use with all modes.
    /// </remarks>
    public static class TherapyModeUtilities
    {
        /// <summary>
        /// Get the description of the therapy mode from the converter.
        /// </summary>
        /// <param name="therapyMode">The therapy mode to get the description for</param>
        /// <returns>The descripton for the therapy mode passed in.</returns>
        public static string GetTherapyModeDescription(TherapyModes therapyMode)
        {
            // The description comes from whatever TypeConverter is registered for TherapyModes, so
            // the text depends on how that enum is attributed.
            TypeConverter tc = TypeDescriptor.GetConverter(typeof(TherapyModes));
            return tc.ConvertToString(therapyMode);
        }

        /// <summary>
        /// Method to determine if the specified mode is an Auto mode.
        /// </summary>
        /// <param name="therapyMode">The therapy mode to check</param>
        /// <param name="modeVariant">The mode variant of the therapy mode to check, if available.</param>
        /// <returns>True if the therapy mode is an Auto mode, False otherwise</returns> 
        public static bool IsAutoMode(TherapyModes therapyMode, TherapyModeVariantFlags modeVariant)
        {
            switch (therapyMode)
            {
                case TherapyModes.AutoCPAP:
                case TherapyModes.AutoBiPAP:
                case TherapyModes.AutoCPAP_CFlex:
                case TherapyModes.AutoBiPAP_BiFlex:
                case TherapyModes.AutoCPAP_AFlex:
                case TherapyModes.AutoCPAP_EZ:
                case TherapyModes.AutoBiPAPn:
                case TherapyModes.AutoCPAP_Premium:
                case TherapyModes.AutoTrial:
                case TherapyModes.AutoTrial_CFlex:
                case TherapyModes.AutoTrial_AFlex:
                    return true;

                // These single-pressure modes count as auto only when the variant flag is exactly
                // Auto. A combined flag value would not match.
                case TherapyModes.CPAP:
                case TherapyModes.CPAP_CFlex:
                case TherapyModes.CPAP_CFlexPlus:
                case TherapyModes.CFlex_PREMIUM:
                case TherapyModes.CPAPCheck:
                case TherapyModes.CPAPCheck_CFlex:
                case TherapyModes.CPAPCheck_AFlex:
                    // This is an equality test on the flag, not a bit test, so the result depends
                    // on the variant being passed alone.
                    return modeVariant == TherapyModeVariantFlags.Auto;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Method to determine if the therapy mode is a Bi-Level mode.
        /// </summary>
        /// <param name="therapyMode">The therapy mode to check</param>
        /// <returns>True if the therapy mode is a Bi-Level mode, False otherwise</returns>
        public static bool IsBiLevelMode(TherapyModes therapyMode)
        {
            switch (therapyMode)
            {
                case TherapyModes.BiPAP:
                case TherapyModes.BiPAP_BiFlex:
                case TherapyModes.AutoBiPAP:
                case TherapyModes.AutoBiPAP_BiFlex:
                case TherapyModes.BiPAP_S:
                case TherapyModes.BiPAP_S_BiFlex:
                case TherapyModes.BiPAP_ST:
                case TherapyModes.BiPAP_T:
                case TherapyModes.BiPAP_ST_BiFlex:
                case TherapyModes.BiPAP_PC:
                case TherapyModes.BiPAP_S_AVAPS:
                case TherapyModes.BiPAP_ST_AVAPS:
                case TherapyModes.BiPAP_T_AVAPS:
                case TherapyModes.BiPAP_PC_AVAPS:
                case TherapyModes.BiPAP_Vent:
                // The ASV and PAV modes are included here, so any ASV mode also counts as
                // bi-level.
                case TherapyModes.ASV_Auto:
                case TherapyModes.ASV:
                case TherapyModes.PAV_T:
                case TherapyModes.PAV_T_BiFlex:
                case TherapyModes.PAV_A:
                case TherapyModes.AVAPS_AE:
                case TherapyModes.ASVn:
                case TherapyModes.BiPAPn:
                case TherapyModes.AutoBiPAPn:
                case TherapyModes.ASVn_Flex:
                case TherapyModes.ASVn_Auto:
                case TherapyModes.AVAPS_Auto:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Method to determine if the therapy mode is a Vent Bi-Level mode.
        /// </summary>
        /// <param name="therapyMode">The therapy mode to check</param>
        /// <returns>True if the therapy mode is a Vent Bi-Level mode, False otherwise</returns>
        public static bool IsVentBiLevelMode(TherapyModes therapyMode)
        {
            // CPAP_Vent is not in this list, and ASV modes are not either. The list covers only
            // the bi-level vent-style modes named here.
            if ((therapyMode == TherapyModes.PAV_T) ||
                (therapyMode == TherapyModes.PAV_T_BiFlex) ||
                (therapyMode == TherapyModes.AVAPS_AE) ||
                (therapyMode == TherapyModes.BiPAP_S_AVAPS) ||
                (therapyMode == TherapyModes.PAV_A) ||
                (therapyMode == TherapyModes.BiPAP_S) ||
                (therapyMode == TherapyModes.BiPAP_S_BiFlex) ||
                (therapyMode == TherapyModes.BiPAP_ST_AVAPS) ||
                (therapyMode == TherapyModes.BiPAP_ST) ||
                (therapyMode == TherapyModes.BiPAP_ST_BiFlex) ||
                (therapyMode == TherapyModes.BiPAP_T_AVAPS) ||
                (therapyMode == TherapyModes.BiPAP_T) ||
                (therapyMode == TherapyModes.BiPAP_PC) ||
                (therapyMode == TherapyModes.BiPAP_PC_AVAPS) ||
                (therapyMode == TherapyModes.BiPAP_Vent) ||
                (therapyMode == TherapyModes.AVAPS_Auto))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Method to determine if the therapy mode is an ASV mode.
        /// </summary>
        /// <param name="therapyMode">The therapy mode to check</param>
        /// <returns>True if the therapy mode is an ASV mode, False otherwise</returns>
        public static bool IsASVMode(TherapyModes therapyMode)
        {
            switch (therapyMode)
            {
                case TherapyModes.ASV:
                case TherapyModes.ASVn:
                case TherapyModes.ASVn_Flex:
                case TherapyModes.ASVn_Auto:
                case TherapyModes.ASV_Auto:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Method to determine if the therapy mode is a Single Pressure mode.
        /// </summary>
        /// <param name="therapyMode">The therapy mode to check</param>
        /// <returns>True if the therapy mode is a Single Pressure mode, False otherwise</returns>
        public static bool IsSinglePressureMode(TherapyModes therapyMode)
        {
            switch (therapyMode)
            {
                case TherapyModes.CPAP:
                case TherapyModes.AutoCPAP:
                case TherapyModes.AutoCPAP_CFlex:
                case TherapyModes.CPAP_CFlex:
                case TherapyModes.AutoCPAP_AFlex:
                // CPAP_Vent counts as single pressure here, but it is absent from the auto, CPAP
                // and display lists.
                case TherapyModes.CPAP_Vent:
                case TherapyModes.CPAP_CFlexPlus:
                case TherapyModes.AutoCPAP_Premium:
                case TherapyModes.CFlex_PREMIUM:
                case TherapyModes.AutoTrial:
                case TherapyModes.AutoTrial_CFlex:
                case TherapyModes.AutoTrial_AFlex:
                case TherapyModes.CPAPCheck:
                case TherapyModes.CPAPCheck_CFlex:
                case TherapyModes.CPAPCheck_AFlex:
                case TherapyModes.AutoCPAP_EZ:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Method to determine if the therapy mode is an Auto SV mode.
        /// </summary>
        /// <param name="therapyMode">The therapy mode to check</param>
        /// <returns>True if the therapy mode is an Auto SV mode, False otherwise</returns>
        public static bool IsAutoSVMode(TherapyModes therapyMode)
        {
            // This set is the same as the one in IsASVMode, so the two methods currently agree for
            // every mode.
            switch (therapyMode)
            {
                case TherapyModes.ASV_Auto:
                case TherapyModes.ASV:
                case TherapyModes.ASVn:
                case TherapyModes.ASVn_Flex:
                case TherapyModes.ASVn_Auto:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Method to determine if the therapy mode is a Flex mode.
        /// </summary>
        /// <param name="therapyMode">The therapy mode to check</param>
        /// <returns>True if the therapy mode is a Flex mode, False otherwise</returns>
        public static bool IsFlexMode(TherapyModes therapyMode)
        {
            switch (therapyMode)
            {
                case TherapyModes.BiPAP_BiFlex:
                case TherapyModes.AutoCPAP_CFlex:
                case TherapyModes.AutoBiPAP_BiFlex:
                case TherapyModes.CPAP_CFlex:
                case TherapyModes.BiPAP_S_BiFlex:
                case TherapyModes.BiPAP_ST_BiFlex:
                case TherapyModes.AutoCPAP_AFlex:
                case TherapyModes.PAV_T_BiFlex:
                // The "n" bi-level variants are counted as flex modes even though their names
                // carry no Flex suffix.
                case TherapyModes.BiPAPn:
                case TherapyModes.AutoBiPAPn:
                case TherapyModes.CPAP_CFlexPlus:
                case TherapyModes.ASVn_Flex:
                case TherapyModes.AutoCPAP_Premium:
                case TherapyModes.CFlex_PREMIUM:
                case TherapyModes.AutoTrial_CFlex:
                case TherapyModes.AutoTrial_AFlex:
                case TherapyModes.CPAPCheck_CFlex:
                case TherapyModes.CPAPCheck_AFlex:
                case TherapyModes.AutoCPAP_EZ:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Method to determine if the mode is one of the auto continuous positive airway (CPAP) modes.
        /// </summary>
        /// <param name="mode">The mode to check</param>
        /// <returns>True if the mode is one of the Auto CPAP modes, False otherwise</returns>
        public static bool IsAutoCPAPMode(TherapyModes mode)
        {
            switch (mode)
            {
                case TherapyModes.AutoCPAP:
                case TherapyModes.AutoCPAP_EZ:
                case TherapyModes.AutoCPAP_AFlex:
                case TherapyModes.AutoCPAP_CFlex:
                case TherapyModes.AutoCPAP_Premium:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Method to determine if the specified mode is an AutoTrial Mode
        /// </summary>
        /// <param name="mode">The mode to check</param>
        /// <param name="modeVariant">The mode variant of the mode to check, if available.</param>
        /// <returns>True if the mode is an AutoTrial mode, False otherwise</returns>
        public static bool IsAutoTrialMode(TherapyModes mode, TherapyModeVariantFlags modeVariant)
        {
            switch (mode)
            {
                case TherapyModes.AutoTrial:
                case TherapyModes.AutoTrial_CFlex:
                case TherapyModes.AutoTrial_AFlex:
                    return true;
                // These modes count as AutoTrial under the same Auto-variant rule used by
                // IsAutoMode, so a mode can be both AutoTrial and auto at once.
                case TherapyModes.CPAP:
                case TherapyModes.CPAP_CFlex:
                case TherapyModes.CPAP_CFlexPlus:
                case TherapyModes.CFlex_PREMIUM:
                case TherapyModes.CPAPCheck:
                case TherapyModes.CPAPCheck_CFlex:
                case TherapyModes.CPAPCheck_AFlex:
                    return modeVariant == TherapyModeVariantFlags.Auto;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Method to determine if the specified mode is a CPAP Check Mode
        /// </summary>
        /// <param name="mode">The mode to check</param>
        /// <param name="modeVariant">The mode variant of the mode to check, if available.</param>
        /// <returns>True if the mode is an CPAPCheck mode, False otherwise</returns>
        public static bool IsCPAPCheckMode(TherapyModes mode, TherapyModeVariantFlags modeVariant)
        {
            switch (mode)
            {
                case TherapyModes.CPAPCheck:
                case TherapyModes.CPAPCheck_CFlex:
                case TherapyModes.CPAPCheck_AFlex:
                    // This is the complement of the auto test, so a CPAPCheck mode with the Auto
                    // variant is reported as auto or AutoTrial instead.
                    return modeVariant != TherapyModeVariantFlags.Auto;                
                default:
                    return false;
            }
        }

        /// <summary>
        /// Method to determine if the mode is one of the auto bi-level positive airway pressure (BiPAP) modes.
        /// </summary>
        /// <param name="mode">The mode to check</param>
        /// <returns>True if the mode is one of the Auto BiPAP modes, False otherwise</returns>
        public static bool IsAutoBiPAPMode(TherapyModes mode)
        {
            switch (mode)
            {
                case TherapyModes.AutoBiPAP:
                case TherapyModes.AutoBiPAP_BiFlex:
                case TherapyModes.AutoBiPAPn:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Method to determine if the mode is one of the continuous positive airway (CPAP) modes.
        /// </summary>
        /// <param name="mode">The mode to check</param>
        /// <param name="modeVariant">The mode variant of the specified mode to check, if available</param>
        /// <returns>True if the mode is one of the CPAP modes, False otherwise</returns>
        public static bool IsCPAPMode(TherapyModes mode, TherapyModeVariantFlags modeVariant)
        {
            switch (mode)
            {
                case TherapyModes.CPAP:
                case TherapyModes.CPAP_CFlex:
                case TherapyModes.CPAP_CFlexPlus:
                case TherapyModes.CFlex_PREMIUM:
                    // Of the modes it names, CPAP and AutoTrial-by-variant are mutually exclusive,
                    // because they are split on the same Auto flag.
                    return modeVariant != TherapyModeVariantFlags.Auto;
            }
            return false;
        }

        /// <summary>
        /// Method to determine if the mode is one of the bi-level positive airway pressure (BiPAP) modes.
        /// </summary>
        /// <param name="mode">The mode to check</param>
        /// <returns>True if the mode is one of the BiPAP modes, False otherwise</returns>
        public static bool IsBiPAPMode(TherapyModes mode)
        {
            switch (mode)
            {
                case TherapyModes.BiPAP:
                case TherapyModes.BiPAP_BiFlex:
                case TherapyModes.BiPAPn:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Method to determine if the mode is C-Flex.
        /// </summary>
        /// <param name="therapyMode">The therapy mode to check</param>
        /// <returns>True if the mode is C-Flex, False otherwise</returns>
        public static bool IsCFlex(TherapyModes therapyMode)
        {
            switch (therapyMode)
            {
                case TherapyModes.AutoCPAP_CFlex:
                case TherapyModes.CPAP_CFlex:
                case TherapyModes.CFlex_PREMIUM:
                case TherapyModes.AutoTrial_CFlex:
                case TherapyModes.CPAPCheck_CFlex:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Method to determine if the mode is B-Flex.
        /// </summary>
        /// <param name="therapyMode">The therapy mode to check</param>
        /// <returns>True if the mode is B-Flex, False otherwise</returns>
        public static bool IsBiFlex(TherapyModes therapyMode)
        {
            // The checks are split into groups, but the result is just whether the mode is one of
            // seven BiFlex or "n" bi-level modes.
            switch (therapyMode)
            {
                case TherapyModes.AutoBiPAP_BiFlex:
                case TherapyModes.AutoBiPAPn:
                    return true;
            }
            switch (therapyMode)
            {
                case TherapyModes.BiPAP_S_BiFlex:
                case TherapyModes.BiPAP_ST_BiFlex:
                    return true;
            }
            switch (therapyMode)
            {
                case TherapyModes.BiPAP_BiFlex:
                case TherapyModes.BiPAPn:
                    return true;
            }
            return (therapyMode == TherapyModes.PAV_T_BiFlex);
        }

        /// <summary>
        /// Method to determine if the mode is a valid mode to be displayed in the UI.
        /// </summary>
        /// <param name="modeToTest">The therapy mode to check</param>
        /// <returns>True if the mode is a valid mode to be displayed in the UI, False otherwise.</returns>
        public static bool ValidDisplayMode(TherapyModes modeToTest)
        {
            bool isValidDisplayMode = true;

            if (modeToTest == TherapyModes.ASVn)
            {
                isValidDisplayMode = false;
            }
            else if (modeToTest == TherapyModes.ASVn_Flex)
            {
                isValidDisplayMode = false;
            }
            else if (modeToTest == TherapyModes.ASVn_Auto)
            {
                isValidDisplayMode = false;
            }
            else if (modeToTest == TherapyModes.AutoBiPAPn)
            {
                isValidDisplayMode = false;
            }
            else if (modeToTest == TherapyModes.BiPAPn)
            {
                isValidDisplayMode = false;
            }
            return isValidDisplayMode;
        }

        /// <summary>
        /// Method to get the mode to be displayed in the UI corresponding to a given 
        /// therapy mode
        /// </summary>
        /// <param name="modeToGetDisplayFor">The therapy mode to get the UI mode for</param>
        /// <returns>The mode display that corresponds to the specified therapy mode.</returns>
        public static TherapyModes GetDisplayMode(TherapyModes modeToGetDisplayFor)
        {
            TherapyModes modeToDisplay = modeToGetDisplayFor;

            // Modes not listed here are returned unchanged, including modes hidden for other
            // reasons, such as AVAPS.
            switch (modeToGetDisplayFor)
            {
                case TherapyModes.ASVn:
                case TherapyModes.ASVn_Flex:
                case TherapyModes.ASVn_Auto:
                    {
                        modeToDisplay = TherapyModes.ASV;
                        break;
                    }
                case TherapyModes.AutoBiPAPn:
                    {
                        modeToDisplay = TherapyModes.AutoBiPAP;
                        break;
                    }
                case TherapyModes.BiPAPn:
                    {
                        modeToDisplay = TherapyModes.BiPAP;
                        break;
                    }
            }

            return modeToDisplay;
        }

        /// <summary>
        /// Method to determine if the mode is one of the AVAPS modes.
        /// </summary>
        /// <param name="therapyMode">The mode to check</param>
        /// <returns>True if the mode is one of the AVAPS modes, False otherwise</returns>
        public static bool IsAVAPSMode(TherapyModes therapyMode)
        {
            if ((therapyMode != TherapyModes.AVAPS_AE) &&
                (therapyMode != TherapyModes.BiPAP_PC_AVAPS) &&
                (therapyMode != TherapyModes.BiPAP_S_AVAPS) &&
                (therapyMode != TherapyModes.BiPAP_ST_AVAPS) &&
                (therapyMode != TherapyModes.BiPAP_T_AVAPS) &&
                (therapyMode != TherapyModes.AVAPS_Auto))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Method to get all the valid Display Modes and their descriptions.
        /// </summary>
        /// <returns>List of therapy modes and their descriptions that are valid display modes.</returns>
        public static IList<GenericListItem> GetValidDisplayModes()
        {
            // Get all the enum values for TherapyModes
            Array modes = Enum.GetValues(typeof(TherapyModes));

            // Create a list to store all the therapy modes and their descriptions.
            List<GenericListItem> modeList = new List<GenericListItem>();

            // Iterate through all the valid modes
            foreach (TherapyModes currentMode in modes)
            {
                // Validate that the mode should be added to the list
                if ((currentMode != TherapyModes.ProductCheck) &&
                    !IsAVAPSMode(currentMode) && 
                    (ValidDisplayMode(currentMode)))
                {
                    switch (currentMode)
                    {
                        // The items are added in the enum's value order, as given by
                        // Enum.GetValues, not in the order of these case labels.
                        case TherapyModes.CPAP:
                        case TherapyModes.AutoCPAP:
                        case TherapyModes.BiPAP:
                        case TherapyModes.BiPAP_BiFlex:
                        case TherapyModes.AutoBiPAP:
                        case TherapyModes.AutoCPAP_CFlex:
                        case TherapyModes.AutoBiPAP_BiFlex:
                        case TherapyModes.CPAP_CFlex:
                        case TherapyModes.BiPAP_S:
                        case TherapyModes.BiPAP_ST:
                        case TherapyModes.BiPAP_T:
                        case TherapyModes.AutoCPAP_AFlex:
                        case TherapyModes.ASV:
                        case TherapyModes.PAV_T:
                        case TherapyModes.PAV_T_BiFlex:
                        case TherapyModes.CPAP_CFlexPlus:
                        case TherapyModes.AutoCPAP_Premium:
                        case TherapyModes.CFlex_PREMIUM:
                        case TherapyModes.AutoTrial:
                        case TherapyModes.AutoTrial_CFlex:
                        case TherapyModes.AutoTrial_AFlex:
                        case TherapyModes.CPAPCheck:
                        case TherapyModes.CPAPCheck_CFlex:
                        case TherapyModes.CPAPCheck_AFlex:
                            {
                                // Add mode and description to the list
                                modeList.Add(new GenericListItem((int)currentMode, GetTherapyModeDescription(currentMode)));
                            }
                            break;
                    } // end switch (currentMode )                    
                }
            }

            return modeList;
        }

        /// <summary>
        /// Method to determine if the therapy mode is sleep mode.
        /// </summary>
        /// <param name="therapyModes">The therapy mode to check</param>
        /// <returns>TRUE if the current therapy mode is sleep mode</returns>
        public static bool IsSleepMode( TherapyModes therapyModes )
        {
            switch ( therapyModes )
            {
                // The trailing numbers record the enum values in use. If a value changes in
                // TherapyModes, these notes become stale, but the switch still matches correctly.
                case TherapyModes.CPAP:                  // 1
                case TherapyModes.AutoCPAP:              // 2
                case TherapyModes.BiPAP:                 // 3
                case TherapyModes.BiPAP_BiFlex:          // 5
                case TherapyModes.AutoBiPAP:             // 6
                case TherapyModes.AutoCPAP_CFlex:        // 7
                case TherapyModes.AutoBiPAP_BiFlex:      // 8
                case TherapyModes.CPAP_CFlex:            // 9
                case TherapyModes.AutoCPAP_AFlex:        // 22
                case TherapyModes.BiPAPn:                // 31
                case TherapyModes.AutoBiPAPn:            // 32
                case TherapyModes.CPAP_CFlexPlus:        // 33
                // The ESCD modes and VPAP count as sleep modes, yet none of the other groupings in
                // this class include them.
                case TherapyModes.CPAP_ESCD:             // 37
                case TherapyModes.ST_CPAP_ESCD:          // 38
                case TherapyModes.CFlex_ESCD:            // 39
                case TherapyModes.ST_CFlex_ESCD:         // 40
                case TherapyModes.AutoCPAP_Premium:      // 41
                case TherapyModes.CFlex_PREMIUM:         // 42
                case TherapyModes.AutoTrial:             // 43
                case TherapyModes.AutoTrial_CFlex:       // 44
                case TherapyModes.AutoTrial_AFlex:       // 45
                case TherapyModes.CPAPCheck:             // 46
                case TherapyModes.CPAPCheck_CFlex:       // 47
                case TherapyModes.CPAPCheck_AFlex:       // 48
                case TherapyModes.AutoCPAP_EZ:           // 50
                case TherapyModes.VPAP:                  // 51
                    return true;

                default:
                    return false;
            }
        }
    } // !MODULE TherapyModeUtilities
} // !Zentevik.Obtedex.TherapyDataContainers.DataParsing.Common
