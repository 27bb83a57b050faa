using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class EffectManager : MonoBehaviour {
    public List<GameObject> EffectList; // effect prefabs by id
    public float EffectLife = 0.5f; // seconds, scaled time

    // effects are made when played: nothing to prepare
    public void Init() {
    }

    // an instance of EffectList[id] at EffectPos, moving to DestPos when one is given, gone after EffectLife, then EffectCompleted(id)
    public GameObject PlayEffect(int id, Vector3 EffectPos, Vector3 DestPos, Action<int> EffectCompleted, float EffectScale, int EffectRot) {
        GameObject Effect = Instantiate(EffectList[id], EffectPos, Quaternion.identity) as GameObject;
        Effect.transform.localScale = Effect.transform.localScale * EffectScale;
        Effect.transform.localEulerAngles = new Vector3(0f, 0f, EffectRot);
        StartCoroutine(RunEffect(Effect, id, EffectPos, DestPos, EffectCompleted));
        return Effect;
    }

    private IEnumerator RunEffect(GameObject Effect, int id, Vector3 EffectPos, Vector3 DestPos, Action<int> EffectCompleted) {
        for(float t = 0f; t < EffectLife; t += Time.deltaTime) {
            if(DestPos != default(Vector3)) {
                Effect.transform.position = Vector3.Lerp(EffectPos, DestPos, t / EffectLife);
            }
            yield return null;
        }

        Destroy(Effect);
        if(EffectCompleted != null) {
            EffectCompleted(id);
        }
    }
}
