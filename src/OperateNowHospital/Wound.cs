/*
 * Tracks one wound from Fresh through Healing and Finalized to Completed. Init starts the healing,
 * each Operate counts one instrument step until the type's list is used up, and Finalize places
 * the patch and announces the healed wound. Reset puts it back to Fresh.
 */
using System;
using UnityEngine;

namespace OperateNowHospital
{
    /// <summary>
    /// One wound on the body. Its steps are the instruments listed for its type in
    /// GameController.instrumentsByWound.
    /// </summary>
    public class Wound : MonoBehaviour
    {
        public static event Action<Wound> OnWoundHealed;

        public BodySubPart bodySubPart;
        public WoundType woundType;

        [SerializeField]
        GameObject indicator;
        [SerializeField]
        GameObject patch;

        WoundState state = WoundState.Fresh;
        int progress;

        public void Reset()
        {
            state = WoundState.Fresh;
            progress = 0;
            // Reset hides the patch but leaves the indicator as it was.
            patch.SetActive(false);
        }

        public void Init()
        {
            state = WoundState.Healing;
        }

        public bool IsInited()
        {
            // True for every state but Fresh, Completed included.
            return state != WoundState.Fresh;
        }

        /// <summary>
        /// True while the wound is being operated on.
        /// </summary>
        public bool IsHealing()
        {
            return state == WoundState.Healing;
        }

        public bool IsFinalized()
        {
            return state == WoundState.Finalized;
        }

        public int GetProgress()
        {
            return progress;
        }

        public void Operate()
        {
            progress++;
            // With a two-instrument list, the second Operate brings progress to 2 and sets
            // Finalized; Operate does not check the state.
            if (progress >= GameController.instrumentsByWound[woundType].Count)
            {
                state = WoundState.Finalized;
            }
        }

        public void Finalize(GameObject patchPoint)
        {
            patch.transform.position = patchPoint.transform.position;
            patch.SetActive(true);
            // Completed, not Finalized, is the end state, so IsFinalized returns false from here
            // on.
            state = WoundState.Completed;
            // Raised after the patch is shown and the state is set, so handlers see a completed
            // wound.
            OnWoundHealed?.Invoke(this);
        }

        public Vector3 GetPosition()
        {
            return transform.position;
        }

        public void ShowIndicator(bool show)
        {
            indicator.SetActive(show);
        }
    }
}
