/*
 * Sends isGame to FyberManager's game-scene flag when this object becomes enabled or disabled,
 * depending on which moment eventWindow selects.
 */
using UnityEngine;

public class SetSceneFlag : MonoBehaviour
{
    public enum Event
    {
        onEnable,
        onDisable
    }

    public Event eventWindow;

    public bool isGame;


    private void OnEnable()
    {
        if (eventWindow == Event.onEnable)
        {
            FyberManager.Instance.SetGameSceneFlag(isGame);
        }
    }

    private void OnDisable()
    {
        if (eventWindow == Event.onDisable)
        {
            FyberManager.Instance.SetGameSceneFlag(isGame);
        }
    }
}
