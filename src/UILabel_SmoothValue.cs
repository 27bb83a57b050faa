using UnityEngine;
using System.Collections;

// counts the UILabel beside it from one value to another
public class UILabel_SmoothValue : MonoBehaviour {
    private UILabel MyLabel;

    // Format 1: "#,##0", 0: plain. False (and nothing) when From == To.
    public bool PlaySmoothValue(int From, int To, int Format, float Duration) {
        if(From == To) {
            return false;
        }

        MyLabel = GetComponent<UILabel>();
        StopAllCoroutines();
        StartCoroutine(CountValue(From, To, Format == 1 ? "#,##0" : null, Duration));
        return true;
    }

    private IEnumerator CountValue(int From, int To, string Format, float Duration) {
        for(float t = 0f; t < Duration; t += Time.unscaledDeltaTime) {
            MyLabel.text = (From + Mathf.RoundToInt((To - From) * (t / Duration))).ToString(Format);
            yield return null;
        }

        MyLabel.text = To.ToString(Format);
    }
}
