/*
 * Runs a scene built around the dog, with value labels, a settings window, a dog-choice window, a
 * timed tip panel and screenshot sharing. Start settles the language first (saved or derived from
 * the system language), because sound text, localized labels and share messages all index
 * MyGameData.LocaleList with LangCode. Persistent values in SecurityPlayerPrefs are the shared
 * state: language, dog index, sound flag and gem counts. Handlers that change one re-run
 * InitLocalize, InitMotions or UpdateValueRelated to refresh the view. Windows slide in with
 * TweenPosition while ButtonWindow shifts 150 units right, and closing reverses both before
 * deactivating the window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class FieldScene : MonoBehaviour {
    public static int DefaultLang = 1; //0 eng, 1 kor, 2 jpn, 3 cn
    /// <summary>
    /// Index into MyGameData.LocaleList and selector of the language glyph; OnClickSettingLanguage
    /// cycles it 0 to 1 to 2 to 3 and back to 0.
    /// </summary>
    public int LangCode; //0 eng, 1 kor, 2 jpn, 3 cn

    public GameObject MyDog;

    public GameObject ButtonWindow;
    public GameObject ValueWindow;
    public GameObject SettingWindow;

    public GameData MyGameData;
    public PrefabData MyPrefabData;
    public GameObject MySoundManagerObj;

    private SoundManager MySoundManager;

    /// <summary>
    /// Mirrors the last argument OnApplicationPause received.
    /// </summary>
    public bool bPaused;

    public GameObject CoinText;
    public GameObject StarText;
    public GameObject CouponText;
    public GameObject GemPanel;
    /// <summary>
    /// Fetched in Start and used by PlayGemPanel, so gem effects can only be played after Start has
    /// run.
    /// </summary>
    private TweenScale GemPanelTS;
    private TweenColor GemPanelTC;
    public GameObject GemIcon;

    public GameObject SettingWindowTitle;
    public GameObject SettingWindowSoundIcon;
    public GameObject SettingWindowSoundText;
    public GameObject SettingWindowLanguageText;
    public GameObject SettingWindowLanguageValueText;

    public GameObject DogWindow;
    public GameObject DogWindowTitle;
    public GameObject DogWindowLuckyBtn;
    public GameObject DogWindowLackBtn;
    public GameObject DogWindowLackLock;
    public GameObject DogWindowDesc;

    /// <summary>
    /// Only the first two entries receive localized text in InitLocalize.
    /// </summary>
    public List<GameObject> MainBtn;
    public List<GameObject> MotionList;

    public GameObject Black;

    private EffectManager MyEffectManager;
    private UIEffectManager MyUIEffectManager;

    public GameObject TipPanel;
    public GameObject TipText;
    // Use this for initialization
    void Start () {
        // Restores normal time flow so tweens, Invoke timers and physics run at full speed,
        // whatever value timeScale held before.
        Time.timeScale = 1.0f;
        Application.targetFrameRate = 60;

        // Zeroing the shared timestamp lets Update accept the first back-key press without waiting
        // out the 0.3 s debounce.
        GPManager.LastBackBtnClickTime = 0f;

        // -1 is passed as the default and treated below as no saved choice.
        LangCode = SecurityPlayerPrefs.GetInt("djsdj", -1);

        // Falls back to the system language, e.g. a Japanese system gives 2; any language not
        // listed gives 0.
        if(LangCode == -1) {
            if(Application.systemLanguage == SystemLanguage.Korean) {
                LangCode = 1;
            }
            else if(Application.systemLanguage == SystemLanguage.Japanese) {
                LangCode = 2;
            }
            else if(Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional) {
                LangCode = 3;
            }
            else {
                LangCode = 0;
            }
        }
        
        // Ads are only set up when an ADManager instance exists.
        if(ADManager.Instance != null) {
            ADManager.Instance.Init();
            ADManager.Instance.ShowBannerAD();
        }

        // Must follow the language step because InitSound picks its label text through LangCode.
        InitSound();

        // Physics2D.gravity is a global setting, so this value stays in force beyond this scene's
        // objects.
        Physics2D.gravity = new Vector2(0.0f, -300.0f);

        MyEffectManager = GetComponent<EffectManager>();
        if(MyEffectManager != null) {
            MyEffectManager.Init();
        }

        MyUIEffectManager = GetComponent<UIEffectManager>();
        if(MyUIEffectManager != null) {
            MyUIEffectManager.Init(GemPanel);
        }

        if(MyDog.GetComponent<MainDog>() != null) {
            // The dog is built from the saved "Dog" index, 0 when none is stored.
            MyDog.GetComponent<MainDog>().InitDog(SecurityPlayerPrefs.GetInt("Dog", 0), MyPrefabData);
        }

        // Hidden at start so the activeInHierarchy checks used to open and close windows begin
        // from the closed state.
        SettingWindow.SetActive(false);
        DogWindow.SetActive(false);

        PlayBlackFade(true);
        InitMotions(true);

        GemPanelTS = GemPanel.GetComponent<TweenScale>();
        GemPanelTC = GemPanel.GetComponent<TweenColor>();

        InitLocalize();

        // The slide target is computed from the live position, so the button column moves 150
        // units right of wherever the layout placed it.
        ButtonWindow.GetComponent<TweenPosition>().from = new Vector3(ButtonWindow.transform.localPosition.x, ButtonWindow.transform.localPosition.y, 0f);
        ButtonWindow.GetComponent<TweenPosition>().to = new Vector3(ButtonWindow.transform.localPosition.x + 150f, ButtonWindow.transform.localPosition.y, 0f);

        UpdateValueRelated();

        // Clears any pending tip timers before scheduling new ones.
        CancelInvoke("ShowTip");
        CancelInvoke("CloseTip");
        CancelInvoke("HideTip");

        // The tip appears at 1 s, fades out from 3.7 s and is deactivated at 4 s; HideTip also
        // cancels any CloseTip still pending.
        Invoke("ShowTip", 1f);
        Invoke("HideTip", 4f);
        Invoke("CloseTip", 3.7f);
    }

    /// <summary>
    /// Fading in runs 0.8 s from opaque to clear and then deactivates the overlay; fading out runs
    /// 0.4 s to opaque and leaves it showing.
    /// </summary>
    void PlayBlackFade(bool FadeIn) {
        Black.SetActive(true);

        if(Black != null) {
            // Reuses the existing TweenAlpha if present, so repeated fades share one tween.
            TweenAlpha BlackTA = NGUITools.AddMissingComponent<TweenAlpha>(Black);

            if(FadeIn) {
                BlackTA.duration = 0.8f;
                BlackTA.from = 1.0f;
                BlackTA.to = 0.0f;
            }
            else {
                BlackTA.duration = 0.4f;
                BlackTA.from = 0.0f;
                BlackTA.to = 1.0f;
            }

            // Resetting first makes each call replay from its own start value rather than from
            // where a previous fade stopped.
            BlackTA.ResetToBeginning();
            BlackTA.PlayForward();

            if(FadeIn) {
                BlackTA.SetOnFinished(HideBlack);
            }
            else {
                // Dropping the callback stops a HideBlack left from an earlier fade-in from hiding
                // the screen after this fade-out.
                BlackTA.onFinished.Clear();
            }
        }
    }

    public void HideBlack() {
        Black.SetActive(false);
    }

    /// <summary>
    /// Passes the saved dog index to every Motion in MotionList, skipping null entries and objects
    /// without a Motion; Start and SetDog pass true, value and language refreshes pass false.
    /// </summary>
    private void InitMotions(bool bChangedDog) {
        int DogIdx = SecurityPlayerPrefs.GetInt("Dog", 0);

        for(int i=0; i<MotionList.Count; i++) {
            if(MotionList[i] != null) {
                Motion MyMotion = MotionList[i].GetComponent<Motion>();
                if(MyMotion != null) {
                    MyMotion.Init(DogIdx, bChangedDog, false);
                }
            }
        }
    }

    /// <summary>
    /// Does nothing when MySoundManagerObj is null. Otherwise the static mute flag decides: when
    /// not muted it starts BGM 1 at volume 0.4 and shows the on icon with text 58; when muted it
    /// shows the off icon with text 57.
    /// </summary>
    private void InitSound() {
        if(MySoundManagerObj != null) {
            MySoundManager = MySoundManagerObj.GetComponent<SoundManager>();
        if(!SoundManager.bCachedMute) {
                if(MySoundManager != null) {
                    MySoundManager.PlayBGM(1, 0.4f);
                }
                SettingWindowSoundIcon.GetComponent<UISprite>().spriteName = "soundon";
                SettingWindowSoundText.GetComponent<UILabel>().text = MyGameData.LocaleList[LangCode].LocaleText[58];
            }
            else {
                SettingWindowSoundIcon.GetComponent<UISprite>().spriteName = "soundoff";
                SettingWindowSoundText.GetComponent<UILabel>().text = MyGameData.LocaleList[LangCode].LocaleText[57];
            }
        }
    }

    /// <summary>
    /// Becomes a no-op when no SoundManager was found.
    /// </summary>
    public void PlaySfx(int idx, float NewFadeIn = 0.0f, float NewFadeOut = 0.0f, float Pitch = 1.0f, float Volume = 1.0f) {
        if(MySoundManager != null) {
            MySoundManager.PlaySfx(idx, NewFadeIn, NewFadeOut, Pitch, Volume);
        }
    }

    /// <summary>
    /// Returns an empty string for indices past the end of the current language's list instead of
    /// indexing out of range.
    /// </summary>
    public string GetLocaleText(int TextIndex) {
        if(TextIndex < MyGameData.LocaleList[LangCode].LocaleText.Count) {
            return MyGameData.LocaleList[LangCode].LocaleText[TextIndex];
        }

        return string.Empty;
    }

    private void InitLocalize() {
        for(int i=0; i<MainBtn.Count; i++) {
            // Only entries 0 and 1 get text (69 and 128); any further buttons keep their existing
            // labels.
            switch(i) {
                case 0:
                    MainBtn[i].GetComponent<UILabel>().text = GetLocaleText(69);
                    break;
                case 1:
                    MainBtn[i].GetComponent<UILabel>().text = GetLocaleText(128);
                    break;
            }
        }

        SettingWindowTitle.GetComponent<UILabel>().text = MyGameData.LocaleList[LangCode].LocaleText[56];
        SettingWindowLanguageText.GetComponent<UILabel>().text = MyGameData.LocaleList[LangCode].LocaleText[59];

        // Each language shows a single sample glyph on the language button; a code outside 0 to 3
        // leaves the label unchanged.
        if(LangCode == 0) {
            SettingWindowLanguageValueText.GetComponent<UILabel>().text = "A";
        }
        else if(LangCode == 1) {
            SettingWindowLanguageValueText.GetComponent<UILabel>().text = "ㅎ";
        }
        else if(LangCode == 2) {
            SettingWindowLanguageValueText.GetComponent<UILabel>().text = "あ";
        }
        else if(LangCode == 3) {
            SettingWindowLanguageValueText.GetComponent<UILabel>().text = "中文";
        }

        if(!SoundManager.bCachedMute) {
            SettingWindowSoundText.GetComponent<UILabel>().text = MyGameData.LocaleList[LangCode].LocaleText[58];
        }
        else {
            SettingWindowSoundText.GetComponent<UILabel>().text = MyGameData.LocaleList[LangCode].LocaleText[57];
        }

        DogWindowTitle.GetComponent<UILabel>().text = MyGameData.LocaleList[LangCode].LocaleText[128];
        DogWindowDesc.GetComponent<UILabel>().text = MyGameData.LocaleList[LangCode].LocaleText[129];

        DogWindowLuckyBtn.GetComponent<UILabel>().text = MyGameData.LocaleList[LangCode].LocaleText[130];
        DogWindowLackBtn.GetComponent<UILabel>().text = MyGameData.LocaleList[LangCode].LocaleText[131];
        DogWindowLackLock.GetComponent<UILabel>().text = MyGameData.LocaleList[LangCode].LocaleText[133];

		// Range with int bounds (0, 2) yields 0 or 1, so each tip has an even chance.
		if (UnityEngine.Random.Range (0, 2) == 0) {
			TipText.GetComponent<UILabel> ().text = GetLocaleText (183);
		} else {
			TipText.GetComponent<UILabel> ().text = GetLocaleText (184);
		}
    }

    /// <summary>
    /// Rerolls the tip text and restarts both tweens from the beginning before activating the
    /// panel.
    /// </summary>
    private void ShowTip() {
		if (UnityEngine.Random.Range (0, 2) == 0) {
			TipText.GetComponent<UILabel> ().text = GetLocaleText (183);
		} else {
			TipText.GetComponent<UILabel> ().text = GetLocaleText (184);
		}

        TipPanel.GetComponent<TweenPosition>().ResetToBeginning();
        TipPanel.GetComponent<TweenPosition>().PlayForward();

        TipPanel.GetComponent<TweenAlpha>().ResetToBeginning();
        TipPanel.GetComponent<TweenAlpha>().PlayForward();

        TipPanel.SetActive(true);
    }

    private void CloseTip() {
        // Runs the alpha tween backward so the panel fades out before HideTip deactivates it.
        TipPanel.GetComponent<TweenAlpha>().PlayReverse();
    }

    private void HideTip() {
        // Cancelling both timers ensures neither fires again after the panel is hidden.
        CancelInvoke("CloseTip");
        CancelInvoke("HideTip");
        TipPanel.SetActive(false);
    }

    public GameObject PlayEffect(int id, Vector3 EffectPos, Vector3 DestPos = new Vector3(), Action<int> EffectCompleted = null, float EffectScale = 1.0f, int EffectRot = 0) {
        // Returns the object created by the EffectManager fetched in Start.
        return MyEffectManager.PlayEffect(id, EffectPos, DestPos, EffectCompleted, EffectScale, EffectRot);
    }

    public void PlayUIEffect(int id, Vector3 EffectPos, Vector3 DestPos = new Vector3(), int Depth = 0, Action EffectCompleted = null, float EffectScale = 1.0f, int EffectRot = 0) {
        MyUIEffectManager.PlayEffect(id, EffectPos, DestPos, Depth, EffectCompleted, EffectScale, EffectRot);
    }

    /// <summary>
    /// Plays one sound, then launches one UI effect per unit of Amount at depth 15000. Each arrival
    /// calls PlayGemPanel, so the panel bounces once per gem, and Amount 0 plays only the sound.
    /// </summary>
    public void PlayGemEffect(Vector3 StartPos, Vector3 DestPos, int Amount) {
        PlaySfx(31, 0, 0, 2.0f, 0.5f);

        for(int i=0; i<Amount; i++) {
            MyUIEffectManager.PlayEffect(0, StartPos, DestPos, 15000, PlayGemPanel, 1, 0);
        }
    }

    public void PlayGemPanel() {
        if(GemPanel != null) {
            // The method is set each time, so the scale tween always bounces even if it was
            // configured otherwise.
            GemPanelTS.method = UITweener.Method.BounceIn;
            GemPanelTS.ResetToBeginning();
            GemPanelTS.PlayForward();

            GemPanelTC.ResetToBeginning();
            GemPanelTC.PlayForward();

            // The goal is the stored free plus paid gem total, matching what UpdateValueWindow
            // writes.
            int Goal = SecurityPlayerPrefs.GetInt("FreeGem", 0) + SecurityPlayerPrefs.GetInt("PayGem", 0);
            // Counts up from the number currently shown, which UpdateValueWindow writes without
            // separators so int.Parse can read it. Sound 37 plays only when PlaySmoothValue
            // reports true.
            if(CouponText.GetComponent<UILabel_SmoothValue>().PlaySmoothValue(int.Parse(CouponText.GetComponent<UILabel>().text), Goal, 0, 0.3f)) {
                PlaySfx(37, 0, 0, 1, 0.5f);
            }
        }
    }

    /// <summary>
    /// On Android, Escape closes the settings window first, then the dog window, and otherwise
    /// quits. GetKey stays true while the key is held, so the 0.3 s unscaled-time gap allows one
    /// action per 0.3 s.
    /// </summary>
    void Update () {
		if(Application.platform == RuntimePlatform.Android) {
			if(Input.GetKey(KeyCode.Escape)) {
                if(GPManager.LastBackBtnClickTime + 0.3f < Time.unscaledTime) {
                    GPManager.LastBackBtnClickTime = Time.unscaledTime;
                    if(SettingWindow.activeInHierarchy) {
                        OnClickSettingWindowClose();
                    }
                    else if(DogWindow.activeInHierarchy) {
                        OnClickDogWindowClose();
                    }
                    else {
                        OnClickQuit();
                    }
                }
			}
        }
	}

    public void OnClickBackHouse() {
        // Leaves this scene for the "Main" scene through LoadingScene.
        LoadingScene.LoadScene("Main");
    }

    /// <summary>
    /// An open window is closed instead of leaving; leaving for Main only happens on Android.
    /// </summary>
    public void OnClickQuit() {
        if(SettingWindow.activeInHierarchy) {
            OnClickSettingWindowClose();
        }
        else if(DogWindow.activeInHierarchy) {
            OnClickDogWindowClose();
        }
        else {
            if(Application.platform == RuntimePlatform.Android) {
                OnClickBackHouse();
            }
        }
    }

    void OnApplicationFocus(bool focusStatus)
    {
        if(focusStatus == true) {
        }
    }

    public void OnApplicationPause(bool paused)  {
        if(paused) {
            bPaused = true;
        }
        else {
            bPaused = false;
        }
    }

    /// <summary>
    /// Refreshes the value labels, then re-initializes motions without a dog change.
    /// </summary>
    public void UpdateValueRelated() {
        UpdateValueWindow();
        InitMotions(false);
    }

    /// <summary>
    /// Each label is skipped when unassigned. Coins use digit grouping, e.g. 12345 becomes
    /// "12,345", while the gem total is written plain for PlayGemPanel's int.Parse.
    /// </summary>
    private void UpdateValueWindow() {
        if(CoinText != null) {
            CoinText.GetComponent<UILabel>().text = SecurityPlayerPrefs.GetInt("rhfem", 0).ToString("#,##0");
        }

        if(StarText != null) {
            StarText.GetComponent<UILabel>().text = SecurityPlayerPrefs.GetInt("tmxk", 0).ToString();
        }

        if(CouponText != null) {
            CouponText.GetComponent<UILabel>().text = (SecurityPlayerPrefs.GetInt("FreeGem", 0) + SecurityPlayerPrefs.GetInt("PayGem", 0)).ToString();
        }
    }

    /// <summary>
    /// Each closer returns without effect when its window is inactive, so both can be called
    /// whatever is open.
    /// </summary>
    public void CloseWindows() {
        OnClickSettingWindowClose();
        OnClickDogWindowClose();
    }

    /// <summary>
    /// Opening closes any other window first. Clearing onFinished drops a HideDogWindow left from
    /// an earlier close, which would otherwise deactivate the window right after it reopens.
    /// </summary>
    public void OnClickDogWindow() {
        if(!DogWindow.activeInHierarchy) {
            CloseWindows();
            DogWindow.GetComponent<TweenPosition>().PlayForward();
            DogWindow.GetComponent<TweenPosition>().onFinished.Clear();
            ButtonWindow.GetComponent<TweenPosition>().PlayForward();

            // The lock overlay is shown unless the stored "Lack" value equals 531, the same test
            // OnClickDogLack applies.
            if(SecurityPlayerPrefs.GetInt("Lack", 0) != 531) {
                DogWindowLackLock.SetActive(true);
            }
            else {
                DogWindowLackLock.SetActive(false);
            }

            DogWindow.SetActive(true);
        }
    }

    /// <summary>
    /// Deactivation waits for the reverse slide to finish via HideDogWindow.
    /// </summary>
    public void OnClickDogWindowClose() {
        if(DogWindow.activeInHierarchy) {
            DogWindow.GetComponent<TweenPosition>().PlayReverse();
            DogWindow.GetComponent<TweenPosition>().SetOnFinished(HideDogWindow);
            ButtonWindow.GetComponent<TweenPosition>().PlayReverse();
        }
    }

    public void HideDogWindow() {
        DogWindow.SetActive(false);
    }

    public void OnClickDogLucky() {
        SetDog(0);
    }

    public void OnClickDogLack() {
        // Choosing dog 1 is refused unless the stored "Lack" value equals 531.
        if(SecurityPlayerPrefs.GetInt("Lack", 0) == 531) {
           SetDog(1);
        }
    }

    /// <summary>
    /// Returns early when idx is already the saved dog. Otherwise it saves idx, re-initializes
    /// motions before rebuilding the dog, refreshes texts and values, and closes the dog window.
    /// </summary>
    public void SetDog(int idx) {
        if(idx == SecurityPlayerPrefs.GetInt("Dog", 0)) {
            return;
        }

        SecurityPlayerPrefs.SetInt("Dog", idx);

        if(MyDog.GetComponent<MainDog>() != null) {
            InitMotions(true);

            MyDog.GetComponent<MainDog>().InitDog(idx, MyPrefabData);
        }

        InitLocalize();
        UpdateValueRelated();
        OnClickDogWindowClose();
    }

    public void OnClickSettingWindow() {
        // Unlike the dog window, settings refuses to open while any window is active rather than
        // closing it.
        if(!SettingWindow.activeInHierarchy && !IsUIWindowActivated()) {
            SettingWindow.GetComponent<TweenPosition>().PlayForward();
            SettingWindow.GetComponent<TweenPosition>().onFinished.Clear();
            ButtonWindow.GetComponent<TweenPosition>().PlayForward();
            SettingWindow.SetActive(true);
        }
    }

    public void OnClickSettingWindowClose() {
        if(SettingWindow.activeInHierarchy) {
            SettingWindow.GetComponent<TweenPosition>().PlayReverse();
            SettingWindow.GetComponent<TweenPosition>().SetOnFinished(HideSettingWindow);
            ButtonWindow.GetComponent<TweenPosition>().PlayReverse();
        }
    }

    public void HideSettingWindow() {
        SettingWindow.SetActive(false);
    }

    /// <summary>
    /// Flips the stored sound flag between 0 and 1, mutes or unmutes to match and saves at once.
    /// InitSound then updates the icon and text from SoundManager.bCachedMute and restarts BGM when
    /// sound is on.
    /// </summary>
    public void OnClickSettingSound() {
        if(SecurityPlayerPrefs.GetInt("tkdnsem", 0) == 0) {
            MySoundManager.Mute(true);
            SecurityPlayerPrefs.SetInt("tkdnsem", 1);
        }
        else {
            MySoundManager.Mute(false);
            SecurityPlayerPrefs.SetInt("tkdnsem", 0);
        }

        SecurityPlayerPrefs.Save();

        InitSound();
    }

    public void OnClickSettingLanguage() {
        if(LangCode == 0) {
            LangCode = 1;
        }
        else if(LangCode == 1) {
            LangCode = 2;
        }
        else if(LangCode == 2) {
            LangCode = 3;
        }
        else if(LangCode == 3) {
            LangCode = 0;
        }

        // The new code is saved immediately so the next Start restores it instead of using the
        // system language.
        SecurityPlayerPrefs.SetInt("djsdj", LangCode);
        SecurityPlayerPrefs.Save();

        InitLocalize();
        // Motions are re-initialized after the text change with no dog change.
        InitMotions(false);
    }

    public bool IsUIWindowActivated() {
        // Used by OnClickSettingWindow to refuse opening while another window is shown.
        if(DogWindow.activeInHierarchy || SettingWindow.activeInHierarchy) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Adds a bracketed motion name when the dog is playing a motion. The name sits at text 141 + 2
    /// × index, e.g. motion 3 uses text 147. Text 236 and the app link always follow; index -1, or
    /// a missing dog, gives no prefix.
    /// </summary>
    private string GetShareMessage() {
        int PlayingMotionIdx = -1;

        if(MyDog != null && MyDog.GetComponent<MainDog>() != null) {
            PlayingMotionIdx = MyDog.GetComponent<MainDog>().PlayingMotionIdx;
        }

        string Message = string.Empty;
        string AppLink = MainScene.GetAppLink(LangCode);

        if(PlayingMotionIdx == -1) {
            Message = MyGameData.LocaleList[LangCode].LocaleText[236] + AppLink;
        }
        else {
            Message = "[" + MyGameData.LocaleList[LangCode].LocaleText[141 + PlayingMotionIdx * 2] + "] " + MyGameData.LocaleList[LangCode].LocaleText[236] + AppLink;
        }

        return Message;
    }

    /// <summary>
    /// On Android it asks for read/write permission with text 292 as the rationale and continues in
    /// the callback; elsewhere it calls the callback directly with null.
    /// </summary>
    public void OnClickShareCommon() {
        if(Application.platform == RuntimePlatform.Android) {
            GPManager.RequestReadWritePermission(OnClickShareCommonCompleted, GetLocaleText(292));
        }
        else {
            OnClickShareCommonCompleted(null);
        }
    }

    /// <summary>
    /// Shares the screenshot as type 0 only when both permissions are held; otherwise it shows
    /// texts 293 and 294 as a toast.
    /// </summary>
    public void OnClickShareCommonCompleted(AN_GrantPermissionsResult res) {
        bool bReadPermission = false;
        bool bWritePermission = false;

        GPManager.CheckReadWritePermission(ref bReadPermission, ref bWritePermission);

        if(bReadPermission && bWritePermission) {
            StartCoroutine(PostScreenshot(GetShareMessage(), 0));
        }
        else {
            AndroidToast.ShowToastNotification(GetLocaleText(293) + " " + GetLocaleText(294), 1);
        }
    }
    
     /// <summary>
     /// Same permission flow as OnClickShareCommon, leading to share type 1.
     /// </summary>
     public void OnClickShareFacebook() {
        if(Application.platform == RuntimePlatform.Android) {
            GPManager.RequestReadWritePermission(OnClickShareFacebookCompleted, GetLocaleText(292));
        } 
        else {
            OnClickShareFacebookCompleted(null);
        }
    }

    public void OnClickShareFacebookCompleted(AN_GrantPermissionsResult res) {
        bool bReadPermission = false;
        bool bWritePermission = false;

        GPManager.CheckReadWritePermission(ref bReadPermission, ref bWritePermission);

        if(bReadPermission && bWritePermission) {
            StartCoroutine(PostScreenshot(GetShareMessage(), 1));
        }
        else {
            AndroidToast.ShowToastNotification(GetLocaleText(293) + " " + GetLocaleText(294), 1);
        }
    }

    /// <summary>
    /// Same permission flow as OnClickShareCommon, leading to share type 2.
    /// </summary>
    public void OnClickShareTwitter() {
        if(Application.platform == RuntimePlatform.Android) {
            GPManager.RequestReadWritePermission(OnClickShareTwitterCompleted, GetLocaleText(292));
        }
        else {
            OnClickShareTwitterCompleted(null);
         }
    }
    
    public void OnClickShareTwitterCompleted(AN_GrantPermissionsResult res) {
        bool bReadPermission = false;
        bool bWritePermission = false;

        GPManager.CheckReadWritePermission(ref bReadPermission, ref bWritePermission);

        if(bReadPermission && bWritePermission) {
            StartCoroutine(PostScreenshot(GetShareMessage(), 2));
        }
        else {
            AndroidToast.ShowToastNotification(GetLocaleText(293) + " " + GetLocaleText(294), 1);
        }
    }

    /// <summary>
    /// Waiting for the end of the frame lets ReadPixels capture the fully rendered screen. A
    /// PostType other than 0, 1 or 2 shares nothing, but the texture is still destroyed and
    /// ResultFunc still called.
    /// </summary>
    public static IEnumerator PostScreenshot(string message, int PostType = 0, Action ResultFunc = null) {
        yield return new WaitForEndOfFrame(); 
        int width = Screen.width;
        int height = Screen.height;
        // RGB24 without mipmaps holds exactly one full-screen frame.
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false); // Create a new Texture2D.
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0); // Read screen contents into the texture
        tex.Apply(); // Actually apply the pixel changes
        
        if(PostType == 0) {
            UM_ShareUtility.ShareMedia(string.Empty, message, tex); //Android
        }
        else if(PostType == 1) {
            UM_ShareUtility.FacebookShare(message, tex); //Facebook
        }
        else if(PostType == 2) {
            UM_ShareUtility.TwitterShare(message, tex); //Twitter
        }

        Destroy(tex); // Would a memory leak if unity doesn't destroy here.

        if(ResultFunc != null) {
            ResultFunc();
        }
    }
}
