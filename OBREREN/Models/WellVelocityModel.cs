/*
 * Names the well whose velocity model is used and holds that model's layer list. _vmList has no
 * initializer, so VmList is null until it is assigned.
 */
using System.Collections.Generic;

namespace OBREREN.Models
{
    public class WellVelocityModel
    {
        private string _useWellName;
        /// <summary>
        /// 使用哪口井的速度模型
        /// </summary>
        public string UseWellName
        {
            get { return _useWellName; }
            set { _useWellName = value; }
        }

        private List<VelModel> _vmList;
        /// <summary>
        /// 速度模型列表
        /// </summary>
        public List<VelModel> VmList
        {
            get { return _vmList; }
            set { _vmList = value; }
        }
    }
}
