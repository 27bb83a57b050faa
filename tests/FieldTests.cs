/*
 * These tests start the Field scene through the Host with chosen settings, drive it with the
 * host's text commands ("click", "wait", "key") and then check labels, active objects and settings
 * read back through SecurityPlayerPrefs. They also check what the stubbed AudioSource,
 * UM_ShareUtility and Social recorded. AudioSource.Played is static, so a test clears it just
 * before the step whose sounds it checks. Labels are compared with exact localised strings, so
 * edits to the locale data or its indices break these tests. The rule tests near the end call
 * SecurityPlayerPrefs and GPManager directly and start no scene.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The Field scene's jobs, through the scene as the host builds it, then the rules they rest on.
public class FieldTests : SceneTest {
    /// <summary>
    /// This is the store link MainScene.GetAppLink builds from the stub's fixed
    /// Application.identifier. Tests add the language code, such as "en" or "ko", after it.
    /// </summary>
    const string Link = "https://play.google.com/store/apps/details?id=com.dogdog.game&hl=";

    /// <summary>
    /// The default of -1 tells a missing setting, or one that fails its check, apart from a stored
    /// 0.
    /// </summary>
    static int Pref(string key) => SecurityPlayerPrefs.GetInt(key, -1);

    tk2dSpriteAnimator Dog => H.Find("MyDog").GetComponent<tk2dSpriteAnimator>();

    /// <summary>
    /// Gives today moved by the given number of days, as the eight-digit number of its yyyyMMdd
    /// text. Date(-1) is yesterday and Date(0) is today.
    /// </summary>
    static int Date(int days) => int.Parse(DateTime.Now.AddDays(days).ToString("yyyyMMdd"));

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void OpeningShowsValuesMotionsTipAndFade(bool muted) {
        AudioSource.Played.Clear();
        // Only motions 0 and 1 of dog 0 are set to 1, and Motion.Init reads keys of the form
        // "Motion{dog}_{motion}". So Motion2Lock must stay active at the check below. "tkdnsem"
        // set to 1 is the muted case.
        Start("Field", false, "rhfem", 1234567, "tmxk", 7, "FreeGem", 30, "PayGem", 12, "Motion0_0", 1, "Motion0_1", 1, "tkdnsem", muted ? 1 : 0);
        Assert.Equal(!muted, AudioSource.Played.Contains("bgm1"));
        Assert.Equal(muted ? "soundoff" : "soundon", H.Find("SettingWindowSoundIcon").GetComponent<UISprite>().spriteName);
        Assert.Equal(("Idle", true), (Dog.CurrentClip.name, Dog.Playing));
        // The large value must appear grouped with commas. CouponText 42 is FreeGem 30 plus PayGem
        // 12.
        Assert.Equal(("1,234,567", "7", "42"), (Label("CoinText"), Label("StarText"), Label("CouponText")));
        // Motion1Name comes from locale text 141 + 2 × 1 = 143, as Motion.Init computes it.
        Assert.Equal(("Home", "Dogs", "Paw"), (Label("MainBtn0"), Label("MainBtn1"), Label("Motion1Name")));
        Assert.Equal((false, false, true), (Active("Motion0Lock"), Active("Motion1Lock"), Active("Motion2Lock")));
        // The tip must not be up at 0.9 s and must be up by 1.1 s, after the black fade is gone.
        // Three seconds later it must be hidden again.
        H.Do("wait 0.9");
        Assert.False(Active("TipPanel"));
        H.Do("wait 0.2");
        Assert.True(Active("TipPanel"));
        Assert.StartsWith("Tip: ", Label("TipText"));
        Assert.False(Active("Black"));
        H.Do("wait 3");
        Assert.False(Active("TipPanel"));
    }

    [Theory]
    [InlineData(2, SystemLanguage.Korean, "設定")]
    [InlineData(-1, SystemLanguage.Korean, "설정")]
    [InlineData(-1, SystemLanguage.Japanese, "設定")]
    [InlineData(-1, SystemLanguage.Chinese, "设置")]
    [InlineData(-1, SystemLanguage.English, "Settings")]
    public void LanguageComesFromSettingElseSystem(int lang, SystemLanguage system, string title) {
        // This is a static stub field, set before Start so it is already in place when the scene
        // picks its language. A stored "djsdj" must win over it: the first row has Korean as the
        // system language but expects the Japanese title for setting 2.
        Application.systemLanguage = system;
        if (lang >= 0) Start("Field", false, "djsdj", lang);
        else Start("Field");
        Assert.Equal(title, Label("SettingWindowTitle"));
    }

    [Theory]
    [InlineData("SettingBtn", "SettingWindow", "SettingWindowCloseBtn")]
    [InlineData("MainBtn1", "DogWindow", "DogWindowCloseBtn")]
    public void WindowOpensAndCloses(string open, string window, string close) {
        Start("Field");
        H.Do("click " + open);
        Assert.True(Active(window));
        Assert.True(H.Find(window).GetComponent<TweenPosition>().enabled);
        H.Do("wait 0.5");
        // While the window is open, ButtonWindow slides to x 150. It returns to 0 once the window
        // has closed.
        Assert.Equal(150f, H.Find("ButtonWindow").transform.localPosition.x);
        H.Do("click " + close);
        // The window stays active right after the close click and only goes inactive once its
        // close movement has run, checked 0.5 s later.
        Assert.True(Active(window));
        H.Do("wait 0.5");
        Assert.False(Active(window));
        Assert.Equal(0f, H.Find("ButtonWindow").transform.localPosition.x);
    }

    [Fact]
    public void SoundTurnsOffAndOn() {
        Start("Field");
        // The background music source is the AudioSource on SoundManager.
        var bgm = H.Find("SoundManager").GetComponent<AudioSource>();
        H.Do("click SettingBtn");
        H.Do("click SettingWindowSoundIcon");
        Assert.Equal(1, Pref("tkdnsem"));
        Assert.Equal("soundoff", H.Find("SettingWindowSoundIcon").GetComponent<UISprite>().spriteName);
        Assert.Equal("Sound off", Label("SettingWindowSoundText"));
        Assert.True(bgm.mute);
        // Played is cleared here so the check below sees only what turning the sound back on
        // plays: exactly "bgm1" once.
        AudioSource.Played.Clear();
        H.Do("click SettingWindowSoundIcon");
        Assert.Equal(0, Pref("tkdnsem"));
        Assert.Equal("soundon", H.Find("SettingWindowSoundIcon").GetComponent<UISprite>().spriteName);
        Assert.Equal("Sound on", Label("SettingWindowSoundText"));
        Assert.Equal(new[] { "bgm1" }, AudioSource.Played);
        // In the stub, isPlaying is true only for a looping clip, so this check also needs the
        // music source's loop flag to be set.
        Assert.True(bgm.isPlaying && !bgm.mute);
    }

    [Fact]
    public void LanguageCyclesSavedAndRelocalised() {
        // Each array is indexed by language code 0 to 3, in the order of MainScene.LangNames: en,
        // ko, ja, zh.
        string[] titles = { "Settings", "설정", "設定", "设置" }, values = { "A", "ㅎ", "あ", "中文" },
            homes = { "Home", "집으로", "おうちへ", "回家" }, sits = { "Sit", "앉아", "おすわり", "坐下" };
        Start("Field", false, "djsdj", 0);
        H.Do("click SettingBtn");
        // Each click moves the language one step and wraps from 3 back to 0. Four clicks from 0
        // pass through 1, 2 and 3 and end on 0, and each step must be saved and relabel the
        // settings window, the main buttons and the motion names.
        foreach (int lang in new[] { 1, 2, 3, 0 }) {
            H.Do("click SettingWindowLanguageText");
            Assert.Equal(lang, Pref("djsdj"));
            Assert.Equal((titles[lang], values[lang], homes[lang]),
                (Label("SettingWindowTitle"), Label("SettingWindowLanguageValueText"), Label("MainBtn0")));
            Assert.Equal(sits[lang], Label("Motion0Name"));
        }
    }

    [Theory]
    [InlineData(0, 1, "DogWindowLuckyBtn", 0)]
    [InlineData(0, 0, "DogWindowLackBtn", 0)]
    [InlineData(531, 0, "DogWindowLackBtn", 1)]
    public void DogChoiceChangesDogAndMotions(int lack, int dog, string button, int chosen) {
        // With "Lack" at 531 the Lack dog is open: the third row picks dog 1 and its lock is
        // hidden. With 0, DogWindowLackLock shows and clicking the button leaves "Dog" at 0. In
        // the first row "Dog" starts at 1 and the lucky button picks 0. Motion0_0 only unlocks
        // motion 0 of dog 0, so choosing dog 1 must lock Motion0 again.
        Start("Field", false, "Lack", lack, "Dog", dog, "Motion0_0", 1);
        H.Do("click MainBtn1");
        Assert.Equal(lack != 531, Active("DogWindowLackLock"));
        H.Do("click " + button);
        Assert.Equal(chosen, Pref("Dog"));
        // The field dog must share its animation Library with the chosen dog's template object,
        // checked as the same reference.
        Assert.Same(H.Find("Dog" + chosen).GetComponent<tk2dSpriteAnimator>().Library, Dog.Library);
        Assert.Equal(chosen == 1, Active("Motion0Lock"));
    }

    [Fact]
    public void UnlockedMotionPlaysAndShareNamesIt() {
        // Only motion 1 of dog 0 is unlocked. Clicking Motion2 must leave the dog Idle, because
        // Motion.OnClick does nothing while bUnlocked is false.
        Start("Field", false, "Motion0_1", 1);
        H.Do("click Motion2");
        Assert.Equal("Idle", Dog.CurrentClip.name);
        H.Do("click Motion1");
        Assert.Equal("Main_1", Dog.CurrentClip.name);
        H.Do("click ShareTwitterBtn");
        // While a motion plays, the share text starts with that motion's name in brackets. After
        // one second the dog is back to Idle and the prefix is gone.
        Assert.Equal("[Paw] Play Dog Dog with me! " + Link + "en", UM_ShareUtility.LastMessage);
        H.Do("wait 1");
        Assert.Equal("Idle", Dog.CurrentClip.name);
        H.Do("click ShareTwitterBtn");
        Assert.Equal("Play Dog Dog with me! " + Link + "en", UM_ShareUtility.LastMessage);
    }

    [Theory]
    [InlineData("ShareCommonBtn", "Media", false, false, 0)]
    [InlineData("ShareCommonBtn", "Media", true, true, 0)]
    [InlineData("ShareFacebookBtn", "Facebook", true, false, 1)]
    [InlineData("ShareFacebookBtn", "Facebook", true, true, 0)]
    [InlineData("ShareTwitterBtn", "Twitter", true, false, 0)]
    [InlineData("ShareTwitterBtn", "Twitter", true, true, 0)]
    public void ShareAsksPermissionThenSharesOrToasts(string button, string where, bool android, bool deny, int lang) {
        // the opposite answer stands before, so only asking again gives this one
        PermissionsManager.bDenyAll = !deny;
        PermissionsManager.Instance.RequestPermissions(AN_ManifestPermission.READ_EXTERNAL_STORAGE, AN_ManifestPermission.WRITE_EXTERNAL_STORAGE);
        PermissionsManager.bDenyAll = deny;
        // Only the first row runs without Android. Every row except the Facebook one with language
        // 1 shares in English.
        Start("Field", android, "djsdj", lang);
        H.Do("click " + button);
        if (deny) {
            Assert.Equal("Permission denied. Allow storage in the settings to share.", AndroidToast.LastText);
            Assert.Null(UM_ShareUtility.LastWhere);
        }
        else {
            Assert.Null(AndroidToast.LastText);
            Assert.Equal(where, UM_ShareUtility.LastWhere);
            // The shared image is a screen capture, so it has the stub's fixed screen size.
            Assert.Equal("960x640", UM_ShareUtility.LastImageSize);
            // Index 0 is English and 1 is Korean, each followed by the store link with that
            // language's code.
            Assert.Equal(new[] { "Play Dog Dog with me! ", "나랑 Dog Dog 하자! " }[lang] + Link + new[] { "en", "ko" }[lang], UM_ShareUtility.LastMessage);
        }
    }

    [Theory]
    [InlineData("SettingBtn", "SettingWindow", true)]
    [InlineData("MainBtn1", "DogWindow", true)]
    [InlineData(null, null, true)]
    [InlineData(null, null, false)]
    public void BackKeyClosesWindowElseLeaves(string open, string window, bool android) {
        Start("Field", android);
        if (open != null) H.Do("click " + open);
        // The wait lets an open window finish its opening movement before escape is pressed, and
        // lets whatever escape starts finish afterwards.
        H.Do("wait 0.5");
        H.Do("key escape");
        H.Do("wait 0.5");
        if (window != null) Assert.False(Active(window));
        // Escape leaves the app only on Android with no window open. When a window is open, escape
        // closes it and the host keeps running.
        Assert.Equal(android && open == null, H.Ended);
    }

    [Fact]
    public void GemEffectFliesAndPanelCountsUp() {
        Start("Field", false, "FreeGem", 3, "PayGem", 2);
        AudioSource.Played.Clear();
        // FreeGem is raised after the scene has started, so the stored total becomes 12 while the
        // label still shows the old 5 until the gems land.
        SecurityPlayerPrefs.SetInt("FreeGem", 10);
        H.Field.PlayGemEffect(new Vector3(100, 100, 0), new Vector3(300, 500, 0), 3);
        H.Do("wait 0.25");
        var gems = PlayerLoop.Objects.Where(o => o.name == "GemEffect(Clone)" && o.activeInHierarchy).ToList();
        Assert.Equal(3, gems.Count);
        // Partway through their flight, each of the three gems must be strictly between its start
        // x of 100 and its end x of 300.
        Assert.All(gems, g => Assert.InRange(g.transform.position.x, 110f, 290f));
        Assert.Equal("5", Label("CouponText"));
        H.Do("wait 0.35");
        // By 0.6 s every gem copy has been destroyed.
        Assert.DoesNotContain(PlayerLoop.Objects, o => o.name == "GemEffect(Clone)");
        // The label is mid-count, between 6 and 11. Half a second later it must have reached the
        // stored total of 12.
        Assert.InRange(int.Parse(Label("CouponText")), 6, 11);
        H.Do("wait 0.5");
        Assert.Equal("12", Label("CouponText"));
        var ts = H.Find("GemPanel").GetComponent<TweenScale>();
        // The panel's TweenScale must have finished (tweenFactor 1) using the BounceIn method, and
        // the "sfx37" sound must have played.
        Assert.Equal((UITweener.Method.BounceIn, 1f), (ts.method, ts.tweenFactor));
        Assert.Contains("sfx37", AudioSource.Played);
    }

    [Fact]
    public void FpsLabelShowsMeasuredRate() {
        Start("Field");
        var bare = new GameObject("BareCounter"); // an object with only a GUIText: its label comes with the counter
        bare.AddComponent<GUIText>();
        bare.AddComponent<FPSCounter>();
        H.Do("wait 1");
        // The scene's counter and the bare one, which gets its label only through the counter,
        // must both show the same rate after one second.
        Assert.Equal("60 fps", Label("FPSCounter"));
        Assert.Equal("60 fps", Label("BareCounter"));
    }

    // rules

    [Theory]
    [InlineData("999")]
    [InlineData("moved")]
    [InlineData("edited")]
    public void ForgedSettingReadsAsDefault(string forge) {
        // Two keys are stored validly before one is forged in three ways. "999" has no ":check"
        // part. "moved" copies tmxk's valid pair, which fails because the check hashes the key
        // together with the value. "edited" turns "5:check" into "9:check", whose check no longer
        // matches "rhfem9". Each case must read as the default, -1.
        SecurityPlayerPrefs.SetInt("rhfem", 5);
        SecurityPlayerPrefs.SetInt("tmxk", 9);
        Assert.Equal(5, Pref("rhfem"));
        string stored = PlayerPrefs.GetString("rhfem");
        PlayerPrefs.SetString("rhfem", forge == "moved" ? PlayerPrefs.GetString("tmxk") : forge == "edited" ? "9" + stored.Substring(1) : forge);
        Assert.Equal(-1, Pref("rhfem"));
    }

    [Theory]
    [InlineData(null, true)]
    [InlineData(-1, true)]
    [InlineData(0, false)]
    public void GiveFreeGemOnceADayPerKey(int? given, bool gives) {
        // With no "DailyGem" stored, or with yesterday's date, 5 gems are given. With today's date
        // nothing is given and -1 comes back. A second call on the same key also gives -1, while
        // another key gives its own 3. FreeGem ends at 10 + 5 + 3 = 18, or 10 + 3 = 13.
        SecurityPlayerPrefs.SetInt("FreeGem", 10);
        if (given != null) SecurityPlayerPrefs.SetInt("DailyGem", Date(given.Value));
        Assert.Equal(gives ? 5 : -1, GPManager.GiveFreeGem("DailyGem", 5));
        Assert.Equal(-1, GPManager.GiveFreeGem("DailyGem", 5));
        Assert.Equal(3, GPManager.GiveFreeGem("OtherGem", 3));
        Assert.Equal(gives ? 18 : 13, Pref("FreeGem"));
    }

    [Fact]
    public void GiveFreeGemWithoutKeyAddsEachTime() {
        // With no key, every call gives its gems: 1 + 2 + 2 = 5.
        SecurityPlayerPrefs.SetInt("FreeGem", 1);
        Assert.Equal(2, GPManager.GiveFreeGem(2));
        Assert.Equal(2, GPManager.GiveFreeGem(2));
        Assert.Equal(5, Pref("FreeGem"));
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(-1, true)]
    public void CheckFreeDateTrueUnlessToday(int days, bool free) {
        // Yesterday's date counts as free and today's does not.
        Assert.Equal(free, GPManager.CheckFreeDate(Date(days)));
    }
}
