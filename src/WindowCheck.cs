/*
 * IsActive turns true in OnEnable and false in OnDisable, following this component's enabled
 * state.
 */
using UnityEngine;

public class WindowCheck : MonoBehaviour
{
    private bool _isActive;

    
    public bool IsActive
    {
        get => _isActive;
        set => _isActive = value;
    }
    void OnEnable()
    {
        IsActive = true;
    }
    void OnDisable()
    {
        IsActive = false;
    }
}
