/*
 * Slides the object between its starting local position and that position plus HideOffset, and
 * briefly enlarges it on Play, all on unscaled time. Each second, Factor moves toward Target by
 * 1/Duration. When both reach 0, the object deactivates itself.
 */
using UnityEngine;

public class SSTween : MonoBehaviour {
    public Vector3 HideOffset = new Vector3(0f, -100f, 0f); //숨었을 때 위치 차이
    public float Duration = 0.2f;
    public float PopScale = 0.3f;
    private Vector3 ShowPos;
    private Vector3 BaseScale;
    private float Factor = 1f; //0 숨음, 1 보임
    private float Target = 1f;
    private float Pop;

    void Start() {
        // The shown spot is captured on the first Start, so the object must already sit there
        // then.
        ShowPos = transform.localPosition;
        BaseScale = transform.localScale;
    }

    //올라오며 등장
    public void Up() {
        if(!gameObject.activeSelf) {
            Factor = 0f;
            gameObject.SetActive(true);
        }
        Target = 1f;
    }

    //내려가며 사라짐
    public void Down() {
        Target = 0f;
    }

    //크기 튕김
    public void Play() {
        Pop = 1f;
    }

    void Update() {
        float Step = Time.unscaledDeltaTime / Duration;
        Factor = Mathf.Clamp01(Factor + (Target * 2f - 1f) * Step);
        // Example: Play with PopScale 0.3 gives 1.3 times the base scale, easing back to 1 over
        // Duration.
        Pop = Mathf.Max(0f, Pop - Step);
        transform.localPosition = ShowPos + HideOffset * (1f - Factor);
        transform.localScale = BaseScale * (1f + PopScale * Pop);
        if(Target == 0f && Factor == 0f) {
            gameObject.SetActive(false);
        }
    }
}
