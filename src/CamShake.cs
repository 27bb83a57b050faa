/*
 * Shakes a transform for a set time: StartShake records the target's resting local position, and
 * Update jitters it around that point each frame until the time runs out, then puts it back.
 */
using UnityEngine;

public class CamShake : MonoBehaviour {
    public float Amplitude = 10f; //Scale 1일 때 흔들림 픽셀
    private Transform TargetTrans;
    private Vector3 OriginPos;
    private float ShakeTime;
    private float ShakeScale;

    public void StartShake(float Duration, float Scale, Transform CamTrans) {
        //흔들던 중이면 먼저 제자리로
        if(TargetTrans != null) {
            TargetTrans.localPosition = OriginPos;
        }
        TargetTrans = CamTrans != null ? CamTrans : transform;
        OriginPos = TargetTrans.localPosition;
        ShakeTime = Duration;
        ShakeScale = Scale;
    }

    void Update() {
        if(TargetTrans == null) {
            return;
        }
        // Unscaled time, so the shake runs its full length even while timeScale is 0.
        ShakeTime -= Time.unscaledDeltaTime;
        if(ShakeTime <= 0f) {
            TargetTrans.localPosition = OriginPos;
            TargetTrans = null;
        }
        else {
            // Each axis is offset by up to Amplitude times Scale: 10 × 0.5 gives up to 5 units
            // either way in x and y.
            TargetTrans.localPosition = OriginPos + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * (Amplitude * ShakeScale);
        }
    }
}
