/*
 * Pauses and resumes the Animator through isAnimationStop: while it is set, AnimStop may change
 * speed, and once cleared, Update raises any zero or negative speed back to 1 every frame.
 */
using UnityEngine;

public class AnimEvents : MonoBehaviour
{
    Animator anim;
    public bool isAnimationStop = false;

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        AnimPlay(1);
    }

    public void AnimStopStart(bool on)
    {
        isAnimationStop = on;
    }

    public void AnimStop(int speed)
    {
        if (isAnimationStop)
        {
            anim.speed = speed;
        }
    }

    public void AnimPlay(int speed)
    {
        if (!isAnimationStop)
        {
            if (anim.speed <= 0)
            {
                anim.speed = speed;
            }
        }
    }


}
