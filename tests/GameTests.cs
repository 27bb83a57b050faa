/*
 * These tests play the Game scene through the Host, mostly one "wait 0.01" or "tap" command at a
 * time. Until polls a condition between such steps, and in Play mode it also taps the way a player
 * would. Next, Feed and Bat pick the food nearest the dog and rewrite its id to force a food kind,
 * then let it be eaten or bat it back. Kill sets the ghosts' HP to zero, Clear chains Kill through
 * levels and returns the stage texts seen, and Die drains the dog's health and waits for the
 * results. Each test then checks labels, active objects, settings read through SecurityPlayerPrefs
 * and the stubs' records, such as Social.Reports and UM_ShareUtility.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Xunit.Assert;

// The Game scene played through the example host: its jobs, then the rules they rest on
public class GameTests : SceneTest {
    GameScript G => H.Game;
    float DogX => G.DogPos.x;
    List<Enemy> Ghosts => G.EnemyDataList;
    string Stage => Label("StageText");
    /// <summary>
    /// The default here is 0, unlike FieldTests' -1, so a missing setting reads the same as a
    /// stored 0.
    /// </summary>
    int Pref(string k) => SecurityPlayerPrefs.GetInt(k, 0);
    IEnumerable<int> Prefs(params string[] k) => k.Select(Pref);
    string T(int i) => G.GetLocaleText(i);
    string Clip => H.Find("dog").GetComponent<tk2dSpriteAnimator>().CurrentClip.name;
    string Sprite(string n) => H.Find(n).GetComponent<UISprite>().spriteName;
    bool Over => G.GetCurrentGameState() == GameScript.GameState.GameState_GameOver;
    int Bgm => G.MySoundManagerObj.GetComponent<SoundManager>().CurrBGMID;
    // a damage text showing
    bool Shown(string t) => PlayerLoop.Objects.Any(o => o.activeInHierarchy && o.name == "DamageUI(Clone)" && o.GetComponent<UILabel>().text == t);
    // food in flight, not batted yet
    IEnumerable<Projectile> Foods => PlayerLoop.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Projectile>()).Where(p => p != null && p.bUse && !p.bSmash);

    // the tutorial seen before
    Host Game(params object[] kv) => Start("Game", false, new object[] { "xbxh", 1 }.Concat(kv).ToArray());

    void Do(params string[] cmds) { foreach (var c in cmds) H.Do(c); }

    // frame by frame until c holds, at most s seconds; playing, as a player: bats bad food back as it nears the dog, hits a close ghost
    bool Until(Func<bool> c, float s = 10, bool play = false) {
        // The limit counts host commands, s × 60 of them, so s = 10 allows 600 steps. Until
        // returns false when the condition never held in that time.
        for (int i = 0; !c(); i++) {
            if (i >= s * 60) return false;
            // Only foods within 200 of the dog in x are considered.
            var f = Foods.Where(p => Math.Abs(p.GetPos().x - DogX) < 200).ToList();
            // Tap when exactly one nearby food is bad (id 200 or more) and less than 100 in front
            // of the dog, or when no food is nearby and some ghost can be smashed directly. With
            // two or more foods near, it never taps. So a single food with id 203 at dog + 80 is
            // batted, while one with id 101 at the same spot is left to be eaten.
            bool tap = f.Count == 1 ? f[0].id >= 200 && f[0].GetPos().x - DogX < 100 : f.Count == 0 && Ghosts.Any(e => e.CanSmashDirectly());
            H.Do(play && tap ? "tap" : "wait 0.01");
        }
        return true;
    }

    bool Play(Func<bool> c, float s = 10) => Until(c, s, true);

    // the next food to reach the dog, made of kind id
    Projectile Next(int id) {
        True(Until(() => Foods.Any()));
        // Food spawns at larger x than the dog, so the smallest x is the food closest to reaching
        // it. Rewriting id changes only its kind, not its path.
        var p = Foods.MinBy(f => f.GetPos().x);
        p.id = id;
        return p;
    }

    // it reaches the dog
    Projectile Feed(int id) { var p = Next(id); True(Until(() => !p.bUse || p.bSmash, 3)); return p; }

    // a tap when it is nearer than d to the dog
    Projectile Bat(int id, float d = 60) { var p = Next(id); True(Until(() => p.GetPos().x - DogX < d, 3)); Do("tap"); return p; }

    Enemy Ghost() { True(Until(() => Ghosts.Count > 0, 2)); return Ghosts[0]; }

    /// <summary>
    /// Play runs until a ghost exists. Then each ghost is healed by minus its own HP, leaving it at
    /// zero.
    /// </summary>
    void Kill() {
        True(Play(() => Ghosts.Count > 0, 5));
        // The loop walks a copy, so it is unaffected if Heal changes EnemyDataList.
        foreach (var e in Ghosts.ToArray()) e.Heal(-e.HP, 200, false);
    }

    // clears n levels: the stage texts seen
    List<string> Clear(int n) {
        // The list holds n + 1 texts: the starting stage and the new stage after each cleared
        // level. Clear(9) from STAGE.1 gives STAGE.1 to STAGE.10.
        var s = new List<string> { Stage };
        for (; n > 0; n--) {
            Kill();
            True(Play(() => Stage != s[^1], 3));
            s.Add(Stage);
        }
        return s;
    }

    /// <summary>
    /// The default 4.1 s covers the results, which appear 4 s after death. Results_4sAfterDeath
    /// checks that they are absent at 3.9 s.
    /// </summary>
    void Die(float wait = 4.1f) { G.Heal(-999, 200); Do("wait " + wait); }

    [Fact]
    public void Tutorial_TalksInTurn_WaitsForTheDog_ThenPlay() {
        // Start is called without Game() so that the tutorial runs.
        Start("Game");
        var said = new List<string>();
        bool slowed = false, killed = false;
        int ghosts = 0;
        // Each step records every new balloon text and notes whether time was slowed to 0.01 and
        // whether the single tutorial ghost died before the tutorial ended. Whenever time stands
        // at 0, the step checks that the phase stays the same through 2 s of waiting and then
        // taps.
        True(Until(() => {
            if (Active("TalkBalloonWindow") && Label("TalkBalloonWindowText") != said.LastOrDefault()) said.Add(Label("TalkBalloonWindowText"));
            slowed |= Time.timeScale == 0.01f;
            ghosts = Math.Max(ghosts, Ghosts.Count);
            killed |= G.TutorialPhase != -1 && ghosts == 1 && Ghosts.Count == 0;
            if (Time.timeScale == 0) {
                int phase = G.TutorialPhase;
                Do("wait 2");
                Equal(phase, G.TutorialPhase); // stopped until the tap
                Do("tap");
            }
            return G.TutorialPhase == -1;
        }, 90));
        // The balloon must have shown locale texts 80 to 96, all 17 of them, in that order.
        Equal(Enumerable.Range(80, 17).Select(T), said);
        True(slowed && killed && Active("PauseBtn") && !Active("SkipBtn"));
        // After the tutorial, "rhfem" is 100 and play starts at STAGE.1.
        Equal((100, "STAGE.1"), (Pref("rhfem"), Stage));
    }

    [Fact]
    public void Skip_LeavesTheTutorialForMain() {
        Start("Game");
        // A skip ends the host within a second and stores "xbxh" as 1, which is the value Game()
        // presets.
        Do("wait 3", "click SkipBtn", "wait 1"); True(H.Ended); Equal(1, Pref("xbxh"));
    }

    [Theory]
    [InlineData(0, "djqwjrtmxp", "100 101 102 103 104 200 201 202 203 204")]
    [InlineData(1, "StageLack", "100 101 104 105 106 205 206 207 208 209")]
    public void Food_AtTheInterval_GoodOrBadByRateAndDog(int dog, string best, string kinds) {
        // Dog 0 keeps its best level under "djqwjrtmxp" and dog 1 under "StageLack". With Mod 1
        // and a best of 1195, play starts at STAGE.1191.
        Game("Dog", dog, "Mod", 1, best, 1195);
        var ids = new List<int>();
        var gaps = new List<float>();
        float last = -1;
        string stage = "";
        Play(() => {
            // A new stage clears the last time, so the break between levels is not counted as a
            // gap.
            if (Stage != stage) (stage, last) = (Stage, -1);
            // A food is recorded while it is still within 20 of the spawn x.
            foreach (var p in Foods.Where(p => p.GetPos().x > G.SpawnPos.x - 20)) {
                ids.Add(p.id);
                if (last >= 0) gaps.Add(Time.time - last);
                last = Time.time;
            }
            return ids.Count >= 40;
        }, 40);
        Equal(40, ids.Count);
        // Every id must belong to the row's dog. Between 8 and 32 of the 40 must be good (id below
        // 200).
        All(ids, i => Contains(i.ToString(), kinds.Split(' ')));
        InRange(ids.Count(i => i < 200), 8, 32);
        // the interval, or half of it
        All(gaps, g => InRange(g, 0.29f, 0.64f));
        // At least one gap must be the full interval, not the half one.
        Contains(gaps, g => g > 0.55f);
    }

    [Fact]
    public void GoodFoodEaten_RaisesComboAndCounts() {
        Game();
        // Two good foods eaten in a row give combo 2, and the results show 2 in row 4.
        Feed(100); Feed(101); Equal("2", Label("ComboLabel"));
        Die(); Equal("2", Label("Result4Amount"));
        Equal(new[] { 1, 1, 2 }, Prefs("djqwjrtkfy", "djqwjrQu", "djqwjrwhgdms"));
    }

    [Theory]
    [InlineData(200, "Die_Food_1", "djqwjrvhrxks")]
    [InlineData(201, "Die_Food_2_1", "djqwjrtlrP")]
    [InlineData(202, "Die_Food_3", "djqwjrchzh")]
    [InlineData(203, "Die_Food_4", "djqwjrvheh")]
    [InlineData(204, "Die_Food_5_1", "djqwjrtodtjs")]
    [InlineData(205, "Die_Food_1_1", "FoodBad5")]
    [InlineData(206, "Die_Food_2_1", "FoodBad6")]
    [InlineData(207, "Die_Food_3", "FoodBad7")]
    [InlineData(208, "Die_Food_4_1", "FoodBad8")]
    [InlineData(209, "Die_Food_5_1", "FoodBad9")]
    public void BadFoodEaten_KillsInItsKindsWay(int id, string clip, string count) {
        Game();
        // Eating a bad food ends play at once. The death clip for that kind shows 1.5 s later, and
        // after 3 s more its own count is stored.
        Feed(id); True(Over);
        Do("wait 1.5"); Equal(clip, Clip);
        Do("wait 3"); Equal(1, Pref(count));
    }

    [Fact]
    public void Tap_BatsTheNearestFoodAtTheGhost() {
        Game();
        var p = Bat(200);
        // The batted food flies back toward the ghost (positive x velocity) and a judge icon
        // shows.
        True(p.bSmash && Active("JudgeIcon") && p.MyRigidbody2D.velocity.x > 0);
        var e = Ghosts[0];
        True(Until(() => e.HP < e.HPMax, 2));
        // The batted food costs the ghost exactly 10 HP, is used up, and a "10" damage text shows.
        Equal(e.HPMax - 10, e.HP);
        True(!p.bUse && Shown("10"));
    }

    [Fact]
    public void BattedBadFood_RaisesComboAndCounts() {
        Game();
        // Two bad foods batted give combo 2, shown in results row 5 and stored.
        Bat(200); Bat(203); Equal("2", Label("ComboLabel"));
        Die(); Equal(("2", 2), (Label("Result5Amount"), Pref("djqwjrskQms")));
    }

    [Fact]
    public void CloseGhostTapped_Hurt_HitInTheSlow_DiesForCoinsCountedUp() {
        // Combo 10 at chain level 10 gives a 40% coin bonus, as in the ComboBonus row for combo
        // 10.
        Game("ComboChainLv", 10, "ComboChainValue", 10);
        var e = Ghost();
        // Placing the ghost 170 from the dog makes it close enough to be tapped. The tap must hurt
        // it by 18 to 22 and show that number.
        e.GetTrans().position = new Vector3(DogX + 170, 300, 0);
        Do("tap");
        int hit = e.HPMax - e.HP;
        InRange(hit, 18, 22);
        True(Shown(hit.ToString()));
        e.GetTrans().position = new Vector3(DogX + 100, 300, 0);
        // At 100 from the dog, time slows to 0.01.
        Do("wait 0.02"); Equal(0.01f, Time.timeScale); // near: the helping slow, when a tap is a sure hit
        Do("tap"); Equal(0, e.HP);
        // With a reward of 3 and a 40% bonus, 3 × 1.4 = 4.2 shows as "+4".
        Equal("+4", Label("CoinPlusLabel")); // reward 3, combo bonus 40%
        var seen = new List<string>();
        // Because the condition is always false, Until runs all 30 steps and records CoinLabel at
        // each. The label must pass through 2 and end on 4.
        Until(() => { seen.Add(Label("CoinLabel")); return false; }, 0.5f);
        Contains("2", seen);
        Equal("4", seen[^1]);
    }

    [Fact]
    public void GhostReachingTheDog_KillsIt() {
        Game();
        // A ghost 60 from the dog, at the dog's height, raises the alert and slows time. The game
        // must be over within 3 s.
        Ghost().GetTrans().position = new Vector3(DogX + 60, G.DogPos.y, 0);
        Do("wait 0.05"); True(Active("Alert") && Time.timeScale < 1); True(Until(() => Over, 3));
        Equal("Die_Ghost_1", Clip);
    }

    [Fact]
    public void ClearedLevels_LeadOn_TenthIsBossWithMusicAndShake_AchievementAt11() {
        Game();
        // Nine clears from STAGE.1 reach STAGE.10, which plays music 4.
        Equal(Enumerable.Range(1, 10).Select(i => "STAGE." + i), Clear(9));
        Equal(4, Bgm);
        bool shook = false;
        // The shake shows as the GameScript object moving off the origin within 2 s.
        True(Play(() => shook |= G.transform.localPosition != Vector3.zero, 2));
        // Clearing level 10 leads to STAGE.11 with music 2 and reports achievement 03 at 100
        // through the Social stub.
        Equal(("STAGE.11", 2), (Clear(1)[^1], Bgm));
        Contains("progress YOUR_GPGS_ID_03 100", Social.Reports);
    }

    [Fact]
    public void Levels1191To1200Load_1201Ends() {
        // Play starts at 1191, and nine clears reach 1200. Clearing 1200 ends play within a
        // second, and the best stored is 1200.
        Game("Mod", 1, "djqwjrtmxp", 1195);
        Equal(Enumerable.Range(1191, 10).Select(i => "STAGE." + i), Clear(9));
        Kill(); True(Until(() => Over, 1));
        Do("wait 4.1"); True(Active("ResultWindow")); Equal(1200, Pref("djqwjrtmxp"));
    }

    [Fact]
    public void Angel_SavesTheDogFromOneBadFood() {
        // "fkdnqkrtm" at 1 shows the angel. The first bad food is batted back instead of eaten,
        // and the angel and the setting both go. The next bad food kills the dog, and that death
        // is counted under "djqwjrcjstk".
        Game("fkdnqkrtm", 1);
        True(Active("Angel"));
        True(Feed(201).bSmash);
        False(Over || Active("Angel"));
        Equal(0, Pref("fkdnqkrtm"));
        Feed(202); True(Over);
        Do("wait 4.1"); Equal(1, Pref("djqwjrcjstk"));
    }

    [Fact]
    public void MiniDog_FusesBeforePlay_LeavesAtDeath() {
        // The mini dog shows, and within 1.2 s it and StageText are hidden while the dog takes the
        // animation Library of MiniDogBigList[2]. Play starts about a second later. After death,
        // the mini dog is back near x -60 (within 1) and the dog's Library has changed back.
        Game("FusionDog0", 2, "MiniDog2", 3);
        var lib = G.MiniDogBigList[2].GetComponent<tk2dSpriteAnimator>().Library;
        var dog = H.Find("dog").GetComponent<tk2dSpriteAnimator>();
        True(Active("MyMiniDog"));
        Do("wait 1.2"); False(Active("MyMiniDog") || Active("StageText"));
        Same(lib, dog.Library);
        Do("wait 1"); True(Active("StageText"));
        Feed(200);
        Do("wait 1.5"); True(Active("MyMiniDog"));
        Equal(-60, H.Find("MyMiniDog").transform.position.x, 1);
        NotSame(lib, dog.Library);
    }

    [Theory]
    [InlineData(99, "ep0_ed_00")]
    [InlineData(100, "minidog_op_0 minidog_op_1 minidog_op_3")]
    [InlineData(101, "ep1_op_00 ep1_op_01")]
    [InlineData(200, "ep1_ed_00 ep1_ed_01 ep1_ed_02 ep1_ed_03")]
    [InlineData(201, "ep2_op_00 ep2_op_01")]
    [InlineData(300, "ep2_ed_00 ep2_ed_01")]
    [InlineData(301, "ep3_op_00 ep3_op_ed_01")]
    [InlineData(400, "ep3_ed_00 ep3_ed_01")]
    public void ForcedStory_ShowsItsPictures_ThenMain(int level, string pictures) {
        // Start is called without Game() so that the stored "Story" level forces a story. The host
        // must end after showing the row's pictures in order, with "Story" reset to 0.
        Start("Game", false, "Story", level);
        var seen = new List<string>();
        True(Until(() => {
            foreach (var n in new[] { "StorySprite_Main", "StorySprite_Sub" })
                if (Active(n) && H.Find(n).GetComponent<tk2dSprite>().SpriteName is var s && !seen.Contains(s)) seen.Add(s);
            return H.Ended;
        }, 20));
        Equal(pictures, string.Join(" ", seen));
        Equal(0, Pref("Story"));
    }

    [Theory]
    [InlineData(101, true)]
    [InlineData(105, false)]
    public void StoryLevelCleared_PlaysStory_UnlessPassed(int best, bool story) {
        // Both bests start play at STAGE.101: (101 − 1) / 10 × 10 + 1 and (105 − 1) / 10 × 10 + 1
        // in integer division. Clearing 101 shows the story only when the best has not already
        // passed it.
        Game("Mod", 1, "djqwjrtmxp", best);
        Kill();
        bool shown = false;
        True(Play(() => { shown |= Active("StoryBG"); return Stage == "STAGE.102" && Active("UIRoot"); }, 15));
        Equal(story, shown);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void Results_4sAfterDeath_RecordsPerDog_Rows_Gems(int dog) {
        // the dog's bests: coins 10, ghosts 1, level 2 (1 cleared); the other dog's would mark the other rows
        string[] mine = { "1rpdlarhfem", "1rpdlacjcl", "djqwjrtmxp" }, other = { "1GameGoldLack", "1GameGhostLack", "StageLack" };
        // For dog 1, its own keys become "mine", so both dogs get the same values.
        if (dog == 1) (mine, other) = (other, mine);
        // Values 10, 1 and 2 go to the dog's own keys and 0, 5 and 9 to the other dog's.
        Game(mine.Concat(other).SelectMany((k, i) => new object[] { k, new[] { 10, 1, 2, 0, 5, 9 }[i] }).Concat(new object[] { "Dog", dog, "djqwjrrhfem", 100 }).ToArray());
        // Two clears move play from STAGE.1 to STAGE.3.
        Clear(2);
        Die(3.9f); False(Active("ResultWindow"));
        Do("wait 0.2"); True(Active("ResultWindow"));
        // 6 coins: no record; 2 ghosts and 2 levels cleared: records
        Equal(("6", false, "2", "(+1)", true), (Label("Result1Amount"), Active("Result1New"), Label("Result3Amount"), Label("Result3Record"), Active("Result3New")));
        Equal(("Level 2", "(+1)", true), (Label("Result0Amount"), Label("Result0Record"), Active("Result0New")));
        Equal(dog == 0 ? "ach13" : "ach19", Sprite("ResultTroppyIcon"));
        // The dog's coin best stays 10, since this run earned 6. Its ghost best rises from 1 to 2
        // and its level best from 2 to 3, while the other dog's values stay as they were.
        Equal(new[] { 10, 2, 3, 0, 5, 9 }, Prefs(mine.Concat(other).ToArray()));
        // "djqwjrrhfem" goes from 100 to 106 by the 6 coins, "rhfem" is 6, this is play 1, and
        // FreeGem is 10, shown as the "x10" gem row.
        Equal(new[] { 106, 2, 6, 1, 10 }, Prefs("djqwjrrhfem", "djqwjrdbfud", "rhfem", "GamePlayCount", "FreeGem"));
        Equal("x10", Label("Result6Amount"));
        Do("wait 1.5"); Equal("10", Label("GemText"));
        Contains("score YOUR_GPGS_ID_01 106", Social.Reports);
        Contains("score YOUR_GPGS_ID_30 2", Social.Reports);
    }

    [Fact]
    public void ResultToMain_TheFirstResultsOnlyOfferIt() {
        Game();
        // The first results offer none of replay, ad or share, only the return to main, which ends
        // the host after its 0.5 s fade.
        Die(); False(Active("ResultReplayBtn") || Active("ResultSeeADBtn") || Active("ResultShareBtn"));
        Do("click ResultReturnToMainBtn"); False(H.Ended);
        Do("wait 0.5"); True(H.Ended);
    }

    [Fact]
    public void Replay_GameAgain_NoSecondFirstPlayGems() {
        // With "vkdnjfpqpf" at 2, the result buttons are offered. Replay builds a new GameScript,
        // and the second run shows no gem row and adds no gems.
        Game("vkdnjfpqpf", 2);
        Die();
        var first = G;
        Do("click ResultReplayBtn", "wait 0.5"); NotSame(first, G);
        Equal("STAGE.1", Stage);
        Die(); False(Active("ResultSlot6"));
        Equal(new[] { 10, 2 }, Prefs("FreeGem", "GamePlayCount"));
    }

    [Theory]
    [InlineData(ShowResult.Failed, 0, false, 106, 0)]
    [InlineData(ShowResult.Failed, 5, false, 105, 0)]
    [InlineData(ShowResult.Skipped, 0, false, 107, 0)]
    [InlineData(ShowResult.Finished, 0, false, 108, 2)]
    [InlineData(ShowResult.Finished, 4, false, 328, 12)]
    [InlineData(ShowResult.Finished, 4, true, 108, 2)]
    public void Ad_EachResult_FifthFinishedGivesBonus(ShowResult r, int seen, bool claimed, int text, int gems) {
        // A failed or skipped ad only shows its text. A finished ad gives 2 gems. When 4 ads have
        // been seen before, a finished one gives 12 with text 328, unless today's bonus is already
        // stored. The ad count grows only when gems are given, and the ad button hides once they
        // are.
        Game("vkdnjfpqpf", 2, "RewardADPlayCount", seen, "FreeGem_SeeADComplete", claimed ? int.Parse(DateTime.Now.ToString("yyyyMMdd")) : 0);
        Die();
        int had = Pref("FreeGem");
        Advertisement.NextResult = r;
        Do("click ResultSeeADBtn"); Equal(r, Advertisement.LastResult); True(Active("ResultWindow"));
        Equal(T(text), Label("AlramWindowText"));
        Equal((gems, seen + (gems > 0 ? 1 : 0)), (Pref("FreeGem") - had, Pref("RewardADPlayCount")));
        Equal(gems == 0, Active("ResultSeeADBtn"));
        if (gems > 0) Equal("x " + gems, Label("AlramWindowIconText"));
    }

    [Fact]
    public void Share_DaysFirstGivesGems_ShownAfter() {
        Game("vkdnjfpqpf", 2);
        // The share bonus shows after 5.6 s. The first share gives 10 gems, so FreeGem is 20 while
        // the label still reads 10 and counts up within 1.5 s. A second share on the same day
        // gives none.
        Die(5.6f); Equal("+ 10", Label("ResultShareBonus"));
        Do("click ResultShareBtn"); True(Active("ShareWindow"));
        Do("click ShareCommonBtn", "wait 0.1");
        Equal(("Media", "[0 " + T(345) + "] " + T(236)), (UM_ShareUtility.LastWhere, UM_ShareUtility.LastMessage));
        False(Active("ShareWindow") || Active("ResultShareBonus"));
        Equal((20, "10"), (Pref("FreeGem"), Label("GemText")));
        Do("wait 1.5"); Equal("20", Label("GemText"));
        Do("click ResultShareBtn", "click ShareTwitterBtn", "wait 0.1");
        Equal(("Twitter", 20), (UM_ShareUtility.LastWhere, Pref("FreeGem")));
    }

    [Fact]
    public void Pause_StopsTime_ResumeCounts321() {
        Game();
        Do("wait 2", "click PauseBtn"); True(Active("PauseWindow"));
        // The pause sets time scale to 0 and the ghost must not move during 2 s.
        Equal((0f, T(70)), (Time.timeScale, Label("PauseWindowTitle")));
        var ghost = Ghosts[0].GetTrans();
        var at = ghost.position;
        Do("wait 2"); Equal(at, ghost.position);
        Do("click PauseResumeBtn");
        float from = Time.unscaledTime;
        var counts = new List<string>();
        True(Until(() => {
            if (Active("PauseResumeCountText") && Label("PauseResumeCountText") != counts.LastOrDefault()) counts.Add(Label("PauseResumeCountText"));
            return Time.timeScale == 1;
        }, 5));
        InRange(Time.unscaledTime - from, 2.9f, 3.2f);
        // Intersect keeps the order of counts and drops any other text, so this checks that 3, 2
        // and 1 appeared in that order. Resume takes about 3 s of unscaled time.
        Equal(new[] { "3", "2", "1" }, counts.Intersect(new[] { "3", "2", "1" }));
        False(Active("PauseWindow"));
        Do("wait 0.1"); NotEqual(at, ghost.position);
    }

    [Fact]
    public void ToTitle_Asks_CancelCloses_OkFadesToMain() {
        Game();
        // "To title" asks first. Cancel returns to the pause window, and OK shows the black fade
        // and ends the host 0.5 s later.
        Do("wait 1", "click PauseBtn", "click PauseToTitleBtn"); True(Active("QuestionWindow"));
        Equal(T(201), Label("QuestionWindowDescText"));
        Do("click QuestionWindowCancelBtn", "wait 0.5");
        True(!Active("QuestionWindow") && Active("PauseWindow"));
        Do("click PauseToTitleBtn", "click QuestionWindowOKBtn"); True(Active("Black") && !H.Ended);
        Do("wait 0.5"); True(H.Ended);
    }

    [Fact]
    public void AppPaused_PausesTheGame() {
        Game();
        // After the app resumes, the game stays paused with its window open.
        Do("wait 1", "pause", "resume"); True(G.bPaused && Active("PauseWindow")); Equal(0, Time.timeScale);
    }

    [Fact]
    public void BackKey_Android_Pauses_ClosesQuestion_Resumes() {
        // On Android, escape first pauses the game, then closes the question window, and finally
        // resumes, which starts the count.
        Start("Game", true, "xbxh", 1);
        Do("wait 1", "key escape"); True(Active("PauseWindow"));
        Do("wait 0.5", "click PauseToTitleBtn", "key escape", "wait 0.5");
        True(!Active("QuestionWindow") && Active("PauseWindow"));
        Do("key escape", "wait 0.5"); True(!Active("PauseWindow") && Active("PauseResumeCountText"));
    }

    [Fact]
    public void Level91WithLucky_UnlocksLack() {
        // A best of 95 with Mod 1 starts at STAGE.91. "Lack" is stored as 531 and the balloon
        // shows text 135, then closes within 1.6 s.
        Game("Mod", 1, "djqwjrtmxp", 95);
        Equal(531, Pref("Lack"));
        True(Active("TalkBalloonWindow"));
        Equal(T(135), Label("TalkBalloonWindowText"));
        Do("wait 1.6"); False(Active("TalkBalloonWindow"));
    }

    [Theory]
    [InlineData(0, SystemLanguage.Korean, 0)]
    [InlineData(1, SystemLanguage.English, 1)]
    [InlineData(2, SystemLanguage.English, 2)]
    [InlineData(3, SystemLanguage.English, 3)]
    [InlineData(-1, SystemLanguage.Japanese, 2)]
    public void Labels_InTheChosenLanguage(int lang, SystemLanguage system, int shown) {
        Application.systemLanguage = system;
        Game("djsdj", lang);
        Do("click PauseBtn");
        // A stored language wins over the system one, as in the Korean-system row that shows 0.
        // The -1 row falls back to the system language, Japanese (2).
        var texts = G.MyGameData.LocaleList[shown].LocaleText;
        foreach (var (n, i) in new[] { ("ResultReturnToMainText", 65), ("SkipText", 234), ("PauseWindowTitle", 70) }) {
            Equal(texts[i], Label(n));
            // Language 0 must be all printable ASCII, and every other language must contain some
            // non-ASCII character.
            Matches(shown == 0 ? "^[ -~]+$" : "[^\\x00-\\x7F]", Label(n));
        }
    }

    // the rules the jobs rest on

    [Theory]
    [InlineData(0, 1, 0, null)]
    [InlineData(0, 4, 0, "0%")]
    [InlineData(0, 5, 0, "20%")]
    [InlineData(0, 10, 0, "40%")]
    [InlineData(0, 50, 0, "80%")]
    [InlineData(0, 100, 0, "140%")]
    [InlineData(0, 300, 0, "240%")]
    [InlineData(0, 500, 0, "300%")]
    [InlineData(0, 5, 1, "60%")]
    [InlineData(1, 10, 6, "140%")]
    public void ComboBonus_StepsWithCombo_AndFrontFootLink(int dog, int combo, int link, string pct) {
        // The extra key is "zhaqhfpqpf" for dog 0 and "ComboLack" for dog 1. With combo 1 the
        // bonus panel is hidden, and combo 4 shows 0%. A link of 1 raises combo 5 from 20% to 60%.
        Game("Dog", dog, "ComboChainLv", 10, "ComboChainValue", combo, dog == 0 ? "zhaqhfpqpf" : "ComboLack", link);
        Equal(pct != null, Active("ComboBonusPanel"));
        if (pct != null) Equal(pct, Label("ComboBonusLabel"));
    }

    [Theory]
    [InlineData(0, 5, 0, false)]
    [InlineData(0, 2, 5, false)]
    [InlineData(0, 5, 5, true)]
    [InlineData(1, 5, 5, true)]
    public void BattedGoodFood_BreaksCombo_UnlessGuarded(int dog, int combo, int guard, bool holds) {
        bool held = false;
        // The guard holds only some of the time, so each try starts a new game: up to 40 tries
        // where it should hold and 6 where it should not.
        for (int i = 0; i < (holds ? 40 : 6) && !held; i++) {
            Game("Dog", dog, "ComboChainLv", 10, "ComboChainValue", combo, dog == 0 ? "zhaqhqhghfpqpf" : "ComboGuardLack", guard);
            Bat(100);
            held = Active("ComboGuardWindow");
            Equal(held, Active("ComboBonusPanel"));
            // A held guard keeps the bonus panel and still counts the batted food, so the combo
            // rises by one.
            if (held) Equal((combo + 1).ToString(), Label("ComboLabel"));
        }
        Equal(holds, held);
    }

    // the tap comes at the first frame nearer than d; food moves 7.5 a frame
    [Theory]
    [InlineData(30, "judge_lucky")]
    [InlineData(38, "judge_great")]
    [InlineData(78, "judge_good")]
    [InlineData(128, "judge_fast")]
    public void Smash_JudgedByNearness(float d, string icon) {
        Game();
        Bat(200, d); Equal(icon, Sprite("JudgeIcon"));
    }

    [Theory]
    [InlineData("fkdn", 531, false)]
    [InlineData("fkdn", 530, true)]
    [InlineData("fkdnqkrtm", 0, true)]
    public void BadFoodEaten_KillsUnlessAngel(string key, int v, bool dies) {
        // "fkdn" at 531 brings the angel and 530 does not. "fkdnqkrtm" at 0 gives no angel either.
        Game(key, v);
        Equal(!dies, Active("Angel"));
        var p = Feed(200);
        Equal((dies, dies), (Over, !p.bUse));
    }

    [Theory]
    [InlineData(0, 0, 50, 1)]
    [InlineData(0, 1, 10, 1)]
    [InlineData(0, 1, 11, 11)]
    [InlineData(0, 1, 1200, 1191)]
    [InlineData(1, 1, 35, 31)]
    public void StartLevel_ModOne_TensBelowTheBest(int dog, int mod, int best, int start) {
        // Every row fits a start of (best − 1) / 10 × 10 + 1 in integer division when Mod is 1.
        // For example, 35 gives 31, 11 gives 11, 10 gives 1 and 1200 gives 1191. The Mod 0 row
        // starts at 1.
        Game("Dog", dog, "Mod", mod, dog == 0 ? "djqwjrtmxp" : "StageLack", best);
        Equal("STAGE." + start, Stage);
    }

    // kept while paused; in play an app pause pauses first, so it shows at an app pause once play is over
    [Fact]
    public void AlarmWhilePaused_Kept_ShownAtAppPauseAfterPlay() {
        Game();
        Do("wait 1", "click PauseBtn");
        // The message is kept in PreservedAlramMessage, and no alarm window opens while paused.
        G.OnClickShowAlram("hello");
        False(Active("AlramWindow"));
        Equal("hello", G.PreservedAlramMessage);
        Do("pause"); False(Active("TalkBalloonWindow"));
        Do("click PauseResumeBtn", "wait 3.5");
        Die(0.1f);
        // After death, an app pause shows the kept message in the talk balloon.
        Do("pause"); True(Active("TalkBalloonWindow")); Equal("hello", Label("TalkBalloonWindowText"));
    }

    [Theory]
    [InlineData(0, "djqwjrzhaqh", 9, "djqwjrtmxp", 9, 0, 1)]
    [InlineData(0, "djqwjrzhaqh", 10, "djqwjrtmxp", 49, 2, 2)]
    [InlineData(1, "djqwjrzhaqh", 100, "djqwjrdbfud", 9, 3, 2)]
    [InlineData(0, "djqwjrskQms", 5000, "djqwjrvmfxka", 3600, 5, 3)]
    public void Stars_CountGoalsReached_UnlockMotions(int dog, string k1, int v1, string k2, int v2, int stars, int motions) {
        Game("Dog", dog, k1, v1, k2, v2);
        Die(); Equal(stars, Pref("tmxk"));
        // The first `motions` motions of the dog are set to 1 under "Motion{dog}_{i}" and the rest
        // stay 0.
        for (int i = 0; i < 8; i++) Equal(i < motions ? 1 : 0, Pref("Motion" + dog + "_" + i));
    }
}
