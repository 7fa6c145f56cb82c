namespace OBREREN.Models
{
    /// <summary>
    /// Explicit numbers keep each type's value fixed if members are reordered.
    /// </summary>
    public enum FocalMechanismType
    {
        strikeSlip = 0, dipSlip = 1, tensile = 2, unknown = 3,
        // Other names of the members above, as the focal mechanism part calls them.
        FMC_FAULT_TYPE_STRIKE_SLIP = strikeSlip, FMC_FAULT_TYPE_DIP_SLIP = dipSlip, FMC_FAULT_TYPE_UNKNOWN = unknown,
        StrikeSlip = strikeSlip, DipSlip = dipSlip, Tensile = tensile, Generalized = unknown
    }
}
