/*
 * Lists four focal mechanism kinds, numbered 0 to 3, with unknown last.
 */
namespace OBREREN.Models
{
    public enum FocalMechanismType
    {
        strikeSlip = 0, dipSlip = 1, tensile = 2, unknown = 3
    }
}
