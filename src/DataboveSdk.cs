/*
 * Asks the user once for consent to start a native Android SDK and, if consent is given, starts it
 * through Unity's Java bridge. Start shows the consent panel until a choice is stored.
 * ButtonDatabove saves the choice and a first-run flag in PlayerPrefs. Init passes the current
 * activity and the client id to the SDK's static build method.
 */
using UnityEngine;

public class DataboveSdk : MonoBehaviour
{
    [SerializeField] private GameObject databovePanel;
    [SerializeField] private string clientId = "YOUR_DATABOVE_CLIENT_ID";

    private bool isInited;

    private void Start()
    {
        if (databovePanel == null)
        {
            Debug.LogWarning("Databove Sdk panel is Null");
            return;
        }

        // The panel shows until a choice is saved; later launches skip it and initialize only if
        // consent was stored.
        if (PlayerPrefs.GetInt("FirstTimeStarted", 0) != 1)
        {
            databovePanel.SetActive(true);
        }
        else
        {
            if (PlayerPrefs.GetInt("DataboveAllowed", 0) == 1)
            {
                Init();
            }
        }
    }

    public void ButtonDatabove(bool agree)
    {
        databovePanel.SetActive(false);

        PlayerPrefs.SetInt("DataboveAllowed", agree ? 1 : 0);
        PlayerPrefs.SetInt("FirstTimeStarted", 1);

        if (agree)
        {
            Debug.Log("Databove user choice AGREE");
            Init();
        }
        else
        {
            Debug.Log("Databove user choice DISAGREE");
        }
    }

    private void Init()
    {
        // Guards against repeated calls. isInited is set only after build returns, so a failed
        // attempt can run again.
        if (isInited) return;

        Debug.Log("Databove init");
        if (string.IsNullOrEmpty(clientId))
        {
            Debug.LogWarning("Databove client id is empty!");
        }
        else
        {
            try
            {
                using (var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    var unityActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
                    using (var instantcoffeeClass = new AndroidJavaClass("instantcoffee.Builder"))
                    {
                        instantcoffeeClass.CallStatic("build", unityActivity, clientId);
                        Debug.Log("Databove init success");
                        PlayerPrefs.SetInt("DataboveAllowed", 1);
                        isInited = true;
                    }

                }
            }
            catch (System.Exception exc)
            {
                // Any exception from the Java bridge is logged and leaves isInited false.
                Debug.Log("DataboveStarter exception: " + exc);
            }
        }
    }
}
