/*
 * Pairs an instrument type with its scene object.
 */
using UnityEngine;

namespace OperateNowHospital
{
    [System.Serializable]
    public class InstumentInfo
    {
        public InstrumentType type;
        public GameObject body;
    }
}
