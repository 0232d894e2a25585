/*
 * Runs one operation session: it picks which wounds are active, moves the camera and GUI through
 * three states (Base for the whole body, OnPart for one body sub part, OnWound for one wound),
 * counts down the timer and turns vertical swipes into instrument uses on the selected wound.
 * Input arrives from GameGUI events and Wound.OnWoundHealed, which are subscribed in Awake and
 * removed in OnDestroy, and from mouse clicks read in Update. A heal returns the view to OnPart,
 * and an empty active list wins the session. Time running out, or lifesCount reaching zero after
 * wrong swipes, loses it. instrumentsByWound, indexed by wound progress, judges each swipe and
 * limits the tutorial buttons.
 */
using DG.Tweening;
using GameCore;
using GameCore.Shop;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace OperateNowHospital
{
    public class GameController : MonoBehaviour
    {
        /// <summary>
        /// GenerateGame looks up every wound's bodySubPart in this map with the indexer, so a wound
        /// whose sub part has no entry here makes generation throw KeyNotFoundException.
        /// </summary>
        public static Dictionary<BodySubPart, BodyPart> subPartsByParts = new Dictionary<BodySubPart, BodyPart>()
        {
            { BodySubPart.Ankle, BodyPart.Leg},
            { BodySubPart.Torso, BodyPart.Torso},
            { BodySubPart.Knee, BodyPart.Leg},
            { BodySubPart.Shoulder, BodyPart.Hand},
            { BodySubPart.Forearm, BodyPart.Hand},
            { BodySubPart.Hip, BodyPart.Leg},
            { BodySubPart.Calf, BodyPart.Leg},
        };

        /// <summary>
        /// Each list is the required order of instruments for that wound type, indexed by the
        /// wound's GetProgress(). For example, a Cut at progress 1 expects StickRed. Gangrene lists
        /// Forceps three times, so one instrument can be correct at several steps.
        /// </summary>
        public static Dictionary<WoundType, List<InstrumentType>> instrumentsByWound = new Dictionary<WoundType, List<InstrumentType>>()
        {
            { WoundType.Scratch, new List<InstrumentType> { InstrumentType.Needle, InstrumentType.StickRed, InstrumentType.Bondage} },
            { WoundType.Break, new List<InstrumentType> { InstrumentType.HandYellow ,InstrumentType.Forceps, InstrumentType.StickRed, InstrumentType.Bondage} },
            { WoundType.Cut, new List<InstrumentType> { InstrumentType.Forceps, InstrumentType.StickRed, InstrumentType.Patch} },
            { WoundType.PainfulInjection, new List<InstrumentType> { InstrumentType.Syringe, InstrumentType.StickBlue ,InstrumentType.Patch} },
            { WoundType.Burns, new List<InstrumentType> {InstrumentType.Ice ,InstrumentType.HandWhite, InstrumentType.Forceps, InstrumentType.Bondage} },
            { WoundType.Gangrene, new List<InstrumentType> {InstrumentType.HandGreen, InstrumentType.Forceps, InstrumentType.HandWhite, InstrumentType.Forceps, InstrumentType.HandBlue, InstrumentType.Forceps, InstrumentType.Bondage} },
        };

        /// <summary>
        /// Tag of the collider that ColliderFinder looks for under the mouse, both to pick a wound
        /// in OnPart and to check during a swipe that the pointer touched the current wound.
        /// </summary>
        public const string pulsePointTag = "WoundPulsePoint";
        /// <summary>
        /// Tag of the colliders the player taps in OnWound once the wound reports IsFinalized.
        /// </summary>
        public const string patchPointTag = "PatchPoint";

        [SerializeField]
        Transform instrumentsRoot;
        /// <summary>
        /// Captured in Start before any tween moves instrumentsRoot. Every swipe animation ends by
        /// putting the instruments back here.
        /// </summary>
        Vector3 instrumentsStartPos;

        [Header("Game options")]
        [SerializeField]
        float sessionTime = 60;
        [SerializeField]
        List<int> woundsCountByDifficulty = new List<int>();

        /// <summary>
        /// Filled once in Awake from the children. The tutorial levels pick wounds by position in
        /// this list, so the child order matters.
        /// </summary>
        List<Wound> wounds = new List<Wound>();
        /// <summary>
        /// Wounds chosen for this session. Healed wounds are removed, and an empty list means the
        /// session is won.
        /// </summary>
        List<Wound> activeWounds = new List<Wound>();
        List<WoundsPoint> woundPoints = new List<WoundsPoint>();
        
        /// <summary>
        /// None means the camera is in the base view with no sub part chosen.
        /// </summary>
        BodySubPart currentSubPart = BodySubPart.None;
        InstrumentType currentInstrument;

        /// <summary>
        /// Decides what a mouse click in Update does and whether ProcessSwipe reacts at all.
        /// </summary>
        OperationState currentState;
        Wound currentWound;
        CameraMover camMover;

        float currTime;
        int levelNum = 1;
        /// <summary>
        /// Each wrong swipe subtracts one, and the GUI shows 3 - lifesCount as lost lives. Reaching
        /// zero loses the session.
        /// </summary>
        int lifesCount = 3;
        [SerializeField]
        List<InstumentInfo> instruments = new List<InstumentInfo>();

        #region Swipe
        /// <summary>
        /// Tutorial mode skips instrument stock checks and disables every instrument button except
        /// the one expected next.
        /// </summary>
        bool isTutor;
        /// <summary>
        /// Once set, Update returns at its start, so the timer, clicks and swipes all stop.
        /// </summary>
        bool isFinished;
        /// <summary>
        /// True from a press on a healing wound until release or until a swipe is counted.
        /// </summary>
        bool isOn;
        float dy;
        [SerializeField]
        float swipeDistance = 15;
        /// <summary>
        /// Set when the pointer passed over the current wound's pulse point during this press. A
        /// swipe without it is used up with no effect.
        /// </summary>
        bool woundChecked;
        float mouseCurrY;
        float mousePrevY;
        /// <summary>
        /// Cooldown in seconds after each counted swipe, during which further swipes are ignored.
        /// </summary>
        float timeSwipeInterval = 1;
        float timeSwipe;
        #endregion

        private void Awake()
        {
            // CameraMover must sit on the same GameObject as this controller.
            camMover = GetComponent<CameraMover>();

            // These GUI and Wound events are static, so each subscription here is removed in
            // OnDestroy to keep them from calling a destroyed controller.
            GameGUI.OnActivateInstrument += ActivateInstrument;
            GameGUI.OnSelectWound += SelectWound;
            GameGUI.OnZoom += OnZoomInOut;
            GameGUI.OnUseBonus += OnUseBonus;

            wounds = GetComponentsInChildren<Wound>().ToList();
            woundPoints = FindObjectsOfType<WoundsPoint>().ToList();

            Wound.OnWoundHealed += OnWoundHealed;

            // Resets the time scale, which scales the Time.deltaTime that drives the countdown and
            // swipe cooldown.
            Time.timeScale = 1;
        }

        private void Start()
        {
            // Read before GenerateGame, which shows the level and uses it to choose the tutorial
            // wounds.
            levelNum = PlayerPrefs.GetInt("CurrLevel", 1);
            // Saved before DeactivateInstruments or any swipe can move the instruments.
            instrumentsStartPos = instrumentsRoot.position;
            DeactivateInstruments();
            GenerateGame();

            // Starts in the base view, showing camera points for every sub part that has an active
            // wound.
            OnZoomInOut(false);
        }

        private void OnDestroy()
        {
            GameGUI.OnZoom -= OnZoomInOut;
            GameGUI.OnActivateInstrument -= ActivateInstrument;
            GameGUI.OnSelectWound -= SelectWound;
            GameGUI.OnUseBonus -= OnUseBonus;
            Wound.OnWoundHealed -= OnWoundHealed;
        }

        /// <summary>
        /// The index is ignored: every bonus adds 20 seconds.
        /// </summary>
        void OnUseBonus(int index)
        {
            currTime += 20;
        }

        void GenerateGame()
        {
            currTime = sessionTime;            
            lifesCount = 3;
            GameGUI.instance.SetLoseLifes(0);
            GameGUI.instance.SetGameLevel(levelNum.ToString());

            isTutor = PlayerPrefs.GetInt("IsTutor", 0) == 1;

            int diffIndex = PlayerPrefs.GetInt("GameDifficulty", 0);
            // An out-of-range difficulty is only logged. The index is not clamped, and the
            // non-tutorial branch below still reads woundsCountByDifficulty with it.
            if (diffIndex > woundsCountByDifficulty.Count - 1)
            {
                Debug.LogError("Wrong difficulty!");
            }

            // Generate wounds
            activeWounds.Clear();
            // Every wound is switched on and reset first, so nothing from an earlier state carries
            // into the selection.
            foreach (var wound in wounds)
            {
                wound.gameObject.SetActive(true);
                wound.Reset();
            }
            // Tutorial levels 1 and 2 use fixed wounds by position in wounds, which needs at least
            // 29 of them. A tutorial at level 3 or higher falls through to random generation.
            if (isTutor && levelNum < 3)
            {
                if (levelNum == 1)
                {
                    activeWounds.Add(wounds[2]);
                    activeWounds.Add(wounds[5]);
                    activeWounds.Add(wounds[28]);
                }
                else if (levelNum == 2)
                {
                    activeWounds.Add(wounds[9]);
                    activeWounds.Add(wounds[16]);
                    activeWounds.Add(wounds[27]);
                }
            }
            else
            {
                // For each BodyPart, up to the difficulty count of wounds is drawn at random from
                // those whose sub part maps to it. After each pick, other candidates with the same
                // sub part and wound type are dropped, so a sub part never holds two active wounds
                // of one type. SelectWound(int) relies on that. For example, with a count of 2 and
                // Leg candidates {Knee Cut, Knee Cut, Calf Burns}, picking a Knee Cut removes the
                // other, leaving Calf Burns. The loop stops early when the candidates run out.
                foreach (BodyPart part in System.Enum.GetValues(typeof(BodyPart)))
                {
                    var woundsForGenerate = wounds.FindAll(x => subPartsByParts[x.bodySubPart] == part);

                    for (int i = 0; i < woundsCountByDifficulty[diffIndex]; i++)
                    {
                        if (woundsForGenerate.Count == 0)
                        {
                            break;
                        }
                        Wound newWound = woundsForGenerate[Random.Range(0, woundsForGenerate.Count)];
                        activeWounds.Add(newWound);
                        woundsForGenerate.Remove(newWound);
                        woundsForGenerate.RemoveAll(x => x.bodySubPart == newWound.bodySubPart && x.woundType == newWound.woundType);
                    }
                }
            }
            // Only the chosen wounds stay visible.
            foreach (var wound in wounds)
            {
                wound.gameObject.SetActive(activeWounds.Contains(wound));
            }
            // The tutorial panel is shown up to level 6, though fixed wounds are used only on
            // levels 1 and 2.
            if (isTutor && levelNum <= 6)
            {
                GameGUI.instance.ShowTutor();
            }
        }

        /// <summary>
        /// Reacts only when the healed wound is the selected one. The view goes back to OnPart on
        /// the same sub part. Remaining active wounds that SelectWound had hidden are shown again,
        /// and SelectBodySubPart rebuilds the wound buttons without the healed one. When none
        /// remain, GameManager.Win receives the time left.
        /// </summary>
        void OnWoundHealed(Wound wound)
        {
            if (currentWound == wound)
            {
                DeactivateInstruments();
                currentWound = null;

                currentState = OperationState.OnPart;
                GameGUI.instance.HideInstrumentsPanel();
                if (activeWounds.Contains(wound))
                {
                    activeWounds.Remove(wound);
                }
                foreach (var wd in activeWounds)
                {
                    wd.gameObject.SetActive(true);
                }
                SelectBodySubPart(currentSubPart);
                if (activeWounds.Count == 0)
                {
                    FindObjectOfType<GameManager>().Win(currTime);
                    isFinished = true;
                }
            }
        }

        /// <summary>
        /// Finds the instrument expected at the wound's current progress and disables every other
        /// button. For example, Burns at progress 2 leaves only Forceps.
        /// </summary>
        void CheckTutor()
        {
            if(!isTutor || currentWound == null || !currentWound.IsHealing())
            {
                return;
            }
            InstrumentType instTypeForCurrProgress = instrumentsByWound[currentWound.woundType][currentWound.GetProgress()];
            GameGUI.instance.DeactivateInstrumentsButtonExceptType(instTypeForCurrProgress);
        }

        /// <summary>
        /// With false, this returns to the base view: it clears the sub part and hides the panels,
        /// indicators and instruments. With true and no sub part chosen, it zooms to a random
        /// active WoundsPoint, and if none is active it returns before hiding the camera points. It
        /// then shows the active wounds with their indicators.
        /// </summary>
        public void OnZoomInOut(bool zoom)
        {
            if (!zoom)
            {
                camMover.ShowPoints(activeWounds.Select(x => x.bodySubPart).ToList());
                camMover.MoveToBasePoint();
                currentSubPart = BodySubPart.None;
                currentState = OperationState.Base;
                GameGUI.instance.ShowZoomBtn(false);
                GameGUI.instance.ShowUnZoomBtn(true);
                GameGUI.instance.HideWoundsPanel();
                GameGUI.instance.HideInstrumentsPanel();
                foreach (var wound in wounds)
                {
                    if (wound.gameObject.activeSelf)
                    {
                        wound.ShowIndicator(false);
                    }
                }
                DeactivateInstruments();
            }
            else
            {
                if (currentSubPart == BodySubPart.None)
                {
                    var points = woundPoints.FindAll(x => x.isActive);
                    if (points.Count == 0)
                    {
                        return;
                    }
                    WoundsPoint randomPoint = points[Random.Range(0, points.Count)];
                    camMover.MoveToPoint(randomPoint.GetParent());
                    SelectBodySubPart(randomPoint.bodySubPart);
                }
                camMover.HidePoints();
                foreach (var wound in activeWounds)
                {
                    wound.gameObject.SetActive(true);
                }
                foreach (var wound in wounds)
                {
                    if (wound.gameObject.activeSelf)
                    {
                        wound.ShowIndicator(true);
                    }
                }
            }
        }

        /// <summary>
        /// The GUI index is cast straight to WoundType. The wound is found by type plus current sub
        /// part, which is unique because of how GenerateGame picks wounds.
        /// </summary>
        void SelectWound(int index)
        {
            if (currentState != OperationState.OnPart || currentSubPart == BodySubPart.None || activeWounds.Count == 0)
            {
                return;
            }
            WoundType woundType = (WoundType)index;
            Wound foundWound = activeWounds.Find(x => x.woundType == woundType && x.bodySubPart == currentSubPart);
            if(foundWound == null)
            {
                Debug.LogError("Can not find apropriate wound!");
                return;
            }
            SelectWound(foundWound);
        }

        /// <summary>
        /// Init runs only on the first selection of a wound. Every other active wound is hidden so
        /// that only this one can be touched. The camera then focuses on it, and in the tutorial
        /// CheckTutor limits the buttons.
        /// </summary>
        void SelectWound(Wound wound)
        {
            currentWound = wound;
            GameGUI.instance.ShowInstrumentButtonsByWound(currentWound.woundType);
            GameGUI.instance.HideWoundsPanel();
            if (!currentWound.IsInited())
            {
                currentWound.Init();
            }
            currentState = OperationState.OnWound;
            foreach (var wd in activeWounds)
            {
                wd.gameObject.SetActive(wd == currentWound);
            }
            camMover.FocusTo(currentWound.GetPosition());
            CheckTutor();
        }

        /// <summary>
        /// The wound buttons list the types of the active wounds on this sub part, and the state
        /// becomes OnPart.
        /// </summary>
        void SelectBodySubPart(BodySubPart subPart)
        {
            GameGUI.instance.ShowZoomBtn(true);
            GameGUI.instance.ShowUnZoomBtn(false);
            GameGUI.instance.ShowWoundsButton(activeWounds.FindAll(x => x.bodySubPart == subPart).Select(a => a.woundType).ToList());
            currentSubPart = subPart;
            camMover.MoveToPoint(currentSubPart);
            currentState = OperationState.OnPart;
        }

        /// <summary>
        /// A needle that was in use is reset before it is switched away, including when the needle
        /// itself is chosen again.
        /// </summary>
        void ActivateInstrument(int index)
        {
            if (currentInstrument == InstrumentType.Needle)
            {
                var needleInfo = instruments.Find(x => x.type == InstrumentType.Needle);
                needleInfo.body.GetComponent<NeedleSimple>().Reset();
            }
            DeactivateInstruments();

            // The index is cast to InstrumentType. If no InstumentInfo has that type, nothing is
            // shown but currentInstrument still changes.
            currentInstrument = (InstrumentType)index;
            var instrInfo = instruments.Find(x => x.type == currentInstrument);
            if(instrInfo != null)
            {
                instrInfo.body.SetActive(true);
            }
        }

        void DeactivateInstruments()
        {
            currentInstrument = InstrumentType.None;
            foreach(var instr in instruments)
            {
                instr.body.SetActive(false);
            }
        }

        void Update()
        {
            if (isFinished)
            {
                return;
            }
            // The countdown runs in every state, and at zero it calls Lose once and stops.
            currTime -= Time.deltaTime;
            if (currTime <= 0)
            {
                FindObjectOfType<GameManager>().Lose();
                currTime = 0;
                isFinished = true;
                return;
            }
            // For example, currTime 75.4 gives min 1 and sec 15, shown as "1:15".
            int min = (int)(currTime / 60);
            int sec = (int)(currTime % 60);
            GameGUI.instance.SetGameTime(string.Format("{0}:{1}", min.ToString("0"), sec.ToString("00")));


            // Клик мыши
            if (Input.GetMouseButtonDown(0))
            {
                switch (currentState)
                {
                    // Выбор частей тела
                    case OperationState.Base:
                        WoundsPoint subPart = Utils.ColliderFinder.FindCollidedControl<WoundsPoint>(Input.mousePosition);
                        if (subPart != null)
                        {
                            SelectBodySubPart(subPart.bodySubPart);
                            OnZoomInOut(true);
                        }
                        break;
                    // Выбор ран на части тела
                    case OperationState.OnPart:
                        GameObject pulsePoint = Utils.ColliderFinder.FindCollidedObjectByTag(Input.mousePosition, pulsePointTag);
                        if (pulsePoint != null)
                        {
                            Wound wound = pulsePoint.GetComponentInParent<Wound>();
                            if (wound == null)
                            {
                                Debug.LogError("Wound point corrupted!");
                            }
                            SelectWound(wound);
                        }
                        break;
                    // Тапн по точкам для патча
                    case OperationState.OnWound:
                        // Patch taps count only after the wound reports finalized. Any tap in this
                        // state hides the instruments, even one that misses every patch point.
                        if (currentWound != null && currentWound.IsFinalized())
                        {
                            GameObject patchPoint = Utils.ColliderFinder.FindCollidedObjectByTag(Input.mousePosition, patchPointTag);
                            DeactivateInstruments();
                            if (patchPoint != null)
                            {
                                currentWound.Finalize(patchPoint);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            // Runs every frame after click handling, so a press has already been seen by the state
            // switch above.
            ProcessSwipe();
        }

        /// <summary>
        /// Returns whether the current instrument may be used. In the tutorial, and for StickBlue,
        /// StickRed and Ice, no stock is needed. Other instruments are matched to a shop item by
        /// name equal to the enum name, and the stock kept in PlayerPrefs under varHasItem is
        /// decremented. For example, a stock of 2 becomes 1 and returns true, while a stock of 0
        /// returns false. Without an ItemManager or its items, it returns true.
        /// </summary>
        public bool SpentInstrument()
        {
            if(isTutor)
            {
                return true;
            }
            if(currentInstrument == InstrumentType.StickBlue || currentInstrument == InstrumentType.StickRed || currentInstrument == InstrumentType.Ice)
            {
                return true;
            }

            if (ItemManager.Instance != null && ItemManager.Instance.items != null)
            {
                var item = ItemManager.Instance.items.Find(x => x.name == currentInstrument.ToString());
                if (item == null)
                {
                    Debug.LogError("Can not find instrument: " + currentInstrument.ToString());
                    return false;
                }
                var itemCount = PlayerPrefs.GetInt(item.varHasItem);
                if (itemCount > 0)
                {
                    PlayerPrefs.SetInt(item.varHasItem, --itemCount);
                    GameGUI.instance.UpdateInstrumentsCount();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The cooldown ticks every frame. Swipes are tracked only on a healing wound with an
        /// instrument out.
        /// </summary>
        void ProcessSwipe()
        {
            if(timeSwipe > 0)
            {
                timeSwipe -= Time.deltaTime;
            }

            if (currentState == OperationState.OnWound && currentInstrument != InstrumentType.None
                && currentWound != null && currentWound.IsHealing())
            {
                // mouse...
                if (Input.GetMouseButtonDown(0))
                {
                    isOn = true;
                    dy = 0;
                    mouseCurrY = Input.mousePosition.y;
                    mousePrevY = mouseCurrY;
                    woundChecked = false;
                }
                if (Input.GetMouseButtonUp(0))
                {
                    isOn = false;
                    dy = 0;
                }
                else if (isOn)
                {
                    if (!woundChecked)
                    {
                        GameObject pulsePoint = Utils.ColliderFinder.FindCollidedObjectByTag(Input.mousePosition, pulsePointTag);
                        if (pulsePoint != null && pulsePoint.GetComponentInParent<Wound>() == currentWound)
                        {
                            woundChecked = true;
                        }
                    }

                    // dy is the change since the previous frame, not since the press. A swipe
                    // therefore needs more than swipeDistance pixels in one frame, for example 20
                    // pixels against the default 15.
                    mousePrevY = mouseCurrY;
                    mouseCurrY = Input.mousePosition.y;
                    dy = (mouseCurrY - mousePrevY);
                    if (Mathf.Abs(dy) > swipeDistance && timeSwipe <= 0)
                    {
                        isOn = false;
                        timeSwipe = timeSwipeInterval;
                        if (woundChecked)
                        {
                            woundChecked = false;
                            // SpentInstrument runs first, so stock is used up even when the
                            // instrument is wrong for this step. If it returns false, the
                            // comparison is not evaluated and the swipe counts as wrong.
                            if (!SpentInstrument() || currentInstrument != instrumentsByWound[currentWound.woundType][currentWound.GetProgress()])
                            {
                                lifesCount--;
                                GameGUI.instance.SetLoseLifes(3 - lifesCount);
                                // Shakes the instruments by turning them 20 degrees about the y
                                // axis for three half-second loops, then restores the saved
                                // rotation. The return skips Operate.
                                var rotQuat = instrumentsRoot.localRotation;
                                var rot = rotQuat.eulerAngles;
                                instrumentsRoot.DOLocalRotate(rot + Vector3.down * 20, .5f).SetLoops(3).OnComplete(() =>
                                {
                                    instrumentsRoot.localRotation = rotQuat;
                                });
                                if(lifesCount == 0)
                                {
                                    FindObjectOfType<GameManager>().Lose();
                                    isFinished = true;
                                }
                                return;
                            }

                            // The instruments always come back to where they stood at Start, even
                            // when an earlier swipe's tween still holds them at the wound.
                            var startPos = instrumentsStartPos;
                            var pos = currentWound.GetPosition();
                            
                            // Special animation for some instruments
                            if (currentInstrument == InstrumentType.Syringe)
                            {
                                var instrInfo = instruments.Find(x => x.type == InstrumentType.Syringe);
                                var animator = instrInfo.body.GetComponent<Animator>();
                                instrumentsRoot.DOMove(pos, .5f).OnComplete(() =>
                                {
                                    if (animator != null)
                                    {
                                        animator.SetTrigger("play");
                                    }
                                    instrumentsRoot.DOMove(startPos, .5f).SetDelay(1).OnComplete(() =>
                                    {
                                        instrumentsRoot.position = startPos;
                                    });
                                });

                            }
                            else if (currentInstrument == InstrumentType.Needle)
                            {
                                // The needle runs Process(1) on arrival and returns after the same
                                // 1 s delay.
                                var instrInfo = instruments.Find(x => x.type == InstrumentType.Needle);
                                var needle = instrInfo.body.GetComponent<NeedleSimple>();
                                instrumentsRoot.DOMove(pos, .5f).OnComplete(() =>
                                {
                                    needle.Process(1);

                                    instrumentsRoot.DOMove(startPos, .5f).SetDelay(1).OnComplete(() =>
                                    {
                                        instrumentsRoot.position = startPos;
                                    });
                                });
                            }
                            else
                            {
                                // Other instruments go back at once with no delay. In every branch
                                // the final position is set exactly to startPos.
                                instrumentsRoot.DOMove(pos, .5f).OnComplete(() =>
                                {
                                    instrumentsRoot.DOMove(startPos, .5f).OnComplete(() =>
                                   {
                                       instrumentsRoot.position = startPos;
                                   });
                                });
                            }
                            // Progress advances at the moment of the swipe, before the tween
                            // reaches the wound. CheckTutor then enables the button for the new
                            // step.
                            currentWound.Operate();
                            CheckTutor();
                        }
                    }
                }
            }
        }
    }
}
