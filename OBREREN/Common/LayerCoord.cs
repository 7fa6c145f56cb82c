/*
 * Declares LayerCoord, a CoordBase with nothing added.
 */
namespace OBREREN.Common
{
    public class LayerCoord: CoordBase{
    }
}
