/*
 * Carries a factory's answer: the drawn graph (a Line or a CrossLine from the factories), the
 * mechanism type, which is unknown until set, and a direction in degrees.
 */
using OBREREN.Models;

namespace OBREREN.FocalMechanism.Model
{
    /// <summary>
    /// 震源机制解的计算结果模型
    /// </summary>
    public class ComputationResult
    {
        public ComputationResult()
        {
            FocalType = FocalMechanismType.unknown;
        }
        /// <summary>
        /// 图形显示
        /// </summary>
        public Graph graph { get; set; }
        public FocalMechanismType FocalType { get; set; }
        public double Direction { get; set; }
    }
}
