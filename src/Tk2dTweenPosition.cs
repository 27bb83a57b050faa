/*
 * Lerps world position, not local, from 'from' to 'to' with the tween factor.
 */
using UnityEngine;

public class Tk2dTweenPosition : UITweener {
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float Factor, bool bFinished) {
        transform.position = Vector3.Lerp(from, to, Factor);
    }
}
