namespace Zentevik.Obtedex.TherapyDataContainers
{
    /// <summary>
    /// The therapy modes that a device reports. The values are the ones in use on the devices, and
    /// the display list comes in this value order.
    /// </summary>
    public enum TherapyModes
    {
        ProductCheck = 0,
        CPAP = 1,
        AutoCPAP = 2,
        BiPAP = 3,
        CPAP_Vent = 4,
        BiPAP_BiFlex = 5,
        AutoBiPAP = 6,
        AutoCPAP_CFlex = 7,
        AutoBiPAP_BiFlex = 8,
        CPAP_CFlex = 9,
        BiPAP_S = 10,
        BiPAP_ST = 11,
        BiPAP_T = 12,
        BiPAP_S_BiFlex = 13,
        BiPAP_ST_BiFlex = 14,
        BiPAP_PC = 15,
        BiPAP_S_AVAPS = 16,
        BiPAP_ST_AVAPS = 17,
        BiPAP_T_AVAPS = 18,
        BiPAP_PC_AVAPS = 19,
        AVAPS_AE = 20,
        BiPAP_Vent = 21,
        AutoCPAP_AFlex = 22,
        ASV = 23,
        PAV_T = 24,
        PAV_T_BiFlex = 25,
        PAV_A = 26,
        ASVn = 27,
        ASVn_Flex = 28,
        ASVn_Auto = 29,
        ASV_Auto = 30,
        BiPAPn = 31,
        AutoBiPAPn = 32,
        CPAP_CFlexPlus = 33,
        AVAPS_Auto = 34,
        CPAP_ESCD = 37,
        ST_CPAP_ESCD = 38,
        CFlex_ESCD = 39,
        ST_CFlex_ESCD = 40,
        AutoCPAP_Premium = 41,
        CFlex_PREMIUM = 42,
        AutoTrial = 43,
        AutoTrial_CFlex = 44,
        AutoTrial_AFlex = 45,
        CPAPCheck = 46,
        CPAPCheck_CFlex = 47,
        CPAPCheck_AFlex = 48,
        AutoCPAP_EZ = 50,
        VPAP = 51
    }
}
