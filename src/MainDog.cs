/*
 * Takes the chosen dog prefab's animation library into its own animator and loops the "Idle" clip.
 * PlayMotion runs clip "Main_" plus the index once, then the completion callback returns it to
 * Idle. PlayingMotionIdx is -1 whenever it is idle.
 */
using UnityEngine;

// the Field scene's dog: idles, plays a motion when asked
public class MainDog : MonoBehaviour {
    public int PlayingMotionIdx = -1;

    private tk2dSpriteAnimator MyAnim;

    public void InitDog(int DogIdx, PrefabData MyPrefabData) {
        MyAnim = GetComponent<tk2dSpriteAnimator>();
        // InitDog must run before PlayMotion, because MyAnim is only fetched here.
        MyAnim.Library = MyPrefabData.DogList[DogIdx].GetComponent<tk2dSpriteAnimator>().Library;
        PlayIdle();
    }

    public void PlayMotion(int idx) {
        PlayingMotionIdx = idx;
        MyAnim.Play("Main_" + idx);
        MyAnim.CurrentClip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
        MyAnim.AnimationCompleted = OnMotionCompleted;
    }

    private void OnMotionCompleted(tk2dSpriteAnimator Anim, tk2dSpriteAnimationClip Clip) {
        PlayIdle();
    }

    private void PlayIdle() {
        PlayingMotionIdx = -1;
        MyAnim.AnimationCompleted = null;
        MyAnim.Play("Idle");
        MyAnim.CurrentClip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
    }
}
