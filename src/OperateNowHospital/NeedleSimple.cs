using UnityEngine;

namespace OperateNowHospital
{
    /// <summary>
    /// The needle's stitch: each step done shows one more stitch.
    /// </summary>
    public class NeedleSimple : MonoBehaviour
    {
        public GameObject[] stitches;
        int steps;

        public void Process(int count)
        {
            steps += count;
            for (int i = 0; i < stitches.Length; i++)
            {
                stitches[i].SetActive(i < steps);
            }
        }

        public void Reset()
        {
            steps = 0;
            Process(0);
        }
    }
}
