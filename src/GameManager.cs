/*
 * Drives pause, restart, main menu, the shop and the end-of-round popups for the game scene. Lose
 * and Win show an ad, set the time scale to 0 and report to analytics. Win turns the remaining
 * round time into one to three stars and, outside the tutorial, adds stars times StarCoin to
 * MONEY. MONEY is stored as a float in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    private static GameManager _instance;

    [Header("GUI")]
    public GameObject popupPause;

    public GameObject popupWin;
    public GameObject popupLose;
    public GameObject popupShop;
    public GameObject popupNoMoney;
    public GameObject popupTutor;
    public GameObject[] starsEnabled;
    public GameObject[] starsDisabled;
    public Text textScores;
    public Text PlusMoneyWin;
    public Text TimeWin;

    [Header("Деньги")]
    public int MONEY;

    public int StarCoin;

    public static GameManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameManager>();
            }

            return _instance;
        }
    }

    private void Start()
    {
        // MONEY is stored as a float and truncated to an int here.
        MONEY = (int)(PlayerPrefs.GetFloat("MONEY", 0));
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void ButtonMainMenu()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Pausing shows an ad, stops time and opens the pause popup. Resuming sets the time scale back
    /// to 1.
    /// </summary>
    public void ButtonPause(bool pauseOn)
    {
        if (pauseOn)
        {
            AdsManager.Instance.Show("pause");
            Time.timeScale = 0;
            popupPause.SetActive(true);
        }
        else
        {
            Time.timeScale = 1;
            popupPause.SetActive(false);
        }
    }

    public void ButtonRestart()
    {
        Time.timeScale = 1;
        // Loads scene 1 to restart, while ButtonMainMenu loads scene 0. Both reset the time scale
        // first.
        SceneManager.LoadScene(1);
    }

    public void Lose()
    {
        AdsManager.Instance.Show("winlose");
        Time.timeScale = 0;
        popupLose.SetActive(true);
        Debug.Log("lose");
        
        if (PlayerPrefs.GetInt("IsTutor", 0) == 1)
        {
            AnalyticsWizard.Instance.LoseLevel(-1);
        }
        else
        {
            AnalyticsWizard.Instance.LoseLevel(PlayerPrefs.GetInt("GameDifficulty",0)+1);
        }
    }

    /// <summary>
    /// timeCurr is the round time left. For example, 12 gives 3 stars, 7.4 gives 2, and 3 gives 1.
    /// </summary>
    public void Win(float timeCurr)
    {
        AdsManager.Instance.Show("winlose");
        
        bool isTutor = PlayerPrefs.GetInt("IsTutor", 0) == 1;
        
        Time.timeScale = 0;
        popupWin.SetActive(true);

        int scores;

        if (timeCurr >= 10)
        {
            scores = 3;
        }
        else if (timeCurr >= 5)
        {
            scores = 2;
        }
        else
        {
            scores = 1;
        }

        if (!isTutor)
        {
            // StarCoin is read from remote parameters only when the remote config manager exists.
            // Otherwise the inspector value is kept.
            if (Services.Remote.RemoteConfigManager.Instance != null)
            {
                StarCoin = (int) RemoteParams.GetDelay("StarCoin", false);
            }
            
            // For example, MONEY 40 with 2 stars and a StarCoin of 5 stores 50. The saved value is
            // then read back into MONEY.
            PlayerPrefs.SetFloat("MONEY", Instance.MONEY + scores * StarCoin);
            Instance.MONEY = (int) (PlayerPrefs.GetFloat("MONEY", 0));
        }

        // Enables the earned stars and disables the rest. Both arrays need at least three entries.
        for (int i = 0; i < scores; i++)
        {
            starsEnabled[i].SetActive(true);
            starsDisabled[i].SetActive(false);
        }

        for (int i = scores; i < 3; i++)
        {
            starsEnabled[i].SetActive(false);
            starsDisabled[i].SetActive(true);
        }

        printTextWin(scores * StarCoin, (int) timeCurr);

        if (PlayerPrefs.GetInt("IsTutor", 0) == 1)
        {
            AnalyticsWizard.Instance.CompleteTutorial(-1);
            AnalyticsWizard.Instance.WinLevel(-1);
        }
        else
        {
            AnalyticsWizard.Instance.WinLevel(PlayerPrefs.GetInt("GameDifficulty",0)+1);
        }
    }

    /// <summary>
    /// Formats seconds as minutes and seconds, so 75 shows "1:15". The tutorial always shows fixed
    /// text.
    /// </summary>
    private void printTextWin(int plusMoney, int seconds)
    {
        bool isTutor = PlayerPrefs.GetInt("IsTutor", 0) == 1;
        if (!isTutor)
        {
            PlusMoneyWin.text = "+" + plusMoney.ToString();
            TimeWin.text = string.Format("{0}:{1}", (seconds / 60).ToString("0"), (seconds % 60).ToString("00"));
        }
        else
        {
            PlusMoneyWin.text = "+ 0";
            TimeWin.text = "0:45";
        }
    }

    public void OnShowShop()
    {
        Time.timeScale = 0;
        GameController.Instance.ONOFFTargets(false);
        popupShop.SetActive(true);
    }

    /// <summary>
    /// Sets the winShop flag in PlayerPrefs, then returns to the main menu.
    /// </summary>
    public void OnShowShopWin()
    {
        PlayerPrefs.SetInt("winShop", 1);
        ButtonMainMenu();
    }
}
