using UnityEngine;

public class testsound : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
