// The Unity host's part: builds a scene as its scene file would, then runs commands.
using System;
using System.Collections.Generic;
using static System.Globalization.CultureInfo;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds a Game or Field scene in memory as its scene file would, then runs text commands against
/// it. Load resets the player loop, makes blank prefab objects under an inactive root, lays out the
/// UI from a compact spec string, adds the scene script and hands it fields and button handlers by
/// name. Do parses one command, advances frames through PlayerLoop and, when the script has asked
/// for another scene, loads that scene or ends the run. Objs maps each name to the last object made
/// with it. Wires holds buttons until the scene script exists to receive their clicks.
/// </summary>
public class Host {
    public GameScript Game;
    public FieldScene Field;
    /// <summary>
    /// Whichever of Game or Field this load made; reflected fields and handlers with no target of
    /// their own go to it.
    /// </summary>
    public MonoBehaviour Script;
    public bool Ended;
    /// <summary>
    /// Kept so a scene loaded later by Do uses the same platform as the first load.
    /// </summary>
    bool Android;
    /// <summary>
    /// Name to object; a later object with the same name replaces the entry, and At, Build and
    /// field matching all look names up here.
    /// </summary>
    Dictionary<string, GameObject> Objs = new();
    /// <summary>
    /// Button, target and handler name; a null target stands for the scene script, bound at the end
    /// of Load.
    /// </summary>
    List<(UIButton b, MonoBehaviour m, string h)> Wires = new();

    // name:parent:components:handler; '-' inactive, parent "/" root, none: the previous entry's. L UILabel, S UISprite,
    // V UILabel_SmoothValue, P/C/A/O TweenPosition/Scale/Alpha/Color, W SSTween, K tk2dSprite, N tk2dSpriteAnimator,
    // T/Q Tk2dTweenAlpha/Position, Y MiniDogFusion, X MainDog, B UIButton; a handler adds a UIButton calling the scene script
    const string GameSpec = "UIRoot:/ UIPanel:UIRoot -Angel:/:K -Alert::K BG::K dog::KN -MyMiniDog::KNY -StoryBG::KT -StorySprite_Main::KQ " +
        "-StorySprite_Sub::K Black:UIPanel:S CoinWindow::SCO GemPanel::SCO StageText::L -PauseResumeCountText::LC ComboWindow " +
        "-JudgeIcon::SCA PauseBtn::S:OnClickPause -SkipBtn::S:OnClickSkip -AlramWindow::SPA -TalkBalloonWindow::SPC " +
        "-TalkBalloonWindowBackboard::SO -QuestionBackboard::S -QuestionBackboardLucky::S -PauseWindow::SP -QuestionWindow::SP " +
        "-ResultWindow::S -ShareWindow::S CoinLabel:CoinWindow:LV -CoinPlusLabel::LPA CoinEffectDestObj GemText:GemPanel:LV GemIcon::S " +
        "-ComboPanel:ComboWindow:W -ComboBonusPanel::W -ComboGuardWindow::SPA -ComboChainWindow::S ComboLabel:ComboPanel:L " +
        "ComboBonusLabel:ComboBonusPanel:L SkipText:SkipBtn:L AlramWindowText:AlramWindow:L AlramWindowIcon::S AlramWindowIconText::L " +
        "TalkBalloonWindowText:TalkBalloonWindow:L PauseWindowTitle:PauseWindow:L PauseResumeBtn::S:OnClickPauseToResume " +
        "PauseToTitleBtn::S:OnClickPauseToTitle PauseWindowResumeText:PauseResumeBtn:L PauseWindowResultToMainText:PauseToTitleBtn:L " +
        "QuestionWindowTitle:QuestionWindow:L QuestionWindowTitleIcon::S QuestionWindowDescText::L QuestionWindowOKBtn::SB " +
        "QuestionWindowCancelBtn::SB QuestionWindowOKText:QuestionWindowOKBtn:L QuestionWindowCancelText:QuestionWindowCancelBtn:L " +
        "ResultTitle:ResultWindow:L ResultTroppyIcon::S ResultWindowGemIcon::S ResultReturnToMainBtn::S:OnClickResultToMain " +
        "ResultSeeADBtn::S:OnClickSeeAD ResultReplayBtn::S:OnClickResultToReplay ResultShareBtn::S:OnClickShareWindow " +
        "ResultReturnToMainText:ResultReturnToMainBtn:L ResultSeeADBtnText:ResultSeeADBtn:L ResultSeeADBtnBonus::L " +
        "ResultReplayText:ResultReplayBtn:L ResultShareText:ResultShareBtn:L ResultShareBonus::L ShareCommonBtn:ShareWindow" + Share +
        " ShareCloseBtn::S:OnClickShareWindowClose";

    /// <summary>
    /// Same format as GameSpec, and it also ends with ShareCommonBtn so the Share tail can add two
    /// sibling buttons under ButtonWindow.
    /// </summary>
    const string FieldSpec = "UIRoot:/ MyDog::KNX Black:UIRoot:S ButtonWindow::P ValueWindow SettingWindow::SP DogWindow::SP -TipPanel::SPA " +
        "MainBtn0:ButtonWindow:L:OnClickBackHouse MainBtn1::L:OnClickDogWindow SettingBtn::S:OnClickSettingWindow " +
        "CoinText:ValueWindow:L StarText::L GemPanel::SCO CouponText:GemPanel:LV GemIcon::S SettingWindowTitle:SettingWindow:L " +
        "SettingWindowSoundIcon::S:OnClickSettingSound SettingWindowLanguageText::L:OnClickSettingLanguage " +
        "SettingWindowCloseBtn::S:OnClickSettingWindowClose SettingWindowSoundText:SettingWindowSoundIcon:L " +
        "SettingWindowLanguageValueText:SettingWindowLanguageText:L DogWindowTitle:DogWindow:L DogWindowDesc::L " +
        "DogWindowLuckyBtn::L:OnClickDogLucky DogWindowLackBtn::L:OnClickDogLack DogWindowCloseBtn::S:OnClickDogWindowClose " +
        "DogWindowLackLock:DogWindowLackBtn:L TipText:TipPanel:L ShareCommonBtn:ButtonWindow" + Share;

    /// <summary>
    /// Spliced after a ShareCommonBtn name and parent: it gives that button a sprite and handler,
    /// and the next two buttons, having no parent of their own, take the same parent.
    /// </summary>
    const string Share = ":S:OnClickShareCommon ShareFacebookBtn::S:OnClickShareFacebook ShareTwitterBtn::S:OnClickShareTwitter";

    /// <summary>
    /// Clip names every dog library gets, besides Main_0 to Main_8 added in Anim.
    /// </summary>
    const string Clips = "Idle Yes No Yum Die_Food_1 Die_Food_1_1 Die_Food_2 Die_Food_2_1 Die_Food_3 Die_Food_4 Die_Food_4_1 Die_Food_5 Die_Food_5_1 Die_Ghost_1";

    /// <summary>
    /// Among all objects of that name, active ones sort first because false orders before true;
    /// null when there is none.
    /// </summary>
    public GameObject Find(string name) => PlayerLoop.Objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();

    public void Load(string scene, bool android) {
        bool g = scene == "Game";
        // Only Game and Field exist; any other name throws before anything is reset.
        if (!g && scene != "Field") throw new ArgumentException("no scene " + scene);
        PlayerLoop.Reset();
        Android = android;
        // Scripts that branch on Application.platform see Android or a Linux player, according to
        // the flag.
        Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
        // Cleared so names and buttons from a previous load cannot reach this load's lookups or
        // wiring.
        Objs.Clear();
        Wires.Clear();
        Game = null;
        Field = null;

        // prefabs, blank art, under an inactive root so they do not run
        var pre = Obj("Prefabs");
        pre.SetActive(false);
        var pd = Obj("PrefabData").AddComponent<PrefabData>();
        // Food ids 100 to 106 are good and 200 to 209 bad; Pre gives each a Projectile because the
        // ids are below 300.
        pd.GoodProList = Range(7, i => Pre("food", 100 + i, pre));
        pd.BadProjList = Range(10, i => Pre("food", 200 + i, pre));
        // Ghost ids: i from 0 to 4 gives 300 to 304, i from 5 to 7 gives 350 to 352 (345 + i).
        pd.EnemyGOList = Range(8, i => Pre("ghost", i < 5 ? 300 + i : 345 + i, pre));
        // Two dog libraries; both scenes copy DogList[0]'s library onto their dog through Idle.
        pd.DogList = Range(2, i => Anim("Dog" + i, pre));
        var data = Obj("GameData").AddComponent<GameData>();
        var snd = Obj("SoundManager").AddComponent<SoundManager>();
        // Named empty clips, 5 music and 38 effect slots, told apart only by position.
        snd.BGMList = Range(5, i => new AudioClip { name = "bgm" + i });
        snd.SFXList = Range(38, i => new AudioClip { name = "sfx" + i });

        // Build runs before the scene script exists, so its handlers are only recorded in Wires
        // here.
        Build(g ? GameSpec : FieldSpec);
        var s = Obj(g ? "GameScript" : "FieldScene");
        // Eight effect objects and one UI gem effect, all under the inactive prefab root.
        s.AddComponent<EffectManager>().EffectList = Range(8, i => Obj("Effect" + i, pre, "K"));
        s.AddComponent<UIEffectManager>().EffectList = new() { Obj("GemEffect", pre, "S") };
        if (g) {
            s.AddComponent<CamShake>();
            Script = Game = s.AddComponent<GameScript>();
            Game.SpawnPos = new Vector2(900, 200);
            Game.DefaultHP = 10;
            Game.MiniDogBigList = Range(6, i => Anim("MiniDogBig" + i, pre));
            Obj("DamageUI", pre, "L").AddComponent<DamageText>();
            // Seven result rows under ResultWindow, each with title, amount and record labels and
            // a new-record icon that has sprite, colour and position tweens.
            Game.ResultList = Range(7, i => {
                var r = Obj("ResultSlot" + i, Objs["ResultWindow"]);
                var rs = r.AddComponent<ResultSlot>();
                rs.TextTitle = Obj("Result" + i + "Title", r, "L");
                rs.TextAmount = Obj("Result" + i + "Amount", r, "L");
                rs.TextNewRecord = Obj("Result" + i + "Record", r, "L");
                rs.NewIcon = Obj("Result" + i + "New", r, "SOP");
                return r;
            });
            // the rows and result buttons open from (1,0,1), played as the results window opens
            foreach (var r in Game.ResultList.Concat(new[] { "ResultReturnToMainBtn", "ResultSeeADBtn", "ResultReplayBtn", "ResultShareBtn" }.Select(n => Objs[n]))) {
                var ts = r.AddComponent<TweenScale>();
                ts.from = new Vector3(1, 0, 1);
                ts.duration = 0.3f;
            }
            // MiniDogFusion gets the game directly, since the field matching below fills only the
            // scene script.
            Objs["MyMiniDog"].GetComponent<MiniDogFusion>().Game = Game;
            At("MyMiniDog", -60, 200);
            At("dog", 150, 200);
            // Background and story sprites sit at (480,320), the same local point as UIRoot.
            foreach (var n in new[] { "BG", "StoryBG", "StorySprite_Main", "StorySprite_Sub" }) At(n, 480, 320);
            At("CoinWindow", -380, 280);
            At("GemPanel", -150, 280);
            Idle(Objs["dog"], pd.DogList[0]);
            // The main story sprite slides down from y 570 to y 320 when its tween plays.
            var tp = Objs["StorySprite_Main"].GetComponent<Tk2dTweenPosition>();
            tp.from = new Vector3(480, 570, 0);
            tp.to = new Vector3(480, 320, 0);
        }
        else {
            Script = Field = s.AddComponent<FieldScene>();
            At("MyDog", 300, 200);
            Idle(Objs["MyDog"], pd.DogList[0]);
            Field.MainBtn = new() { Objs["MainBtn0"], Objs["MainBtn1"] };
            // Eight motion entries under UIRoot; their buttons call each Motion's own OnClick, not
            // the scene script.
            Field.MotionList = Range(8, i => {
                var o = Obj("Motion" + i, Objs["UIRoot"], "S");
                var m = o.AddComponent<Motion>();
                m.MotionIdx = i;
                m.NameText = Obj("Motion" + i + "Name", o, "L");
                m.LockIcon = Obj("Motion" + i + "Lock", o, "S");
                m.LockIcon.GetComponent<UISprite>().spriteName = "lock";
                m.MyDog = Objs["MyDog"];
                m.MyFieldScene = Field;
                Wires.Add((o.AddComponent<UIButton>(), m, "OnClick"));
                return o;
            });
            var fps = Obj("FPSCounter", Objs["UIRoot"], "L");
            fps.AddComponent<GUIText>();
            fps.AddComponent<FPSCounter>();
        }
        // Children were placed with local positions, so UIRoot's offset carries them: CoinWindow
        // at (-380,280) under UIPanel ends at (100,600) in world space.
        At("UIRoot", 480, 320);
        // Registered under this name so the matching step below hands the sound object to a field
        // called MySoundManagerObj.
        Objs["MySoundManagerObj"] = snd.gameObject;
        // Each public field of the scene script whose name matches gets a value: MyGameData and
        // MyPrefabData take those components, any other name takes the object of that name, and a
        // field is set only when its type accepts the value, so GameObject fields fill while
        // component-typed fields stay unset.
        foreach (var f in Script.GetType().GetFields())
            if ((f.Name == "MyGameData" ? data : f.Name == "MyPrefabData" ? (object)pd : Objs.GetValueOrDefault(f.Name)) is { } v && f.FieldType.IsInstanceOfType(v))
                f.SetValue(Script, v);
        // Runs once the script exists: a null target means the scene script, and
        // Delegate.CreateDelegate throws if the target has no method of the handler's name fitting
        // EventDelegate.Callback.
        foreach (var (b, m, h) in Wires)
            EventDelegate.Add(b.onClick, (EventDelegate.Callback)Delegate.CreateDelegate(typeof(EventDelegate.Callback), m ?? Script, h));
    }

    // the animator's library and its clip played automatically, as set in the inspector
    static void Idle(GameObject o, GameObject lib) {
        var a = o.GetComponent<tk2dSpriteAnimator>();
        a.Library = lib.GetComponent<tk2dSpriteAnimator>().Library;
        a.Play("Idle");
    }

    /// <summary>
    /// Range(3, f) gives [f(0), f(1), f(2)]; ToList builds it at once, so f runs exactly n times.
    /// </summary>
    static List<T> Range<T>(int n, Func<int, T> f) => Enumerable.Range(0, n).Select(f).ToList();

    // food (Projectile, Rigidbody2D) or ghost (Enemy)
    GameObject Pre(string n, int id, GameObject pre) {
        // Named by kind and id, such as food105, with a sprite of the same name.
        var o = Obj(n + id, pre, "K");
        o.GetComponent<tk2dSprite>().SetSprite(n + id);
        // Ids below 300 are food and the rest ghosts, matching the ranges set in Load.
        if (id < 300) {
            o.AddComponent<Projectile>().id = id;
            o.AddComponent<Rigidbody2D>();
        }
        else o.AddComponent<Enemy>().id = id;
        return o;
    }

    void At(string n, float x, float y) => Objs[n].transform.localPosition = new Vector3(x, y, 0);

    // an object whose animator holds every clip the code plays: Idle loops, the others play once (4 frames at 12 fps)
    GameObject Anim(string name, GameObject pre) {
        var o = Obj(name, pre, "KN");
        // 23 clips, the 14 in Clips plus Main_0 to Main_8, each 4 frames at 12 fps, so a one-shot
        // clip lasts 4/12 ≈ 0.33 s.
        o.GetComponent<tk2dSpriteAnimator>().Library = new tk2dSpriteAnimation {
            clips = Clips.Split(' ').Concat(Enumerable.Range(0, 9).Select(i => "Main_" + i)).Select(c => new tk2dSpriteAnimationClip {
                name = c, fps = 12, frames = new tk2dSpriteAnimationFrame[4],
                wrapMode = c == "Idle" ? tk2dSpriteAnimationClip.WrapMode.Loop : tk2dSpriteAnimationClip.WrapMode.Once
            }).ToArray()
        };
        return o;
    }

    void Build(string spec) {
        // Current parent; an entry with an empty parent field keeps the previous entry's.
        string par = "/";
        foreach (var e in spec.Split(' ')) {
            // The ":::" padding guarantees four fields: "PauseBtn::S:OnClickPause" gives name
            // PauseBtn, empty parent, kinds S and handler OnClickPause, while "UIRoot:/" gives
            // empty kinds and handler.
            var p = (e.TrimStart('-') + ":::").Split(':');
            if (p[1] != "") par = p[1];
            // A named parent must already be in Objs, so the spec lists parents before children;
            // "/" means no parent.
            var o = Obj(p[0], par == "/" ? null : Objs[par], p[2]);
            // AddMissingComponent avoids a second UIButton when the kinds already held B; the null
            // target is bound to the scene script at the end of Load.
            if (p[3] != "") Wires.Add((NGUITools.AddMissingComponent<UIButton>(o), null, p[3]));
            // Deactivated after its components are added; the "-" is checked on the raw entry.
            if (e[0] == '-') o.SetActive(false);
        }
    }

    GameObject Obj(string name, GameObject parent = null, string kinds = "") {
        var o = new GameObject(name);
        // worldPositionStays false keeps the new object's local position at zero under its parent.
        if (parent != null) o.transform.SetParent(parent.transform, false);
        // Overwrites any earlier object of the same name, so later lookups find this one.
        Objs[name] = o;
        foreach (var k in kinds) {
            // Each letter adds one component; any letter outside the table, such as B, adds a
            // UIButton.
            Component c = k switch {
                'L' => o.AddComponent<UILabel>(), 'S' => o.AddComponent<UISprite>(), 'V' => o.AddComponent<UILabel_SmoothValue>(),
                'P' => o.AddComponent<TweenPosition>(), 'C' => o.AddComponent<TweenScale>(), 'A' => o.AddComponent<TweenAlpha>(),
                'O' => o.AddComponent<TweenColor>(), 'W' => o.AddComponent<SSTween>(), 'K' => o.AddComponent<tk2dSprite>(),
                'N' => o.AddComponent<tk2dSpriteAnimator>(), 'T' => o.AddComponent<Tk2dTweenAlpha>(), 'Q' => o.AddComponent<Tk2dTweenPosition>(),
                'Y' => o.AddComponent<MiniDogFusion>(), 'X' => o.AddComponent<MainDog>(), _ => o.AddComponent<UIButton>()
            };
            // tweens wait until the code plays them
            if (c is UITweener t) {
                t.enabled = false;
                t.duration = 0.3f;
            }
            // Alpha tweens start from fully transparent.
            if (c is TweenAlpha a) a.from = 0;
        }
        return o;
    }

    public string Do(string line) {
        // At most two parts, the command and the rest, so an argument may hold spaces.
        var a = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string r = "";
        switch (a.Length > 0 ? a[0] : "") {
            case "": break;
            case "wait":
                // Seconds become frames at 60 each, rounded: "wait 1.5" runs 90 frames and "wait
                // 0.01" one; the loop stops early once the script asks for a scene.
                for (int n = (int)Math.Round(float.Parse(a[1], InvariantCulture) * 60); n > 0 && SceneManager.RequestedScene == null; n--)
                    PlayerLoop.Frame();
                break;
            // A mouse press, then one frame for scripts to read it.
            case "tap": Input.SetMouseButtonDown(); PlayerLoop.Frame(); break;
            // Escape, which Unity reports for the Android back key, then one frame.
            case "key": Input.SetKey(KeyCode.Escape); PlayerLoop.Frame(); break;
            case "click": r = Click(a[1]); PlayerLoop.Frame(); break;
            case "pause": case "resume":
                ((dynamic)Script).OnApplicationPause(a[0] == "pause");
                break;
            case "show": r = Show(); break;
            case "quit": Ended = true; break;
            default: r = "unknown command: " + line; break;
        }
        // A scene request left by any command is taken and cleared here, after the command ran.
        var s = SceneManager.RequestedScene;
        SceneManager.RequestedScene = null;
        // Main is not built by this host, so asking for it ends the run.
        if (s == "Main") {
            Ended = true;
            r += (r == "" ? "" : "\n") + "scene Main is not in this project: the end";
        }
        else if (s != null) {
            // Same Android flag as before; one frame lets the new scene's start-up code run before
            // the next command.
            Load(s, Android);
            PlayerLoop.Frame();
            r += (r == "" ? "" : "\n") + "scene " + s + " loaded";
        }
        return r;
    }

    string Click(string name) {
        // Only active objects count, so a button inside a hidden window cannot be clicked.
        var o = PlayerLoop.Objects.FirstOrDefault(x => x.name == name && x.activeInHierarchy);
        var b = o?.GetComponent<UIButton>();
        if (b != null) EventDelegate.Execute(b.onClick);
        else if (Script.GetType().GetMethod(name, Type.EmptyTypes) is { } m) m.Invoke(Script, null);
        else return "no button or handler " + name;
        return "";
    }

    public string Show() {
        var sb = new StringBuilder();
        var act = PlayerLoop.Objects.Where(o => o.activeInHierarchy).ToList();
        foreach (var o in act) {
            // NGUI labels and sprites show only when non-empty and above 1% alpha; tk2d sprites
            // show with their world position.
            if (o.GetComponent<UILabel>() is { text: { Length: > 0 } t, alpha: > 0.01f }) sb.AppendLine(o.name + ": " + t);
            if (o.GetComponent<UISprite>() is { spriteName: { Length: > 0 } n, alpha: > 0.01f }) sb.AppendLine(o.name + " [" + n + "]");
            if (o.GetComponent<tk2dSprite>() is { SpriteName: { Length: > 0 } k }) sb.AppendLine(o.name + " [" + k + "] at " + Pos(o));
        }
        // Active names ending in Window or Panel, leaving out UIPanel.
        sb.AppendLine("windows: " + string.Join(" ", act.Select(o => o.name).Where(n => n != "UIPanel" && (n.EndsWith("Window") || n.EndsWith("Panel")))));
        // Game scenes call the dog "dog" and Field scenes "MyDog"; Find prefers an active one.
        var dog = Find(Game != null ? "dog" : "MyDog").GetComponent<tk2dSpriteAnimator>();
        sb.AppendLine("time: " + Time.unscaledTime.ToString("0.##", InvariantCulture) + " s, timeScale " + Time.timeScale.ToString(InvariantCulture));
        sb.AppendLine("dog: " + dog.CurrentClip?.name + (dog.Playing ? "" : " (stopped)"));
        sb.AppendLine("toast: " + AndroidToast.LastText);
        sb.AppendLine("share: " + UM_ShareUtility.LastWhere + " " + UM_ShareUtility.LastImageSize + " " + UM_ShareUtility.LastMessage);
        sb.Append("ad: banner " + (Advertisement.Banner.isShowing ? "on" : "off") + ", last " + Advertisement.LastResult);
        return sb.ToString();
    }

    /// <summary>
    /// World position rounded to whole units.
    /// </summary>
    static string Pos(GameObject o) => "(" + Mathf.RoundToInt(o.transform.position.x) + "," + Mathf.RoundToInt(o.transform.position.y) + ")";
}
