/*
 * Shows or hides this object's Image and writes a time value into the first Text on itself or its
 * children.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestAdsScene : MonoBehaviour
{
	private Image img;
    /// <summary>
    /// Never reassigned here, so ShowIndicator shows exactly what flag says.
    /// </summary>
    private bool isDebugTest = true;

    public void ShowIndicator(bool flag)
	{
        GetComponent<Image>().enabled = flag && isDebugTest;
	}

	public void ShowTime(float timeLeft)
	{
		GetComponentInChildren<Text>().text = timeLeft.ToString();
	}
}
