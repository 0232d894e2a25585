/*
 * Runs one round of a game in which timed tools change a head's Bak, Musrashes and Breds elements
 * until they match a randomly rolled target look. Start picks a shared color, lets the difficulty
 * choose which elements are in play, rolls a target for each, and rerolls until the target differs
 * from the current state. Input sets the element, the instrument and the spray color through the
 * Set methods, and ActivateUpgradeElement then shows the tool and starts its work timer. When
 * Update sees that timer run out, ElementsUpgrade applies the tool's effect and IFWIN checks for a
 * match. A win waits out TimerResult before calling GameManager.Win, and the round timer reaching
 * zero calls GameManager.Lose.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Cached instance behind the Instance property.
    /// </summary>
    private static GameController _instance;

    [Header("Хипстер")]
    public Transform hipster;

    [Header("Камера")]
    public Transform camera;

    public PointsContainer pointContainer;

    public CamMove cameraMove;

    [Header("Анимация")]
    public Animator AnimatorHipster;

    public AnimEvents AnimationEvents;

    [Header("GUI")]
    public GameObject[] GameGUI;

    public Transform FaceGUI;
    public Transform[] BaksGUI;
    public Transform[] MusrGUI;
    public Transform[] BredsGUI;

    [Header("Растительность на лице")]
    public HeadContainer headContainer;

    [Header("Инструменты")]
    public Transform comb;

    public Transform ElectroRazer;
    public Transform Scissor;
    public Transform Spinner;
    public Transform Spray;
    public Transform Razor;

    [Header("Все инструменты")]
    //кликабельный объект на руках
    public Transform instr;

    /// <summary>
    /// Seconds left before the shown tool's effect is applied. InstrumentActivate loads it from
    /// that tool's TimeJobInstrument.timeJob, and Update counts it down while isJobInstrument is
    /// true.
    /// </summary>
    [Header("--------")]
    public float timerJobInstrument;

    public bool isJobInstrument;

    [Header("Точки действия инструментов")]
    public Transform pointBak1;

    public Transform pointBak2;
    public Transform pointMusr;
    public Transform pointbred;

    /// <summary>
    /// Color index the Spray applies in ElementsUpgrade. InstrumentActivate also uses it as the
    /// child index of the Spray model to show.
    /// </summary>
    [Header("-------------------------------ИГРА----------------------------")]
    [Header("<ЧТО СЕЙЧАС>")]
    public int ActivColorSpray;

    /// <summary>
    /// The Active fields hold the current drawn state of each element, as an index and a color, and
    /// ElementsUpgrade changes them.
    /// </summary>
    [Header("Бакенбарды")]
    public int indexBakActive;

    public int colorBakActive;

    [Header("Усы")]
    public int indexMusrashesActive;

    public int colorMusrashesActive;

    [Header("Борода")]
    public int indexBredsActive;

    public int colorBredsActive;

    /// <summary>
    /// The Over fields hold the target picture chosen by the CreateGUI methods. A round is won when
    /// every Active pair equals its Over pair.
    /// </summary>
    [Header("<ЧТО ДОЛЖНО БЫТЬ>")]
    [Header("Бакенбарды")]
    public int indexBakOver;

    public int colorBakOver;

    [Header("Усы")]
    public int indexMusrashesOver;

    public int colorMusrashesOver;

    [Header("Борода")]
    public int indexBredsOver;

    public int colorBredsOver;

    /// <summary>
    /// SelectedindexInstrument codes follow InstrumentActivate: 0 Razor, 1 Spray, 2 comb, 3
    /// Spinner, 4 Scissor, 5 ElectroRazer. In ElementsUpgrade, indexSelectedElement 0 is Bak, 1 is
    /// Musrashes and 2 is Breds.
    /// </summary>
    [Header("<ВЫБРАННЫЕ ЭЛЕМЕНТЫ>")]
    public int SelectedindexInstrument;

    public int indexSelectedElement;

    /// <summary>
    /// DefaultInit snapshots the Active fields here, and the Spinner (instrument 3) restores them.
    /// </summary>
    [Header("<ИСХОДНЫЕ ЭЛЕМЕНТЫ>")]
    [Header("Бакенбарды")]
    public int indexBakDefault;

    public int colorBakDefault;

    [Header("Усы")]
    public int indexMusrashesDefault;

    public int colorMusrashesDefault;

    [Header("Борода")]
    public int indexBredsDefault;

    public int colorBredsDefault;

    /// <summary>
    /// isWin starts the result delay in Update. isLose makes sure GameManager.Lose is called only
    /// once.
    /// </summary>
    [Header("WIN/LOSE")]
    public bool isWin;

    public bool isLose;

    /// <summary>
    /// timerG is the seconds of round time left. It counts down only while isTimer is true, and the
    /// value left at a win is passed to GameManager.Win for scoring.
    /// </summary>
    [Header("Таймер игры")]
    public Text textTimerGame;

    public float timerG;

    public bool isTimer;

    /// <summary>
    /// Seconds between a win and the win popup. camZoom lets the camera zoom run only once during
    /// that wait.
    /// </summary>
    [Header("Таймер показа результатов")]
    public float TimerResult;

    public bool camZoom;

    /// <summary>
    /// GameDifficulty (0 to 2) is read from PlayerPrefs. randElement (0 to 2) selects which
    /// elements are in play, and targetDiffActive holds the target markers for those elements.
    /// </summary>
    [Header("Сложность игры")]
    public int GameDifficulty;

    public int randElement;

    public Transform[] targetDiffActive;

    /// <summary>
    /// Color index 0 to 2 shared by hair, skin and the starting drawing of every element in play.
    /// </summary>
    private int col;

    private int typeInstr;

    /// <summary>
    /// One shared toggle that both SprayVariant and SprayVariantOFF flip.
    /// </summary>
    private bool activ;

    /// <summary>
    /// Looks up the scene's GameController on first access and caches it. If none exists it returns
    /// null, and the lookup is tried again on the next access.
    /// </summary>
    public static GameController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameController>();
            }

            return _instance;
        }
    }

    private void Start()
    {
        // Pause, win and lose set the time scale to 0. Setting it back to 1 here keeps the
        // deltaTime-based timers running in the new round.
        Time.timeScale = 1;
        // The integer Range excludes its upper bound, so col is 0, 1 or 2.
        col = UnityEngine.Random.Range(0, 3);
        headContainer.RandomGlasses();
        headContainer.RandomHaires(col);
        headContainer.RandomSkins(col);
        // Each pass rereads the difficulty, rolls which elements are in play and their targets,
        // and snapshots the current state as the default. The loop exits only when the rolled
        // target differs from the current state, so a round never starts already matched.
        while (true)
        {
            GameDifficulty = PlayerPrefs.GetInt("GameDifficulty", 0);
            randElement = UnityEngine.Random.Range(0, 3);
            GameDifficultyInit();
            DefaultInit();

            if (!IFWINStart())
            {
                break;
            }

            // Hides the rejected pass's target pictures before the next roll.
            BaksGUI[colorBakOver].GetChild(indexBakOver).gameObject.SetActive(false);
            MusrGUI[colorMusrashesOver].GetChild(indexMusrashesOver).gameObject.SetActive(false);
            BredsGUI[colorBredsOver].GetChild(indexBredsOver).gameObject.SetActive(false);
        }
        isTimer = true;
        // In tutorial mode the tutorial popup opens and the round timer stays stopped.
        var isTutor = PlayerPrefs.GetInt("IsTutor", 0) == 1;
        if (isTutor)
        {
            GameManager.Instance.popupTutor.SetActive(true);
            isTimer = false;
        }

        // An external win event goes through isWinTrue, which sets isWin without comparing the
        // elements.
        MainActivityAdapter.OnWinLevel += isWinTrue;

        // The tutorial is reported as level 1 with difficulty -1. Normal play is reported as level
        // 2 with the difficulty shifted to the range 1 to 3.
        if (PlayerPrefs.GetInt("IsTutor", 0) == 1)
        {
            AnalyticsWizard.Instance.StartLevel(1,-1);
        }
        else
        {
            AnalyticsWizard.Instance.StartLevel(2,PlayerPrefs.GetInt("GameDifficulty",0)+1);
        }
    }

    // Update is called once per frame
    private void Update()
    {
        // While a tool is working, its timer counts down. When it expires, the effect is applied
        // before IFWIN so that the win check sees the new state.
        if (isJobInstrument)
        {
            if (timerJobInstrument > 0)
            {
                timerJobInstrument -= Time.deltaTime;
            }
            else
            {
                timerJobInstrument = 0;
                ElementsUpgrade();
                isJobInstrument = false;
                InstrumentsOFF();
                IFWIN();
            }
        }

        // After a win the round timer stops, the camera zooms once, and TimerResult counts down to
        // the popup.
        if (isWin)
        {
            isTimer = false;
            if (TimerResult > 0)
            {
                if (camZoom)
                {
                    cameraMove.ZoomMinus2();
                    camZoom = false;
                }

                TimerResult -= Time.deltaTime;
            }
            else
            {
                // isWin is cleared right after this call, so GameManager.Win runs only once. That
                // call also sets the time scale to 0.
                GameManager.Instance.Win(timerG);
                isWin = false;
            }
        }

        IFLOSE();
    }

    /// <summary>
    /// Records the current state as the default that the Spinner returns to. Start calls it after
    /// GameDifficultyInit in every pass.
    /// </summary>
    private void DefaultInit()
    {
        indexBakDefault = indexBakActive;
        colorBakDefault = colorBakActive;
        indexMusrashesDefault = indexMusrashesActive;
        colorMusrashesDefault = colorMusrashesActive;
        indexBredsDefault = indexBredsActive;
        colorBredsDefault = colorBredsActive;
    }

    /// <summary>
    /// Hides GameGUI panels 8, 9 and 10, the same panels that SprayVariant works with.
    /// </summary>
    public void InstrumentGUIOFF()
    {
        GameGUI[8].SetActive(false);
        GameGUI[9].SetActive(false);
        GameGUI[10].SetActive(false);
    }

    /// <summary>
    /// Applies the selected instrument to the selected element as a small state machine over
    /// element index values. It redraws through headContainer only when a rule fires, then
    /// refreshes the target markers. For example, a Musrashes element at 0 goes to 1 with the
    /// Scissor, then to 4 with the comb, then to 2 with the ElectroRazer.
    /// </summary>
    public void ElementsUpgrade()
    {
        // Bak rules: the Razor moves 0 to 1, the Scissor moves 1 to 2, the Spray recolors, the
        // Spinner restores the default, and the comb has no effect.
        if (indexSelectedElement == 0)
        {
            if (SelectedindexInstrument == 0)
            {
                if (indexBakActive == 0)
                {
                    indexBakActive = 1;
                    headContainer.CreateBaks(colorBakActive, indexBakActive);
                }
            }

            if (SelectedindexInstrument == 1)
            {
                colorBakActive = ActivColorSpray;
                headContainer.CreateBaks(colorBakActive, indexBakActive);
            }

            if (SelectedindexInstrument == 2)
            {
            }

            if (SelectedindexInstrument == 3)
            {
                indexBakActive = indexBakDefault;
                colorBakActive = colorBakDefault;
                headContainer.CreateBaks(colorBakActive, indexBakActive);
            }

            if (SelectedindexInstrument == 4)
            {
                if (indexBakActive == 1)
                {
                    indexBakActive = 2;
                    headContainer.CreateBaks(colorBakActive, indexBakActive);
                }
            }
        }

        // Musrashes rules: the ElectroRazer moves 1 or 4 to 2, the comb moves 0 to 3 or 1 to 4,
        // and the Scissor moves 0 or 3 to 1.
        if (indexSelectedElement == 1)
        {
            if (SelectedindexInstrument == 5)
            {
                if (indexMusrashesActive == 1 || indexMusrashesActive == 4)
                {
                    indexMusrashesActive = 2;
                    headContainer.CreateMusrashes(colorMusrashesActive, indexMusrashesActive);
                }
            }

            if (SelectedindexInstrument == 1)
            {
                colorMusrashesActive = ActivColorSpray;
                headContainer.CreateMusrashes(colorMusrashesActive, indexMusrashesActive);
            }

            if (SelectedindexInstrument == 2)
            {
                // The two checks run one after the other, but the first result (3) cannot match
                // the second test (1), so only one step happens per call.
                if (indexMusrashesActive == 0)
                {
                    indexMusrashesActive = 3;
                    headContainer.CreateMusrashes(colorMusrashesActive, indexMusrashesActive);
                }

                if (indexMusrashesActive == 1)
                {
                    indexMusrashesActive = 4;
                    headContainer.CreateMusrashes(colorMusrashesActive, indexMusrashesActive);
                }
            }

            if (SelectedindexInstrument == 3)
            {
                indexMusrashesActive = indexMusrashesDefault;
                colorMusrashesActive = colorMusrashesDefault;
                headContainer.CreateMusrashes(colorMusrashesActive, indexMusrashesActive);
            }

            if (SelectedindexInstrument == 4)
            {
                if (indexMusrashesActive == 0 || indexMusrashesActive == 3)
                {
                    indexMusrashesActive = 1;
                    headContainer.CreateMusrashes(colorMusrashesActive, indexMusrashesActive);
                }
            }
        }

        // Breds rules: the Razor moves 1 or 3 to 2, the comb moves 1 to 3 or 2 to 4, and the
        // Scissor moves 0 to 1.
        if (indexSelectedElement == 2)
        {
            if (SelectedindexInstrument == 0)
            {
                if (indexBredsActive == 1 || indexBredsActive == 3)
                {
                    indexBredsActive = 2;
                    headContainer.CreateBreds(colorBredsActive, indexBredsActive);
                }
            }

            if (SelectedindexInstrument == 1)
            {
                colorBredsActive = ActivColorSpray;
                headContainer.CreateBreds(colorBredsActive, indexBredsActive);
            }

            // The index is changed before the redraw. Since 3 is not 2, the two checks never both
            // fire, and the element is redrawn even when no rule matched.
            if (SelectedindexInstrument == 2)
            {
                if (indexBredsActive == 1)
                {
                    indexBredsActive = 3;
                }

                if (indexBredsActive == 2)
                {
                    indexBredsActive = 4;
                }

                headContainer.CreateBreds(colorBredsActive, indexBredsActive);
            }

            if (SelectedindexInstrument == 3)
            {
                indexBredsActive = indexBredsDefault;
                colorBredsActive = colorBredsDefault;
                headContainer.CreateBreds(colorBredsActive, indexBredsActive);
            }

            if (SelectedindexInstrument == 4)
            {
                if (indexBredsActive == 0)
                {
                    indexBredsActive = 1;
                    headContainer.CreateBreds(colorBredsActive, indexBredsActive);
                }
            }
        }

        IFIndexEquallyOver();
    }

    /// <summary>
    /// Hides the target markers of each element whose index and color both equal the target, and
    /// shows them otherwise. Bak uses two markers.
    /// </summary>
    private void IFIndexEquallyOver()
    {
        if (indexBakActive == indexBakOver && colorBakActive == colorBakOver)
        {
            headContainer.targetBak1.gameObject.SetActive(false);
            headContainer.targetBak2.gameObject.SetActive(false);
        }
        else
        {
            headContainer.targetBak1.gameObject.SetActive(true);
            headContainer.targetBak2.gameObject.SetActive(true);
        }

        if (indexMusrashesActive == indexMusrashesOver &&
            colorMusrashesActive == colorMusrashesOver)
        {
            headContainer.targetMusr.gameObject.SetActive(false);
        }
        else
        {
            headContainer.targetMusr.gameObject.SetActive(true);
        }

        if (indexBredsActive == indexBredsOver && colorBredsActive == colorBredsOver)
        {
            headContainer.targetBred.gameObject.SetActive(false);
        }
        else
        {
            headContainer.targetBred.gameObject.SetActive(true);
        }
    }

    public void SetInstrument(int index)
    {
        SelectedindexInstrument = index;
    }

    public void SetColor(int index)
    {
        ActivColorSpray = index;
    }

    public void SetElement(int index)
    {
        indexSelectedElement = index;
    }

    /// <summary>
    /// Shows the tool and starts its timer. The effect is applied later in Update, using
    /// indexSelectedElement and ActivColorSpray as they are at that time. For the Spray, SetColor
    /// must be called before this, because InstrumentActivate picks the spray model by color.
    /// </summary>
    public void ActivateUpgradeElement(int index)
    {
        SetInstrument(index);
        InstrumentActivate(index);
        isJobInstrument = true;
    }

    /// <summary>
    /// typeElement 0 to 3 selects pointBak1, pointBak2, pointMusr or pointbred. Parenting to the
    /// point makes instr follow it, and any other value leaves instr where it is.
    /// </summary>
    public void PositionInstrumentInit(int typeElement)
    {
        if (typeElement == 0)
        {
            instr.position = pointBak1.position;
            instr.rotation = pointBak1.rotation;
            instr.SetParent(pointBak1);
        }

        if (typeElement == 1)
        {
            instr.position = pointBak2.position;
            instr.rotation = pointBak2.rotation;
            instr.SetParent(pointBak2);
        }

        if (typeElement == 2)
        {
            instr.position = pointMusr.position;
            instr.rotation = pointMusr.rotation;
            instr.SetParent(pointMusr);
        }

        if (typeElement == 3)
        {
            instr.position = pointbred.position;
            instr.rotation = pointbred.rotation;
            instr.SetParent(pointbred);
        }
    }

    /// <summary>
    /// Hides all tools first so that only one model is visible. The shown child is the variant
    /// stored under that tool's PlayerPrefs key (default 0) or, for the Spray, the current color.
    /// The work time comes from that child's TimeJobInstrument.
    /// </summary>
    public void InstrumentActivate(int indexInstr)
    {
        InstrumentsOFF();

        if (indexInstr == 0)
        {
            typeInstr = PlayerPrefs.GetInt("typeRazor", 0);
            Razor.GetChild(typeInstr).gameObject.SetActive(true);
            timerJobInstrument = Razor.GetChild(typeInstr).GetComponent<TimeJobInstrument>().timeJob;
        }

        if (indexInstr == 1)
        {
            typeInstr = ActivColorSpray;
            Spray.GetChild(typeInstr).gameObject.SetActive(true);
            timerJobInstrument = Spray.GetChild(typeInstr).GetComponent<TimeJobInstrument>().timeJob;
        }

        if (indexInstr == 2)
        {
            typeInstr = PlayerPrefs.GetInt("typeComb", 0);
            comb.GetChild(typeInstr).gameObject.SetActive(true);
            timerJobInstrument = comb.GetChild(typeInstr).GetComponent<TimeJobInstrument>().timeJob;
        }

        if (indexInstr == 3)
        {
            typeInstr = PlayerPrefs.GetInt("typeSpinner", 0);
            Spinner.GetChild(typeInstr).gameObject.SetActive(true);
            timerJobInstrument = Spinner.GetChild(typeInstr).GetComponent<TimeJobInstrument>().timeJob;
        }

        if (indexInstr == 4)
        {
            typeInstr = PlayerPrefs.GetInt("typeScissor", 0);
            Scissor.GetChild(typeInstr).gameObject.SetActive(true);
            timerJobInstrument = Scissor.GetChild(typeInstr).GetComponent<TimeJobInstrument>().timeJob;
        }

        if (indexInstr == 5)
        {
            typeInstr = PlayerPrefs.GetInt("typeElectroRazer", 0);
            ElectroRazer.GetChild(typeInstr).gameObject.SetActive(true);
            timerJobInstrument = ElectroRazer.GetChild(typeInstr).GetComponent<TimeJobInstrument>().timeJob;
        }
    }

    /// <summary>
    /// The loop uses Scissor.childCount for all six tool parents. Each parent needs at least that
    /// many children, or GetChild throws.
    /// </summary>
    public void InstrumentsOFF()
    {
        for (int i = 0; i < Scissor.childCount; i++)
        {
            Razor.GetChild(i).gameObject.SetActive(false);
            Spray.GetChild(i).gameObject.SetActive(false);
            comb.GetChild(i).gameObject.SetActive(false);
            Spinner.GetChild(i).gameObject.SetActive(false);
            Scissor.GetChild(i).gameObject.SetActive(false);
            ElectroRazer.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Rolls and shows a target picture for all three elements at once.
    /// </summary>
    public void CreateGUIFace()
    {
        CreateGUIBaks();
        CreateGUIMusr();
        CreateGUIBreds();
    }

    /// <summary>
    /// Picks a color group from 0 to 2, then a picture index within that group. For example, an
    /// indexC of 2 with three children under BaksGUI[2] gives an index of 0, 1 or 2. The picture is
    /// shown and recorded as the Bak target.
    /// </summary>
    private void CreateGUIBaks()
    {
        int indexC = UnityEngine.Random.Range(0, 3);
        int index = UnityEngine.Random.Range(0, BaksGUI[indexC].childCount);
        BaksGUI[indexC].GetChild(index).gameObject.SetActive(true);
        indexBakOver = index;
        colorBakOver = indexC;
    }

    private void CreateGUIMusr()
    {
        int indexC = UnityEngine.Random.Range(0, 3);
        int index = UnityEngine.Random.Range(0, MusrGUI[indexC].childCount);
        MusrGUI[indexC].GetChild(index).gameObject.SetActive(true);
        indexMusrashesOver = index;
        colorMusrashesOver = indexC;
    }

    private void CreateGUIBreds()
    {
        int indexC = UnityEngine.Random.Range(0, 3);
        int index = UnityEngine.Random.Range(0, BredsGUI[indexC].childCount);
        BredsGUI[indexC].GetChild(index).gameObject.SetActive(true);
        indexBredsOver = index;
        colorBredsOver = indexC;
    }

    /// <summary>
    /// Hides every color group parent of the target pictures.
    /// </summary>
    private void GUIOFF()
    {
        foreach (var idxBak in BaksGUI)
        {
            idxBak.gameObject.SetActive(false);
        }

        foreach (var idxMusr in MusrGUI)
        {
            idxMusr.gameObject.SetActive(false);
        }

        foreach (var idxBred in BredsGUI)
        {
            idxBred.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets isWin only when all six Active and Over pairs match. It never clears isWin.
    /// </summary>
    public void IFWIN()
    {
        if (indexBakActive == indexBakOver && indexMusrashesActive == indexMusrashesOver &&
            indexBredsActive == indexBredsOver && colorBakActive == colorBakOver &&
            colorMusrashesActive == colorMusrashesOver && colorBredsActive == colorBredsOver)
        {
            isWin = true;
        }
    }

    public void isWinTrue()
    {
        isWin = true;
        IFWIN();
    }

    /// <summary>
    /// Performs the same six-way comparison as IFWIN but only returns the result. Start uses it to
    /// reject targets that are already matched.
    /// </summary>
    public bool IFWINStart()
    {
        return indexBakActive == indexBakOver && indexMusrashesActive == indexMusrashesOver &&
            indexBredsActive == indexBredsOver && colorBakActive == colorBakOver &&
            colorMusrashesActive == colorMusrashesOver && colorBredsActive == colorBredsOver;
    }

    /// <summary>
    /// Runs every frame. The text shows whole seconds, and the loss check runs even while the timer
    /// is stopped.
    /// </summary>
    public void IFLOSE()
    {
        if (isTimer)
        {
            timerG -= Time.deltaTime;
            // Truncates for display: 45.7 shows "0:45", 7.3 shows "0:07".
            textTimerGame.text = "0:" + ((int)timerG).ToString("00");
        }

        if (timerG <= 0)
        {
            // timerG stays at or below zero, so isLose is what limits the popup and analytics to a
            // single call.
            if (!isLose)
            {
                GameManager.Instance.Lose();
            }

            isLose = true;
        }
    }

    /// <summary>
    /// Flips activ and shows or hides the option children: 4 to 6 for GameGUI[8], 5 to 7 for
    /// GameGUI[9] and GameGUI[10]. Any other index only flips the flag.
    /// </summary>
    public void SprayVariant(int indexGUI)
    {
        activ = !activ;
        if (indexGUI == 8)
        {
            GameGUI[indexGUI].transform.GetChild(4).gameObject.SetActive(activ);
            GameGUI[indexGUI].transform.GetChild(5).gameObject.SetActive(activ);
            GameGUI[indexGUI].transform.GetChild(6).gameObject.SetActive(activ);
        }

        if (indexGUI == 9 || indexGUI == 10)
        {
            GameGUI[indexGUI].transform.GetChild(5).gameObject.SetActive(activ);
            GameGUI[indexGUI].transform.GetChild(6).gameObject.SetActive(activ);
            GameGUI[indexGUI].transform.GetChild(7).gameObject.SetActive(activ);
        }
    }

    /// <summary>
    /// Hides the same option children as SprayVariant, and also flips the shared activ flag.
    /// </summary>
    public void SprayVariantOFF(int indexGUI)
    {
        activ = !activ;
        if (indexGUI == 8)
        {
            GameGUI[indexGUI].transform.GetChild(4).gameObject.SetActive(false);
            GameGUI[indexGUI].transform.GetChild(5).gameObject.SetActive(false);
            GameGUI[indexGUI].transform.GetChild(6).gameObject.SetActive(false);
        }

        if (indexGUI == 9 || indexGUI == 10)
        {
            GameGUI[indexGUI].transform.GetChild(5).gameObject.SetActive(false);
            GameGUI[indexGUI].transform.GetChild(6).gameObject.SetActive(false);
            GameGUI[indexGUI].transform.GetChild(7).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Switches only the markers of elements in play for this difficulty.
    /// </summary>
    public void ONOFFTargets(bool on)
    {
        foreach (var idx in targetDiffActive)
        {
            idx.gameObject.SetActive(on);
        }
    }

    /// <summary>
    /// Switches all four markers, whether or not their elements are in play.
    /// </summary>
    public void ONOFFTargetsAll(bool on)
    {
        headContainer.targetBak1.gameObject.SetActive(on);
        headContainer.targetBak2.gameObject.SetActive(on);
        headContainer.targetBred.gameObject.SetActive(on);
        headContainer.targetMusr.gameObject.SetActive(on);
    }

    /// <summary>
    /// Each marker in targetDiffActive needs a ParticleSystemRenderer and a SphereCollider, or the
    /// enabled assignment throws.
    /// </summary>
    public void ColliderAndParticleOn()
    {
        foreach (var idx in targetDiffActive)
        {
            idx.GetComponent<ParticleSystemRenderer>().enabled = true;
            idx.GetComponent<SphereCollider>().enabled = true;
        }
    }

    private void resetInstrument()
    {
    }

    /// <summary>
    /// Difficulty 0 puts one element in play, chosen by randElement. Difficulty 1 puts two in play,
    /// leaving out the one randElement names. Difficulty 2 puts all three in play. Each element in
    /// play gets its markers, a rolled target and a drawing in color col at index 0. For example,
    /// difficulty 1 with randElement 0 plays Breds and Musrashes and hides the Bak markers.
    /// </summary>
    public void GameDifficultyInit()
    {
        if (GameDifficulty == 0)
        {
            ONOFFTargetsAll(false);
            if (randElement == 0)
            {
                headContainer.targetBak1.gameObject.SetActive(true);
                headContainer.targetBak2.gameObject.SetActive(true);
                targetDiffActive = new Transform[2];
                targetDiffActive[0] = headContainer.targetBak1;
                targetDiffActive[1] = headContainer.targetBak2;
                CreateGUIBaks();
                headContainer.CreateBaks(col, 0);
            }

            if (randElement == 1)
            {
                headContainer.targetBred.gameObject.SetActive(true);
                targetDiffActive = new Transform[1];
                targetDiffActive[0] = headContainer.targetBred;
                CreateGUIBreds();
                headContainer.CreateBreds(col, 0);
            }

            if (randElement == 2)
            {
                headContainer.targetMusr.gameObject.SetActive(true);
                targetDiffActive = new Transform[1];
                targetDiffActive[0] = headContainer.targetMusr;
                CreateGUIMusr();
                headContainer.CreateMusrashes(col, 0);
            }
        }

        if (GameDifficulty == 1)
        {
            ONOFFTargetsAll(true);
            if (randElement == 0)
            {
                headContainer.targetBak1.gameObject.SetActive(false);
                headContainer.targetBak2.gameObject.SetActive(false);
                targetDiffActive = new Transform[2];
                targetDiffActive[0] = headContainer.targetBred;
                targetDiffActive[1] = headContainer.targetMusr;
                CreateGUIBreds();
                CreateGUIMusr();
                headContainer.CreateBreds(col, 0);
                headContainer.CreateMusrashes(col, 0);
            }

            if (randElement == 1)
            {
                headContainer.targetBred.gameObject.SetActive(false);
                targetDiffActive = new Transform[3];
                targetDiffActive[0] = headContainer.targetBak1;
                targetDiffActive[1] = headContainer.targetBak2;
                targetDiffActive[2] = headContainer.targetMusr;
                CreateGUIBaks();
                CreateGUIMusr();
                headContainer.CreateBaks(col, 0);
                headContainer.CreateMusrashes(col, 0);
            }

            if (randElement == 2)

            {
                headContainer.targetMusr.gameObject.SetActive(false);
                targetDiffActive = new Transform[3];
                targetDiffActive[0] = headContainer.targetBak1;
                targetDiffActive[1] = headContainer.targetBak2;
                targetDiffActive[2] = headContainer.targetBred;
                CreateGUIBaks();
                CreateGUIBreds();
                headContainer.CreateBaks(col, 0);
                headContainer.CreateBreds(col, 0);
            }
        }

        if (GameDifficulty == 2)
        {
            ONOFFTargetsAll(true);

            targetDiffActive = new Transform[4];
            targetDiffActive[0] = headContainer.targetBak1;
            targetDiffActive[1] = headContainer.targetBak2;
            targetDiffActive[2] = headContainer.targetBred;
            targetDiffActive[3] = headContainer.targetMusr;
            CreateGUIBaks();
            CreateGUIBreds();
            CreateGUIMusr();
            headContainer.CreateBaks(col, 0);
            headContainer.CreateMusrashes(col, 0);
            headContainer.CreateBreds(col, 0);
        }
    }
}
