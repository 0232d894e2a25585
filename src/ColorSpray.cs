/*
 * Stores an indexColor number on its GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorSpray : MonoBehaviour
{
    public int indexColor;
}
