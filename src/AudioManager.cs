/*
 * Gives every Button returned by Resources.FindObjectsOfTypeAll, inactive ones included, a click
 * listener in Start that plays the shared button AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
    public AudioSource music;
    public AudioSource button;
    private Button[] btns;
    void Start()
    {
        btnSound();
    }
    public void btnSoundPlay() //button play
    {
        // The source is enabled before Play because a disabled AudioSource does not play.
        button.enabled = true;
        button.Play();
    }
    public void btnSound() //btn sound
    {
        btns = Resources.FindObjectsOfTypeAll<Button>();

        foreach (Button btn in btns)
        {
            btn.onClick.AddListener(btnSoundPlay);
        }
    }
}
