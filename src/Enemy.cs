/*
 * A ghost that walks toward the dog while the game is in play and dies when its HP reaches zero.
 * PreInit caches the sprite and animator once; Init then reuses the object for a new ghost,
 * copying id, sprite and animation library from a prefab and resetting HP, speed, reward and the
 * per-ghost flags. Damage arrives through Heal, which spawns a number above the ghost and, on
 * death, pays coins, plays effect 4 and hands the object back to GameScript.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {
    public int id;
    public int HP;
    public int HPMax;
    private GameScript Game;
    private tk2dSprite MySprite;
    private tk2dSpriteAnimator MyAnim;
    private float MoveSpeed;
    private int Reward;
    private bool bHelped; //도움 슬로우는 한번만
    private GameObject PreviousText;

    /// <summary>
    /// Must run before Init, whose sprite and library copies are skipped while these are null.
    /// </summary>
    public void PreInit(GameScript NewGame) {
        Game = NewGame;
        MySprite = GetComponent<tk2dSprite>();
        MyAnim = GetComponent<tk2dSpriteAnimator>();
    }

    public void Init(GameScript NewGame, Vector2 Pos, GameObject Prefab, int Health, float NewMoveSpeed, int NewReward) {
        Game = NewGame;
        id = Prefab.GetComponent<Enemy>().id;
        tk2dSprite PrefabSprite = Prefab.GetComponent<tk2dSprite>();
        if(PrefabSprite != null && MySprite != null) {
            MySprite.SetSprite(PrefabSprite.SpriteName);
        }
        tk2dSpriteAnimator PrefabAnim = Prefab.GetComponent<tk2dSpriteAnimator>();
        if(PrefabAnim != null && MyAnim != null) {
            MyAnim.Library = PrefabAnim.Library;
        }
        // HP starts at 1 or more, so a Health of 0 still gives a live ghost.
        HPMax = Mathf.Max(1, Health);
        HP = HPMax;
        MoveSpeed = NewMoveSpeed;
        Reward = NewReward;
        bHelped = false;
        PreviousText = null;
        transform.position = Pos;
        gameObject.SetActive(true);
    }

    public Transform GetTrans() {
        return transform;
    }

    void Update() {
        if(HP <= 0 || Game.GetCurrentGameState() != GameScript.GameState.GameState_Play) {
            return;
        }
        Vector3 DogPos = Game.DogPos;
        DogPos.z = transform.position.z;
        transform.position = Vector3.MoveTowards(transform.position, DogPos, MoveSpeed * Time.deltaTime);
        float Distance = Vector3.Distance(transform.position, DogPos);
        // The first time it comes within 150 units of the dog, the game is asked to slow.
        if(!bHelped && Distance < 150f) {
            bHelped = true;
            Game.HelpingSlow();
        }
        // Within 40 units the ghost catches the dog: a -999 heal for the dog, then the ghost death
        // plays.
        if(Distance < 40f) {
            //개를 잡음
            Game.Heal(-999, id);
            Game.PlayDyingByGhost();
        }
    }

    //Amount < 0: 데미지
    public void Heal(int Amount, int Causer, bool bCritical) {
        if(HP <= 0) {
            return;
        }
        // Clamped to 0..HPMax: HP 5 hit for -8 becomes 0, not -3.
        HP = Mathf.Clamp(HP + Amount, 0, HPMax);
        Vector3 Pos = transform.position;
        PreviousText = Game.SpawnDamageText(bCritical ? 1 : 0, Mathf.Abs(Amount), Pos + new Vector3(0f, 40f, 0f), PreviousText);
        if(HP <= 0) {
            Game.GiveCoin(Reward);
            // The window shows Reward × GetBonusRate() truncated: 15 × 1.5 = 22.5 shows 22.
            Game.PlayCoinWindow((int)(Reward * Game.GetBonusRate()));
            Game.PlayEffect(4, Pos);
            Game.RemoveEnemy(gameObject);
        }
    }

    public bool CanSmashDirectly() {
        // Only a live ghost within 200 units of the dog along x can be smashed directly.
        return HP > 0 && Mathf.Abs(transform.position.x - Game.DogPos.x) < 200f;
    }

    //목록은 SetLevel이 비우므로 다음 프레임에 풀로 돌아감
    public void DestroyEnemy() {
        HP = 0;
        gameObject.SetActive(false);
        Game.StartCoroutine(ReturnToPool());
    }

    IEnumerator ReturnToPool() {
        yield return null;
        Game.RemoveEnemy(gameObject);
    }
}
