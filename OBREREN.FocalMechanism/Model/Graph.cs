/*
 * Empty base type, so Line, CrossLine and Polygon share one result slot.
 */
namespace OBREREN.FocalMechanism.Model
{
    public class Graph
    {

    }
}
