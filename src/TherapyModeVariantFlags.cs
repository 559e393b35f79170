using System;

namespace Zentevik.Obtedex.TherapyDataContainers
{
    /// <summary>
    /// Variants of a therapy mode. Auto marks a single-pressure mode that runs as an auto mode.
    /// </summary>
    [Flags]
    public enum TherapyModeVariantFlags
    {
        /// <summary>
        /// No variant.
        /// </summary>
        None = 0,

        /// <summary>
        /// The mode runs as an auto mode.
        /// </summary>
        Auto = 1
    }
}
