/*
 * Slows this object's ColorGradation animation to 0.15 normal speed.
 */
using UnityEngine;

public class BackGroundAnime : MonoBehaviour
{
    private AnimationState state;

    public void Start()
    {
        // Looks up the animation state once; the speed set on it then persists.
        state = animation["ColorGradation"];
        state.speed = 0.15f;
    }
}
