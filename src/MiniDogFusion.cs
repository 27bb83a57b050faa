/*
 * Moves a mini dog between where it stood and Game.DogPos over Duration seconds of scaled time.
 * The fusion run ends at the dog, hides the mini dog and tells Game; the break run ends back home
 * and leaves it shown.
 */
using UnityEngine;
using System.Collections;

public class MiniDogFusion : MonoBehaviour {
    public GameScript Game;
    public float Duration = 1.0f;
    private Vector3 HomePos;

    //미니독이 개에게 달려가 합체
    public void PlayFusionScene() {
        // HomePos is recorded only here, so a break returns to the spot of the latest fusion, or
        // to the origin if no fusion has run.
        HomePos = transform.position;
        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(Move(HomePos, Game.DogPos, true));
    }

    //죽으면 다시 떨어져 나감
    public void PlayFusionBreakScene() {
        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(Move(Game.DogPos, HomePos, false));
    }

    IEnumerator Move(Vector3 From, Vector3 To, bool bJoin) {
        for(float Elapsed = 0f; Elapsed < Duration; Elapsed += Time.deltaTime) {
            transform.position = Vector3.Lerp(From, To, Elapsed / Duration);
            yield return null;
        }
        transform.position = To;
        if(bJoin) {
            gameObject.SetActive(false);
            Game.PlayFusionSceneFinished();
        }
    }
}
