using System;
using UnityEngine;
namespace Dungeon {
    [Serializable]
    /// <summary>
    /// 不同区域类型的概率
    /// </summary>
    public class OpenAreaProbability {
        /// <summary>
        /// Selects which probability model the weights use.
        /// </summary>
        public PROBABILITY_MODE probabilityMode;  //概率模型
        /// <summary>
        /// Weights for open normal areas and tunnels.
        /// </summary>
        public int OpenNormal;  //开放普通区域
        public int Tunnel;  //隧道
    }

    /// <summary>
    /// 区域数据
    /// </summary>
    [Serializable]
    public class OpenAreaData {
        /// <summary>
        /// Total number of open areas.
        /// </summary>
        public int allNumber;   //区域总数
        public int NormalOpenAreaNumber;    //LightOpenArea
        public int TunnelAreaNumber;    //隧道

    }

    /// <summary>
    /// 区域数据
    /// </summary>
    [Serializable]
    public class CloseAreaData {
        public int normalCloseAreaNumber;
        public int bigCloseAreaNumber;
        /// <summary>
        /// Total number of closed areas.
        /// </summary>
        public int allNumber;   //区域总数
    }

}
