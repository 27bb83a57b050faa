/*
 * A reusable Rigidbody2D projectile. Init copies id, sprite and gravity from a prefab and resets
 * its flags. Smash grades it by horizontal distance to Game.DogPos, and Update then damages the
 * first living enemy within 60 units. HitWall freezes it and removes it a second later. Leaving x
 * -100..1060 or dropping below y -100 also removes it.
 */
using UnityEngine;

public class Projectile : MonoBehaviour {
    public int id;
    public bool bSmash;
    public bool bUse;
    public int Judgement; //3 lucky, 2 great, 1 good, 0 fast
    public Rigidbody2D MyRigidbody2D;
    private GameScript Game;
    private bool bSplat;

    public void Init(GameScript NewGame, Vector2 Pos, Vector2 Velocity, GameObject Prefab) {
        Game = NewGame;
        id = Prefab.GetComponent<Projectile>().id;
        tk2dSprite PrefabSprite = Prefab.GetComponent<tk2dSprite>();
        if(PrefabSprite != null) {
            GetComponent<tk2dSprite>().SetSprite(PrefabSprite.SpriteName);
        }
        MyRigidbody2D = GetComponent<Rigidbody2D>();
        MyRigidbody2D.gravityScale = Prefab.GetComponent<Rigidbody2D>().gravityScale;
        MyRigidbody2D.velocity = Velocity;
        transform.position = Pos;
        bSmash = false;
        bSplat = false;
        bUse = true;
        Judgement = 0;
        // Drops a Leave still pending from an earlier HitWall, so a relaunched object is not
        // removed a second into its new flight.
        CancelInvoke();
        gameObject.SetActive(true);
    }

    public Vector3 GetPos() {
        return transform.position;
    }

    public bool CanEat(float DogX) {
        return bUse && !bSmash && transform.position.x <= DogX;
    }

    public bool CanSmash() {
        return bUse && !bSmash;
    }

    //개와 가까울수록 좋은 판정
    public void Smash() {
        bSmash = true;
        float Distance = Mathf.Abs(transform.position.x - Game.DogPos.x);
        // Example: a distance of 50 fails < 30 but passes < 70, so Judgement is 2; 120 or more
        // gives 0.
        Judgement = Distance < 30f ? 3 : Distance < 70f ? 2 : Distance < 120f ? 1 : 0;
    }

    //벽에 붙은 듯 멈췄다가 사라짐
    public void HitWall() {
        bSplat = true;
        MyRigidbody2D.velocity = Vector2.zero;
        MyRigidbody2D.gravityScale = 0f;
        Invoke("Leave", 1.0f);
    }

    private void Leave() {
        Game.RemoveProj(gameObject);
    }

    void Update() {
        if(!bUse || bSplat) {
            return;
        }
        Vector3 Pos = transform.position;
        if(bSmash) {
            for(int i=0; i<Game.EnemyDataList.Count; i++) {
                Enemy Target = Game.EnemyDataList[i];
                if(Target.HP > 0 && Vector2.Distance(Target.GetTrans().position, Pos) < 60f) {
                    // A negative heal deals damage, and Judgement 3 is passed as the flag. Only
                    // the first living enemy in range is hit before the projectile is removed.
                    Target.Heal(-MiniDogManager.GetDogPower(Game.MyGameData), id, Judgement == 3);
                    Game.RemoveProj(gameObject);
                    return;
                }
            }
        }
        if(Pos.x < -100f || Pos.x > 1060f || Pos.y < -100f) {
            Game.RemoveProj(gameObject);
        }
    }
}
