/*
 * Fades the tk2d sprite from 'from' to 'to' alpha as the UITweener factor advances, fetching the
 * sprite on the first update.
 */
using UnityEngine;

public class Tk2dTweenAlpha : UITweener {
    public float from = 0f;
    public float to = 1f;
    private tk2dSprite MySprite;

    protected override void OnUpdate(float Factor, bool bFinished) {
        if(MySprite == null) {
            MySprite = GetComponent<tk2dSprite>();
        }
        Color NewColor = MySprite.color;
        NewColor.a = Mathf.Lerp(from, to, Factor);
        MySprite.color = NewColor;
    }
}
