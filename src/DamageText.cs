/*
 * Floats a damage number up from a point: Init fills, colours and places the label and restarts
 * the rise, and FloatUp moves it Speed units per second while alpha fades from 1 to 0 over
 * LifeTime, then hands the object back through GameScript.RemoveDamageText.
 */
using UnityEngine;
using System.Collections;

public class DamageText : MonoBehaviour {
    public float LifeTime = 0.6f;
    public float Speed = 80f; //위로 뜨는 속도
    private GameScript Game;
    private UILabel MyLabel;

    //Type 1: 크리티컬
    public void Init(GameScript NewGame, int Type, int Value, Vector2 Pos, int Depth) {
        Game = NewGame;
        MyLabel = GetComponent<UILabel>();
        // "#,##0" groups thousands, so 12345 shows as 12,345.
        MyLabel.text = Value.ToString("#,##0");
        MyLabel.color = Type == 1 ? new Color(1f, 0.8f, 0f) : Color.white;
        MyLabel.depth = Depth;
        transform.position = Pos;
        gameObject.SetActive(true);
        // Stopping earlier coroutines keeps a reused label from running two fades at once.
        StopAllCoroutines();
        StartCoroutine(FloatUp());
    }

    public void MoveUP() {
        transform.position += new Vector3(0f, 30f, 0f);
    }

    public int GetDepth() {
        return MyLabel.depth;
    }

    //떠오르며 흐려진 뒤 반환
    IEnumerator FloatUp() {
        for(float Elapsed = 0f; Elapsed < LifeTime; Elapsed += Time.unscaledDeltaTime) {
            transform.position += new Vector3(0f, Speed * Time.unscaledDeltaTime, 0f);
            Color NewColor = MyLabel.color;
            NewColor.a = 1f - Elapsed / LifeTime;
            MyLabel.color = NewColor;
            yield return null;
        }
        Game.RemoveDamageText(gameObject);
    }
}
