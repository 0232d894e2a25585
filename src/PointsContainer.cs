using UnityEngine;

/// <summary>
/// Each field is the parent of one camera path; its children are the waypoints in order.
/// </summary>
public class PointsContainer : MonoBehaviour
{
    public Transform zoom;
    public Transform Bar1Pos;
    public Transform Bar2Pos;
    public Transform Musr;
    public Transform Bred;
}
