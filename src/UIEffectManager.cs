/*
 * Spawns an effect prefab under the panel given to Init, then places, scales, rotates and layers
 * it. It then flies in a straight line to the destination over FlyTime unscaled seconds, so a zero
 * timeScale does not stop it. Finally the effect is destroyed and the optional callback runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIEffectManager : MonoBehaviour {
    public List<GameObject> EffectList; // UI effect prefabs by id (0: gem)
    public float FlyTime = 0.5f; // seconds, unscaled time

    private GameObject MyPanel;

    public void Init(GameObject Panel) {
        MyPanel = Panel;
    }

    // a child of the panel flies from StartPos to DestPos (world), then goes and EffectCompleted() runs
    public void PlayEffect(int id, Vector3 StartPos, Vector3 DestPos, int Depth, Action EffectCompleted, float EffectScale = 1.0f, int EffectRot = 0) {
        // Init must have set MyPanel before any effect plays.
        GameObject Effect = NGUITools.AddChild(MyPanel, EffectList[id]);
        // Set after AddChild, which had zeroed the local position.
        Effect.transform.position = StartPos;
        Effect.transform.localScale = Vector3.one * EffectScale;
        Effect.transform.localEulerAngles = new Vector3(0f, 0f, EffectRot);

        UIWidget MyWidget = Effect.GetComponent<UIWidget>();
        if(MyWidget != null) {
            MyWidget.depth = Depth;
        }

        StartCoroutine(Fly(Effect, StartPos, DestPos, EffectCompleted));
    }

    private IEnumerator Fly(GameObject Effect, Vector3 StartPos, Vector3 DestPos, Action EffectCompleted) {
        for(float t = 0f; t < FlyTime; t += Time.unscaledDeltaTime) {
            // t / FlyTime stays below 1 inside the loop, so the last lerped spot can fall just
            // short of DestPos before the effect is destroyed.
            Effect.transform.position = Vector3.Lerp(StartPos, DestPos, t / FlyTime);
            yield return null;
        }

        Destroy(Effect);
        if(EffectCompleted != null) {
            EffectCompleted();
        }
    }
}
