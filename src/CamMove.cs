/*
 * Moves the camera along waypoints taken from a container's children, keeping it aimed at a target
 * every frame. Each public positioning method takes a target and container from
 * GameController.Instance, rebuilds PointsMas, resets idWp to 0 and sets isMove. MoveUpdate then
 * steps toward the current waypoint, moves to the next one once within 0.05 units, and clears
 * isMove after the last.
 */
using UnityEngine;

public class CamMove : MonoBehaviour
{
    public Transform target;
    /// <summary>
    /// Container whose children, in child order, become the waypoints in PointsMas.
    /// </summary>
    private Transform PointsPos;
    public Transform[] PointsMas;

    public float speed;

    public bool isMove;

    /// <summary>
    /// Index of the waypoint currently being approached in PointsMas.
    /// </summary>
    int idWp;

    void Start()
    {
        idWp = 0;
    }

    private void Update()
    {
        transform.LookAt(target);
        MoveUpdate();
    }

    private void pointMasInit(bool invert)
    {
        // The array matches the child count; with invert true the order is reversed, so children
        // 0, 1, 2 give PointsMas of 2, 1, 0.
        PointsMas = new Transform[PointsPos.childCount];

        if (invert == false)
        {
            for (int i = 0; i < PointsPos.childCount; i++)
            {
                PointsMas[i] = PointsPos.GetChild(i);
            }
        }
        else
        {
            int childIndex = PointsPos.childCount - 1;
            int pointIndex = 0;
            while (childIndex >= 0)
            {
                PointsMas[pointIndex] = PointsPos.GetChild(childIndex);
                childIndex--;
                pointIndex++;
            }
        }
    }

    public void MoveUpdate()
    {
        if (isMove)
        {
            Vector3 tPosition = PointsMas[idWp].position;

            // On the frame a waypoint is reached the camera does not move; it only advances the
            // index, and movement toward the next point starts the following frame.
            if (Vector3.Distance(transform.position, tPosition) < 0.05f)
            {
                if (idWp < PointsMas.Length - 1)
                {
                    idWp++;
                }
                else
                {
                    isMove = false;
                }

            }
            else
            {
                // The step is speed times 2 per second, so speed 1 at 60 frames per second moves
                // about 0.033 units per frame, and MoveTowards never passes the point.
                transform.position = Vector3.MoveTowards(transform.position, tPosition, speed * 2 * Time.deltaTime);
            }
        }
    }

    public void ZoomPlus()
    {
        target = GameController.Instance.headContainer.PointDefault;
        PointsPos = GameController.Instance.pointContainer.zoom;
        pointMasInit(false);
        idWp = 0;
        isMove = true;
    }

    public void ZoomMinus()
    {
        target = GameController.Instance.headContainer.PointDefault;
        PointsPos = GameController.Instance.pointContainer.zoom;
        // Uses the same zoom points as ZoomPlus in reverse, so the camera retraces that path back.
        pointMasInit(true);

        idWp = 0;
        isMove = true;
    }

    public void ZoomMinus2()
    {
        target = GameController.Instance.headContainer.PointDefault;
        PointsPos = GameController.Instance.pointContainer.zoom;
        // A one-point path made of the container's last child, sending the camera straight there
        // without passing the other points.
        PointsMas = new Transform[1];
        PointsMas[0] = PointsPos.GetChild(PointsPos.childCount - 1);
        idWp = 0;
        isMove = true;
    }

    public void Bak1Pos()
    {
        target = GameController.Instance.headContainer.targetBak1;
        PointsPos = GameController.Instance.pointContainer.Bar1Pos;
        pointMasInit(false);

        idWp = 0;
        isMove = true;
    }

    public void Bak2Pos()
    {
        target = GameController.Instance.headContainer.targetBak2;
        PointsPos = GameController.Instance.pointContainer.Bar2Pos;
        pointMasInit(false);

        idWp = 0;
        isMove = true;
    }

    public void MusrPos()
    {
        target = GameController.Instance.headContainer.targetMusr;
        PointsPos = GameController.Instance.pointContainer.Musr;
        pointMasInit(false);

        idWp = 0;
        isMove = true;
    }

    public void BredPos()
    {
        target = GameController.Instance.headContainer.targetBred;
        PointsPos = GameController.Instance.pointContainer.Bred;
        pointMasInit(false);

        idWp = 0;
        isMove = true;
    }

}
