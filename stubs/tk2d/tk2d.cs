// Stand-in for 2D Toolkit (tk2d): sprites, animation clips and the sprite animator.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
    public Color color = Color.white;
    public string SpriteName { get; private set; }

    public void SetSprite(string name) {
        // Only stores the name, unlike tk2d, which also changes the drawn sprite.
        SpriteName = name;
    }
}

public class tk2dSpriteAnimationFrame {
}

public class tk2dSpriteAnimationClip {
    public enum WrapMode { Loop, LoopSection, Once, PingPong, RandomFrame, RandomLoop, Single }
    public string name;
    public float fps = 30f;
    public tk2dSpriteAnimationFrame[] frames;
    public WrapMode wrapMode;
}

public class tk2dSpriteAnimation : UnityEngine.Object {
    public tk2dSpriteAnimationClip[] clips;

    public tk2dSpriteAnimationClip GetClipByName(string name) {
        return Array.Find(clips, c => c.name == name);
    }
}

public class tk2dSpriteAnimator : MonoBehaviour {
    public tk2dSpriteAnimation Library;
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    public tk2dSpriteAnimationClip CurrentClip { get; private set; }
    public bool Playing { get; private set; }
    float ClipTime;

    public void Play(string name) {
        tk2dSpriteAnimationClip clip = Library != null ? Library.GetClipByName(name) : null;
        if(clip == null) {
            Debug.Log("tk2dSpriteAnimator: no clip " + name);
            return;
        }
        CurrentClip = clip;
        ClipTime = 0f;
        Playing = true;
    }

    public void Stop() {
        Playing = false;
    }

    // wrapMode is read here: callers set it right after Play
    void Update() {
        // Unlike tk2d, frames never change here; time only runs out Once clips and fires
        // AnimationCompleted.
        if(!Playing) return;
        ClipTime += Time.deltaTime;
        if(CurrentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && ClipTime >= CurrentClip.frames.Length / CurrentClip.fps) {
            Playing = false;
            if(AnimationCompleted != null) AnimationCompleted(this, CurrentClip);
        }
    }
}
