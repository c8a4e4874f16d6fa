/*
 * While active, sets Time.timeScale to TargetTimeScale, then restores 1 on removal. PowerUp times
 * it in real seconds, so the slowdown lasts PowerUpDuration real seconds.
 */
using UnityEngine;

public class SlowDownTime : PowerUp {
    public float TargetTimeScale;
    public float TransitionDuration;


    public override void ApplyEffect()
    {
		base.ApplyEffect ();
        Time.timeScale = TargetTimeScale;
    }

    public override void RemoveEffect()
    {
		base.RemoveEffect ();
        Time.timeScale = 1;
    }

}
