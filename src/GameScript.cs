/*
 * Runs one play session in which a dog at a fixed spot eats the good projectiles that reach it,
 * while the player taps to smash bad ones back toward enemies. Start reads saved preferences,
 * builds the object pools and takes one of three entry paths: a story replay, the tutorial, or
 * normal play, with an optional fusion scene before normal play. Update drives each frame: the
 * back button, the slow-motion countdown, game-over timing, tutorial triggers, taps, eat checks,
 * spawning, and level progress through GameState. Story, tutorial and level steps chain through
 * Invoke by method name, so renaming those methods breaks the chains. EndGame folds the run's
 * counters into SecurityPlayerPrefs and fills the result window.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections.Generic;

public class GameScript : MonoBehaviour {
	public GameObject MyTk2dCamera;
	public GameObject dog;
	public GameObject MyMiniDog;
	/// <summary>
	/// Assigned only in PlayFusionScene, so it stays null when no fusion scene played and
	/// PlayFusionBreakScene then does nothing.
	/// </summary>
	private MiniDogFusion MyMiniDogFusion;
	/// <summary>
	/// Animator on the live dog. SetBaseDogAnimation and PlayFusionSceneFinished swap its Library,
	/// and its AnimationCompleted callback chains clips such as Yes, then Yum, then Idle.
	/// </summary>
	private tk2dSpriteAnimator MyDogAnim;
	public Transform MyDogTrans;
	public GameObject Angel;
	public GameObject Alert;
	public GameObject UIPanel;
	public GameObject EnemyGaugeUI;
	public GameObject DamageUI;
	public GameObject BG;
	public GameObject Black;

	//프리팹 관련
	public PrefabData MyPrefabData;
	/// <summary>
	/// Starting point for every projectile handed out by the pool; each one launches from here with
	/// CurrLevelFoodVelocity.
	/// </summary>
	public Vector2 SpawnPos;
	/// <summary>
	/// Copied once from the dog transform in Start. Eat range, smash range, effect placement and
	/// talk balloon offsets all use this fixed copy, not the live transform.
	/// </summary>
	public Vector3 DogPos;
	public int DogIdx;
	/// <summary>
	/// Index into MiniDogBigList, chosen by MiniDogManager in Start. A value of -1 means no fusion,
	/// and normal play starts directly.
	/// </summary>
	public int FusionDogIdx;
	public Vector3 CoinEffectDest;
	public GameObject CoinEffectDestObj;
	public GameData MyGameData;
	/// <summary>
	/// Start caps this at 10 to get HPMax, so a bad food's Heal(-100) always empties HP in a single
	/// hit.
	/// </summary>
	public int DefaultHP;

    public GameObject CoinLabel;
	public GameObject CoinPlusLabel;
	private UILabel CoinPlusLabelText;
	private TweenPosition CoinPlusLabelTweenPos;
	private TweenAlpha CoinPlusLabelTweenAlpha;
	public GameObject CoinWindow;
	private TweenScale CoinWindowTS;
	private TweenColor CoinWindowTC;
	private UILabel CoinWindowText;

	public GameObject GemPanel;
	public GameObject GemText;
	private UILabel GemTextCache;
	private TweenScale GemPanelTS;
	private TweenColor GemPanelTC;

	public GameObject GemIcon;
	public GameObject ResultWindowGemIcon;

	public GameObject ComboPanel;
	public GameObject ComboLabel;
	public GameObject ComboBonusPanel;
	public GameObject ComboBonusLabel;
	private SSTween ComboPanelSST;
	private UILabel ComboLabelText;
	private SSTween ComboBonusPanelSST;
	private UILabel ComboBonusLabelText;

	public GameObject JudgeIcon;
	private UISprite JudgeIconSprite;
	private TweenScale JudgeIconTweenScale;
	private TweenAlpha JudgeIconTweenAlpha;

	public GameObject ComboWindow;
	public GameObject ComboGuardWindow;

	public GameObject ComboChainWindow;

	//결과창
	public GameObject ResultWindow;
	public GameObject ResultTitle;

	public GameObject ResultReturnToMainBtn;
	public GameObject ResultReturnToMainText;

	public GameObject ResultSeeADBtn;
	public GameObject ResultSeeADBtnText;
	public GameObject ResultSeeADBtnBonus;
	public GameObject ResultReplayBtn;
	public GameObject ResultReplayText;

	public GameObject ResultShareBtn;
	public GameObject ResultShareText;
	public GameObject ResultShareBonus;

	public GameObject ResultTroppyIcon;
	public List<GameObject> ResultList;
	/// <summary>
	/// Set by EndGame when the first-play gem grant returns something other than -1;
	/// UpdateResultWindow uses it to show or hide result slot 6.
	/// </summary>
	private bool bFirstPlayRewarded;

	//게임 시작 전에 읽어드린 값들
	private GameData.LevelData CurrLevelData;
	/// <summary>
	/// Launch velocity for new projectiles. SetLevel scales x by FoodSpeed and divides y by it, so
	/// FoodSpeed 1.5 gives (-675, 200): faster and flatter.
	/// </summary>
	private Vector2 CurrLevelFoodVelocity;

	//Cache
	private float SpawnElapsedTime;
	//Cache
	private float LevelElapsedTime;
	//Cache
	private float GameOverElapsedTime;//게임오버연출을 위해 잠시 죽는 동작을 수행시키는 시간
	//Cache
	private float LevelClearElaspsedTime;
	//Cache
	private int CurrScore;

	//effect
	private EffectManager MyEffectManager;
	/// <summary>
	/// Like MyEffectManager, it is initialised only if the component exists on this object;
	/// PlayUIEffect and PlayGemEffect call it directly.
	/// </summary>
	private UIEffectManager MyUIEffectManager;
	
    //풀
	GameObjectPool<GameObject> ProjPool;
	/// <summary>
	/// Enemy instances are created once with PreInit and then reused; SpawnEnemy pops them and
	/// RemoveEnemy pushes them back.
	/// </summary>
	GameObjectPool<GameObject> EnemyPool;
	GameObjectPool<GameObject> DamageTextPool;

	/// <summary>
	/// ProjList and ProjDataList are parallel lists. SpawnProj and RemoveProj add and remove
	/// entries in both together, and Update, GetNearestProj and Smash iterate the data list.
	/// </summary>
	private List<GameObject> ProjList;
	private List<Projectile> ProjDataList;
	/// <summary>
	/// Parallel to EnemyDataList and kept in step by SpawnEnemy and RemoveEnemy. SetLevel empties
	/// both lists for each new level.
	/// </summary>
	public List<GameObject> EnemyList;
	public List<Enemy> EnemyDataList;

	/// <summary>
	/// Holds the large fusion dogs, indexed by FusionDogIdx; PlayFusionSceneFinished copies the
	/// chosen entry's animation library onto the live dog.
	/// </summary>
	public List<GameObject> MiniDogBigList;
	//체력
	private int HPMax;
	/// <summary>
	/// Heal keeps this within 0..HPMax; reaching 0 switches the state to GameOver.
	/// </summary>
	private int HP;

	//콤보
	private int Combo;//현재 콤보 수치
	/// <summary>
	/// Tier multiplier chosen in SetCombo from the current combo. GetBonusRate adds only the part
	/// above 1.0 and only while Combo is above 1.
	/// </summary>
	private float ComboBonusRate;//UI 표시 없는 콤보 돈계산 시 보너스 비율
	/// <summary>
	/// One-time protection for the run: the first bad item eaten while bCanUseLaw is true gets
	/// smashed instead. bUsedLaw and UsedLawLevel record that it was spent and on which level.
	/// </summary>
	private bool bCanUseLaw;
	private bool bUsedLaw;
	private int UsedLawLevel;

	//코인
	private float Coin;

	//리절트에 표시하는 것들
	private float TotalPlayTime;
	private int ReachedLevel;
	//기록할 것들
	private List<int> FoodGoodEated;
	private List<int> FoodBadSmashed;
	private int ComboMax;
	/// <summary>
	/// GiveCoin increments this once per call, so it counts coin payouts rather than being set from
	/// enemy state.
	/// </summary>
	private int GhostKill;
	private bool bShared;
	private bool bSeeAD;

	// 상태 
	public enum GameState {
		/// <summary>
		/// The order of these values matters: Eat and Smash test CurrGameState &gt;=
		/// GameState_GameOver, so GameOver must stay the last value.
		/// </summary>
		GameState_Wait,
		GameState_Play,
		GameState_Clear,
		GameState_BossClear,
		GameState_GameOver
	};

	private GameState	CurrGameState;
	/// <summary>
	/// Holds the Causer value that Heal received when HP reached 0. Projectile ids 200–209 select a
	/// death animation in PlayDyingByBadFood and a counter in EndGame.
	/// </summary>
	private int DieCauser;//-1 = 죽지않음
	private Vector3 LastShotDir;//뱃샷 방향 기억해두었다가 적이 없을 경우 이 방향으로 발사한다.

	//슬로모션
	private float SlowTime;
	/// <summary>
	/// SlowTime and SlowDuration together mark when slow motion or the resume countdown ends;
	/// Update compares unscaled time with their sum.
	/// </summary>
	private float SlowDuration;

	//로케일
	private int LangCode;

	//일시정지 팝업
	public bool bPaused;
	//퍼즈 상태에서 발생한 대화풍선과 알림창은 다 보낸 뒤 보여준다.
	public string PreservedTalkBalloonMessage;
	/// <summary>
	/// Also acts as a flag: the text "FirstShare" makes Update play the share gem effect during
	/// game over. OnApplicationPause skips that value when replaying messages.
	/// </summary>
	public string PreservedAlramMessage;
	public string PreservedAlramMessageIcon;
	public string PreservedAlramMessageIconText;

	public GameObject AlramWindow;
	public GameObject AlramWindowText;
	public GameObject AlramWindowIcon;
	public GameObject AlramWindowIconText;

	//카메라 쉐이크
	private CamShake MyCamShake;

	//튜토리얼
	public int TutorialPhase;
	public GameObject TalkBalloonWindow;
	public GameObject TalkBalloonWindowText;
	public GameObject TalkBalloonWindowBackboard;
	public GameObject SkipBtn;
	public GameObject SkipText;

	public GameObject PauseResumeCountText;

	public GameObject PauseBtn;
	public GameObject PauseWindow;
	public GameObject PauseWindowTitle;
	public GameObject PauseWindowResumeText;
	public GameObject PauseWindowResultToMainText;

	public GameObject QuestionBackboard;
	public GameObject QuestionBackboardLucky;//위에꺼랑 스킨 바꿈
	public GameObject QuestionWindow;
	public GameObject QuestionWindowTitle;
	public GameObject QuestionWindowTitleIcon;
	public GameObject QuestionWindowDescText;
	public GameObject QuestionWindowOKText;
	public GameObject QuestionWindowCancelText;
	public GameObject QuestionWindowOKBtn;
	public GameObject QuestionWindowCancelBtn;

	//공유
	public GameObject ShareWindow;

	//튜토리얼의 이번 바이트 끝
	bool TutorialEat;
	/// <summary>
	/// TutorialEat makes the next eaten projectile advance the tutorial. TutorialSmashBefore makes
	/// Update advance it once the nearest smashable projectile comes within 120 units of the dog.
	/// </summary>
	bool TutorialSmashBefore;
	/// <summary>
	/// While set, a tap smashes even during the tutorial; that tap clears the flag and advances to
	/// the next tutorial step.
	/// </summary>
	bool TutorialSmashTiming;

	public GameObject StageText;
	public UILabel StageTextCache;

	//스토리
	public int StoryPhase;
	public GameObject StoryBG;
	public GameObject StorySprite_Main;
	public GameObject StorySprite_Sub;
	/// <summary>
	/// Hidden at every story step and shown again only by HideStoryBGFinished.
	/// </summary>
	public GameObject UIRoot;

	//사운드매니저
	public GameObject MySoundManagerObj;
	/// <summary>
	/// Stays null if MySoundManagerObj is not assigned; PlaySfx checks for null before use.
	/// </summary>
	SoundManager MySoundManager;

	// Use this for initialization
	void Start () 
	{
        {
			// GPManager is initialised first, and only when its singleton exists.
			if (GPManager.Instance != null)
				GPManager.Instance.Init();
		}

		// timeScale is global across scenes, and this script sets it to 0 or 0.01 for pauses, slow
		// motion and tutorial freezes, so each session starts again from normal speed.
		Time.timeScale = 1.0f;

		// Resets the debounce timestamp that Update uses to limit back-button handling to one
		// action per 0.3 unscaled seconds.
		GPManager.LastBackBtnClickTime = 0;

		// A saved code wins. The fallback -1 means none is saved; the system language then maps
		// Korean to 1, Japanese to 2, any Chinese variant to 3, and everything else to 0. LangCode
		// indexes MyGameData.LocaleList everywhere in this class.
		LangCode = SecurityPlayerPrefs.GetInt("djsdj", -1);
		if (LangCode == -1) 
		{
			if (Application.systemLanguage == SystemLanguage.Korean)
				LangCode = 1;
			else if (Application.systemLanguage == SystemLanguage.Japanese)
				LangCode = 2;
			else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
				LangCode = 3;
			else
				LangCode = 0;
		}

		Application.targetFrameRate = 0;

		//배너 광고
		if (ADManager.Instance != null)
		{
			// The banner ad is hidden during play; EndGame shows it again on the result screen.
			ADManager.Instance.Init();
			ADManager.Instance.HideBannerAD();
		}
	
		//카메라 쉐이크
		MyCamShake = GetComponent<CamShake>();

		//세이브 강제
		SecurityPlayerPrefs.Save();

        //최대 HP
        HPMax = Mathf.Min(10, DefaultHP);
		// HP starts at 0, so healing by HPMax fills it. Example: DefaultHP 12 gives HPMax 10 and
		// HP 10. Causer 0 is recorded only if HP ends at 0, which happens when DefaultHP is zero
		// or negative.
		Heal(HPMax,0);

        //풀 준비
        ProjPool = new GameObjectPool<GameObject>(8, () =>
		{
			// Every pooled projectile is built from BadProjList[0] and disabled. Projectile.Init
			// later receives the actual prefab to mimic, so one instance type serves every food
			// kind.
			GameObject go = Instantiate(MyPrefabData.BadProjList[0], SpawnPos, Quaternion.identity) as GameObject;
			go.SetActive(false);
			return go;
		});

        EnemyPool = new GameObjectPool<GameObject>(4, () =>
		{
			GameObject go = Instantiate(MyPrefabData.EnemyGOList[0], SpawnPos, Quaternion.identity) as GameObject;
			// PreInit runs once per instance when it is created; SpawnEnemy calls Init on each
			// reuse.
			go.GetComponent<Enemy>().PreInit(this);
			go.SetActive(false);
			return go;
		});

		DamageTextPool = new GameObjectPool<GameObject>(5, () =>
		{
			// Damage labels are created as NGUI children of UIPanel, so they live in UI space
			// rather than world space.
			GameObject go = NGUITools.AddChild(UIPanel, DamageUI);
			go.SetActive(false);
			return go;
		});

		//이펙트 매니저
		MyEffectManager = GetComponent<EffectManager>();
		// Both effect managers are optional components on this object; Init runs only when they
		// exist.
		if(MyEffectManager != null)
		{
			MyEffectManager.Init();
		}
		MyUIEffectManager = GetComponent<UIEffectManager>();
		if(MyUIEffectManager != null)
		{
			MyUIEffectManager.Init(CoinWindow);
		}

		//사운드 초기화
		InitSound();

		// These panels start hidden; later state changes, such as a combo, a pause or the end of
		// the game, switch them on.
		ComboPanel.SetActive(false);
		ComboBonusPanel.SetActive(false);
		Angel.SetActive(false);
		PauseWindow.SetActive(false);
		SkipBtn.SetActive(false);
		QuestionWindow.SetActive(false);
		ResultWindow.SetActive(false);

        //딕셔너리 준비
        ProjList = new List<GameObject>();
		ProjDataList = new List<Projectile>();
		EnemyList = new List<GameObject>();
		EnemyDataList = new List<Enemy>();
		FoodGoodEated = new List<int>();
		// Seven zeroed counters indexed by good projectile id minus 100; Eat increments them and
		// EndGame adds each slot to its own saved total.
		FoodGoodEated.AddRange(new int[7]);
		FoodBadSmashed = new List<int>();
		// Ten zeroed counters indexed by bad projectile id minus 200; Smash increments them when a
		// bad item is hit.
		FoodBadSmashed.AddRange(new int[10]);

		// Dog 0 and dog 1 keep separate saved keys for best records and upgrades; the rest of the
		// class branches on this index.
		DogIdx = SecurityPlayerPrefs.GetInt("Dog",0);

		
		//처리 시작 처리
        Physics2D.gravity = new Vector2(0, -300);
		// The gravity of -300 set just above is the value Smash uses when it adds lift to a homing
		// shot.
		MyDogTrans = dog.transform;
		MyDogAnim = dog.GetComponent<tk2dSpriteAnimator>();
		// Taken once here; later moves of the dog transform do not update DogPos.
		DogPos = MyDogTrans.position;
		CoinEffectDest = CoinEffectDestObj.transform.position;

		ComboBonusRate = 1.0f;
		ComboPanelSST = ComboPanel.GetComponent<SSTween>();
		ComboLabelText = ComboLabel.GetComponent<UILabel>();
		ComboBonusPanelSST = ComboBonusPanel.GetComponent<SSTween>();
		ComboBonusLabelText = ComboBonusLabel.GetComponent<UILabel>();

		CoinWindowTS = CoinWindow.GetComponent<TweenScale>();
		CoinWindowTC = CoinWindow.GetComponent<TweenColor>();
		CoinWindowText = CoinLabel.GetComponent<UILabel>();
		CoinWindowText.text = "0";
		CoinPlusLabelText = CoinPlusLabel.GetComponent<UILabel>();
		CoinPlusLabelTweenPos = CoinPlusLabel.GetComponent<TweenPosition>();
		CoinPlusLabelTweenAlpha = CoinPlusLabel.GetComponent<TweenAlpha>();

		GemTextCache = GemText.GetComponent<UILabel>();
		GemPanelTS = GemPanel.GetComponent<TweenScale>();
		GemPanelTC = GemPanel.GetComponent<TweenColor>();

		StageTextCache = StageText.GetComponent<UILabel>();

		// The shown gem total is the free count plus the paid count. PlayGemPanel later parses
		// this text as the starting value for its count-up.
		GemTextCache.text = (SecurityPlayerPrefs.GetInt("FreeGem",0) + SecurityPlayerPrefs.GetInt("PayGem",0)).ToString();

		JudgeIconSprite = JudgeIcon.GetComponent<UISprite>();
		JudgeIconTweenScale = JudgeIcon.GetComponent<TweenScale>();
		JudgeIconTweenAlpha = JudgeIcon.GetComponent<TweenAlpha>();

        // Default launch velocity; SetLevel replaces it with a value scaled by the level's
        // FoodSpeed.
        CurrLevelFoodVelocity = new Vector2(-450, 300);

		PreservedAlramMessage = string.Empty;

		// Result-screen captions are localised up front, using fixed indices into the current
		// language's text list.
		ResultReturnToMainText.GetComponent<UILabel>().text = MyGameData.LocaleList [LangCode].LocaleText [65];
		ResultReplayText.GetComponent<UILabel>().text = MyGameData.LocaleList [LangCode].LocaleText [200];
		ResultShareText.GetComponent<UILabel>().text = MyGameData.LocaleList [LangCode].LocaleText [109];
		ResultSeeADBtnText.GetComponent<UILabel>().text = MyGameData.LocaleList [LangCode].LocaleText [329];

		SkipText.GetComponent<UILabel>().text = MyGameData.LocaleList [LangCode].LocaleText [234];

		// -1 means no tutorial is running; Update, SetCombo and OnClickPause all check for this
		// value.
		TutorialPhase = -1;
		// Starts the 0.8-second fade from black; HideBlack deactivates the overlay when the fade
		// finishes.
		PlayBlackFade(true);

		StageText.SetActive(false);

		
		//Story 갱신
		int TutorialForceFlag = SecurityPlayerPrefs.GetInt("xbxh",0);
		// The entry path is chosen in this order: a positive story value replays a story scene,
		// then a tutorial flag of 0 or 2 runs the tutorial, and any other value goes to normal
		// play.
		int TutorialStoryFoceSkip = SecurityPlayerPrefs.GetInt("Story",0);
		if(TutorialStoryFoceSkip > 0)
		{
			SetBaseDogAnimation();
			Idle(null, null);
			// The story value is a 1-based level number, so 100 loads LevelDataList[99]. In this
			// mode HideStoryBG clears the key and returns to the Main scene at the end.
			CurrLevelData = MyGameData.LevelDataList[TutorialStoryFoceSkip - 1];
			SetBGSprite(CurrLevelData);
			PlayStoryScene();
		}
		else if(TutorialForceFlag == 0 || TutorialForceFlag == 2)//
		{
			// The tutorial hides the gameplay HUD; CompleteTutorial turns it back on when the
			// first-run path finishes.
			SkipBtn.SetActive(true);
			PauseBtn.SetActive(false);
			CoinWindow.SetActive(false);
			ComboWindow.SetActive(false);
			GemPanel.SetActive(false);
			TutorialPhase = -1;
			PlayNextTutorial();
		}
		else
		{
			SetBaseDogAnimation();
			Idle(null, null);
			// Shows the starting level's background now, before the fusion scene or normal play
			// begins.
			SetBGSprite(MyGameData.LevelDataList[GetStartLevel() - 1]);

			// When a fusion dog applies, its scene plays first, and PlayFusionSceneFinished
			// schedules PlayNormalGame one second later.
			FusionDogIdx = MiniDogManager.GetFusionMiniDogIdx(DogIdx);
			if(FusionDogIdx != -1)
			{
				PlayFusionScene();				
			}
			else
			{
				PlayNormalGame();		
			}
		}
		
	}

	/// <summary>
	/// Gives the live animator the animation library of the DogList prefab at DogIdx. It first
	/// clears the completion callback and stops the animator, so no pending clip chain fires with
	/// the swapped library. An out-of-range DogIdx leaves the animator unchanged.
	/// </summary>
	private void SetBaseDogAnimation()
	{
		if(DogIdx >= 0 && DogIdx < MyPrefabData.DogList.Count)
		{
			Debug.Log (DogIdx);
			tk2dSpriteAnimator DogAnim = MyPrefabData.DogList[DogIdx].GetComponent<tk2dSpriteAnimator>();
			MyDogAnim.AnimationCompleted = null;
			MyDogAnim.Stop();
			if(MyDogAnim != null && DogAnim != null){
				MyDogAnim.Library = DogAnim.Library;
			}
		}
	}

    /// <summary>
    /// In mode 1, play starts at the first level of the ten-level block that holds the best reached
    /// level; in any other mode it starts at level 1.
    /// </summary>
    public static int GetStartLevel()
    {
		int FunctionMode = SecurityPlayerPrefs.GetInt("Mod",0);

		if(FunctionMode == 1)
		{
			// Example: a best of 37 gives (36 / 10) * 10 + 1 = 31. A best of 0 gives -1 / 10 = 0,
			// because C# integer division truncates, so the start is 1. The clamp then limits the
			// result to 1..1191.
			int BestReachedLevel = GetBestReachedLevel();

			//10단위 점프
			return Mathf.Clamp( ( BestReachedLevel - 1 )/ 10 * 10 + 1, 1, 1191);
		}
		else
		{
			return 1;
		}
	}

	/// <summary>
	/// Gets the best reached level.
	/// </summary>
	/// <returns>The best reached level.</returns>
	public static int GetBestReachedLevel()
	{
		// Each dog reads its own saved key; any dog index other than 0 or 1 gives 0.
		int DogIndex = SecurityPlayerPrefs.GetInt("Dog",0);
		int BestReachedLevel = 0;

		if(DogIndex == 0)
		{
			BestReachedLevel = SecurityPlayerPrefs.GetInt("djqwjrtmxp",0);
		}
		else if(DogIndex == 1)
		{
			BestReachedLevel = SecurityPlayerPrefs.GetInt("StageLack",0);
		}

		return BestReachedLevel;
	}

	/// <summary>
	/// 게임 플레이 시작.
	/// </summary>
	private void PlayNormalGame()
	{
		//천사 표시
		if(SecurityPlayerPrefs.GetInt("fkdn",0) == 531)
		{
			// The angel and its one-time protection turn on when either saved condition holds. The
			// second key is a count that Eat decrements when the protection fires.
			Angel.SetActive(true);
			bCanUseLaw = true;
		}
		else if(SecurityPlayerPrefs.GetInt("fkdnqkrtm",0) > 0)
		{
			Angel.SetActive(true);
			bCanUseLaw = true;
		}
		else
		{		
			Angel.SetActive(false);
			bCanUseLaw = false;
		}
		SkipBtn.SetActive(false);
		bUsedLaw = false;
		UsedLawLevel = 0;

		// SetLevel puts the state into Clear or BossClear with a negative LevelElapsedTime, so
		// enemies appear only after that delay has passed.
		SetLevel(GetStartLevel());

		//콤보 유지 여부
		int ComboChainLv = SecurityPlayerPrefs.GetInt("ComboChainLv",0);
		if(ComboChainLv > 0)
		{
			// ComboChainValue is the combo that EndGame saved from the previous run.
			int ComboChainValue = SecurityPlayerPrefs.GetInt("ComboChainValue",0);

			//고유값 계산
			ComboChainValue = (int)(ComboChainValue * ComboChainLv * 0.1f);
			// The carried combo is the saved value times the chain level times 0.1. Example: a
			// saved 40 at chain level 3 gives (int)12.0 = 12, while a result below 1 truncates to
			// 0 and carries nothing.
			if(ComboChainValue > 0)
			{
				// The chain window appears only for a carried combo above 1, which is the same
				// threshold at which SetCombo shows the combo UI.
				SetCombo(ComboChainValue,false);
				if(Combo > 1)
				{
					ComboChainWindow.SetActive(true);
				}
			}
		}

		//현재 레벨 표시
		StageText.SetActive(true);
    }

	private void PlayFusionScene()
	{
		// The component is looked up by its type-name string; PlayFusionScene on it later calls
		// back into PlayFusionSceneFinished.
		MyMiniDogFusion = MyMiniDog.GetComponent("MiniDogFusion") as MiniDogFusion;
		if(MyMiniDogFusion != null)
		{
			MyMiniDogFusion.PlayFusionScene();
		}
	}

	/// <summary>
	/// MyMiniDogFusion에서 콜백.
	/// </summary>
	public void PlayFusionSceneFinished()
	{
		// Guards the list index. If the fusion dog cannot be used, the dog keeps its base library,
		// but normal play is still scheduled.
		if(FusionDogIdx != -1 && MiniDogBigList.Count > FusionDogIdx)
		{
			tk2dSpriteAnimator FusionDog = MiniDogBigList[FusionDogIdx].GetComponent<tk2dSpriteAnimator>();
			if(MyDogAnim != null && FusionDog != null){
				MyDogAnim.Library = FusionDog.Library;
				Idle(null,null);
			}
		}

		// A one-second pause after the fusion animation before play begins.
		Invoke ("PlayNormalGame", 1.0f);

	}

	private void PlayFusionBreakScene()
	{
		if(MyMiniDogFusion != null)
		{
			MyMiniDogFusion.PlayFusionBreakScene();
		}
	}


	private void ShowStoryBG()
	{
		// The story backdrop is enabled before its alpha tween plays, so the fade-in is visible.
		StoryBG.SetActive(true);

		Tk2dTweenAlpha Backboard_Tk2dTweenAlpha = StoryBG.GetComponent<Tk2dTweenAlpha>();
		if (Backboard_Tk2dTweenAlpha != null) {
			Backboard_Tk2dTweenAlpha.PlayForward ();
			// Removing listeners stops a leftover HideStoryBGFinished callback, attached by a
			// previous fade-out, from firing at the end of this fade-in.
			Backboard_Tk2dTweenAlpha.onFinished.Clear ();
		}		
	}

	private void HideStoryBG()
	{
		// In replay mode the story flag is cleared and the Main scene is loaded; the fade-out
		// below still starts.
		int TutorialStoryFoceSkip = SecurityPlayerPrefs.GetInt ("Story", 0);
		if (TutorialStoryFoceSkip > 0) {

			SecurityPlayerPrefs.SetInt ("Story", 0);
			LoadingScene.LoadScene ("Main");
		}
		Tk2dTweenAlpha Backboard_Tk2dTweenAlpha = StoryBG.GetComponent<Tk2dTweenAlpha>();
		if (Backboard_Tk2dTweenAlpha != null) 
		{
			Backboard_Tk2dTweenAlpha.PlayReverse ();
			Backboard_Tk2dTweenAlpha.SetOnFinished (HideStoryBGFinished);
		}	
	}

	private void HideStoryBGFinished()
	{
		// Finishes the fade-out by hiding the backdrop and restoring the UI that PlayNextStory
		// hid.
		StoryBG.SetActive(false);
		UIRoot.SetActive (true);
	}

	/// <summary>
	/// Plaies the story scene.
	/// </summary>
	private void PlayStoryScene()
	{
		//스토리 스킵 리워드 주어졌는가 시험
		int TutorialStoryFoceSkip = SecurityPlayerPrefs.GetInt("Story",0);
		//스토리 스킵 아이템 없고 튜토리얼 먼저한 경우
		if(TutorialStoryFoceSkip == 0 && CurrLevelData.Level >= 100 && GetBestReachedLevel() > CurrLevelData.Level)
		{
			//넘김
			StoryPhase = 0;
			// Story is skipped outside replay mode when the level is 100 or higher and the best
			// reached level is already past it. Example: finishing level 200 with a best of 250
			// goes straight to 201.
			SetLevel (CurrLevelData.Level + 1);
		}
		else
		{
			//몹들 죽임
			for(int idx = 0; idx < EnemyDataList.Count; idx++)
			{
				// Remaining enemies are destroyed before the story scene so none keep acting
				// behind it.
				if(EnemyDataList[idx] != null)
				{
					EnemyDataList[idx].DestroyEnemy();
				}
			}

			//스토리BGM으로 전환
			if(MySoundManager.CurrBGMID != 2)
				MySoundManager.PlayBGM(2,0.4f);
		
		
			// Both story sprites start hidden; each sequence turns on only the ones it needs.
			StorySprite_Main.SetActive(false);
			StorySprite_Sub.SetActive(false);

			// Each story level sets StoryPhase to the level times 100, and PlayNextStory steps
			// through phases from there. While StoryPhase is nonzero, Update skips gameplay. The
			// level list here matches the list Update checks on level clear.
			switch(CurrLevelData.Level)
			{
			case 99:
				StoryPhase = 9900;
				Invoke("PlayNextStory", 1.0f);
				break;

			case 100:
				Debug.Log("2");
				StoryPhase = 10000;
				Invoke("PlayNextStory", 1.0f);
				break;

			case 101:
				StoryPhase = 10100;
				Invoke("PlayNextStory", 1.0f);
				break;

			case 200:
				StoryPhase = 20000;
				Invoke("PlayNextStory", 1.0f);
				break;

			case 201:
				StoryPhase = 20100;
				Invoke("PlayNextStory", 1.0f);
				break;

			case 300:
				StoryPhase = 30000;
				Invoke("PlayNextStory", 1.0f);
				break;

			case 301:
				StoryPhase = 30100;
				Invoke("PlayNextStory", 1.0f);
				break;

			case 400:
				StoryPhase = 40000;
				Invoke("PlayNextStory", 1.0f);
				break;
			}
		}
	}

	private void PlayNextStory()
	{
		// State machine driven by Invoke. Each phase shows one beat, sets the next phase and
		// schedules itself again. The last phase of each sequence hides the backdrop, advances the
		// level and sets StoryPhase back to 0, which lets Update resume.
		UIRoot.SetActive(false);

		// Phases are numbered as the story level times 100 plus a step number. For example, 10003
		// is step 3 of the level 100 sequence.
		switch(StoryPhase)
		{
		case 9900:
			{
				ShowStoryBG ();
				StoryPhase = 9901;
				Invoke("PlayNextStory", 1.0f);
			}
			break;

		case 9901:
			{				
				StorySprite_Main.GetComponent<tk2dSprite>().SetSprite("ep0_ed_00");
				StorySprite_Main.SetActive(true);
				StoryPhase = 9902;
				Invoke("PlayNextStory", 3.0f);
			}
			break;

		case 9902:
			{
				StorySprite_Main.SetActive(false);
				HideStoryBG();
				// The next level starts while the backdrop is still fading out; gameplay resumes
				// because StoryPhase returns to 0.
				SetLevel (CurrLevelData.Level + 1);
				StoryPhase = 0;
			}
			break;



		case 10000:
			{ 
				ShowStoryBG ();
				StoryPhase = 10001;
				Invoke("PlayNextStory", 1.0f);
			}
				break;

		case 10001:
			{
				// The level 100 sequence places the main sprite at fixed coordinates and resets
				// them at step 10003 after the position tween has moved it.
				StorySprite_Main.transform.position = new Vector3(480,570,0);
				StorySprite_Main.GetComponent<tk2dSprite>().SetSprite("minidog_op_0");
				StorySprite_Main.SetActive(true);
				StoryPhase = 10002;
				Invoke("PlayNextStory", 1.0f);
			}
			break;

		case 10002:
			{
				Tk2dTweenPosition Main_Tk2dTweenPosition = StorySprite_Main.GetComponent<Tk2dTweenPosition>();
				if (Main_Tk2dTweenPosition != null) {
					Main_Tk2dTweenPosition.PlayForward ();
				}
				StoryPhase = 10003;
				Invoke("PlayNextStory", 3.0f);
			}
			break;

		case 10003:
			{
				StorySprite_Main.transform.position = new Vector3(480,320,0);
				StorySprite_Main.GetComponent<tk2dSprite>().SetSprite("minidog_op_1");
				StoryPhase = 10004;
				Invoke("PlayNextStory", 3.0f);
			}
			break;

		case 10004:
			{
				StorySprite_Main.GetComponent<tk2dSprite>().SetSprite("minidog_op_3");
				StoryPhase = 10005;
				Invoke("PlayNextStory", 3.0f);
			}
			break;

		case 10005:
			{
				StorySprite_Main.SetActive(false);
				HideStoryBG();
				SetLevel (CurrLevelData.Level + 1);
				StoryPhase = 0;
			}
			break;

		case 10100:
			{ 
				ShowStoryBG ();
				StoryPhase = 10101;
				Invoke("PlayNextStory", 1.0f);
			}
			break;

		case 10101:
			{
				StorySprite_Main.GetComponent<tk2dSprite>().SetSprite("ep1_op_00");
				StorySprite_Main.SetActive(true);
				StoryPhase = 10102;
				Invoke("PlayNextStory", 3.0f);
			}
			break;

		case 10102:
			{
				StorySprite_Main.GetComponent<tk2dSprite>().SetSprite("ep1_op_01");
				StoryPhase = 10103;
				Invoke("PlayNextStory", 3.0f);
			}
			break;

		case 10103:
			{
				StorySprite_Main.SetActive(false);
				HideStoryBG();
				SetLevel (CurrLevelData.Level + 1);
				StoryPhase = 0;
			}
			break;

			////200
		case 20000:
			{ 
				ShowStoryBG ();
				StoryPhase = 20001;
				Invoke("PlayNextStory", 1.0f);
			}
			break;

		case 20001:
			{
				StorySprite_Main.GetComponent<tk2dSprite>().SetSprite("ep1_ed_00");
				StorySprite_Main.SetActive(true);
				StorySprite_Sub.GetComponent<tk2dSprite>().SetSprite("ep1_ed_01");
				StorySprite_Sub.SetActive(true);
				StoryPhase = 20002;
				// Steps 20001 to 20006 alternate the sub sprite between two frames every 0.5
				// seconds, then step 20007 switches back to a single main frame.
				Invoke("PlayNextStory", 0.5f);
			}
			break;


		case 20002:
			{
				StorySprite_Sub.GetComponent<tk2dSprite>().SetSprite("ep1_ed_02");
				StoryPhase = 20003;
				Invoke("PlayNextStory", 0.5f);
			}
			break;

		case 20003:
			{
				StorySprite_Sub.GetComponent<tk2dSprite>().SetSprite("ep1_ed_01");
				StoryPhase = 20004;
				Invoke("PlayNextStory", 0.5f);
			}
			break;

		case 20004:
			{
				StorySprite_Sub.GetComponent<tk2dSprite>().SetSprite("ep1_ed_02");
				StoryPhase = 20005;
				Invoke("PlayNextStory", 0.5f);
			}
			break;

		case 20005:
			{
				StorySprite_Sub.GetComponent<tk2dSprite>().SetSprite("ep1_ed_01");
				StoryPhase = 20006;
				Invoke("PlayNextStory", 0.5f);
			}
			break;

		case 20006:
			{
				StorySprite_Sub.GetComponent<tk2dSprite>().SetSprite("ep1_ed_02");
				StoryPhase = 20007;
				Invoke("PlayNextStory", 0.5f);
			}
			break;

		case 20007:
			{
				StorySprite_Main.GetComponent<tk2dSprite>().SetSprite("ep1_ed_03");
				StorySprite_Main.SetActive(true);
				StorySprite_Sub.SetActive(false);
				StoryPhase = 20008;
				Invoke("PlayNextStory", 3.0f);
			}
			break;

		case 20008:
			{
				StorySprite_Main.SetActive(false);
				HideStoryBG();
				SetLevel (CurrLevelData.Level + 1);
				StoryPhase = 0;
			}
			break;

		case 20100:
			{ 
				ShowStoryBG ();
				StoryPhase = 20101;
				Invoke("PlayNextStory", 1.0f);
			}
			break;

		case 20101:
			{
				StorySprite_Main.GetComponent<tk2dSprite>().SetSprite("ep2_op_00");
				StorySprite_Main.SetActive(true);
				StoryPhase = 20102;
				Invoke("PlayNextStory", 3.0f);
			}
			break;

		case 20102:
			{
				StorySprite_Main.GetComponent<tk2dSprite>().SetSprite("ep2_op_01");
				StoryPhase = 20103;
				Invoke("PlayNextStory", 3.0f);
			}
			break;

		case 20103:
			{
				StorySprite_Main.SetActive(false);
				HideStoryBG();
				SetLevel (CurrLevelData.Level + 1);
				StoryPhase = 0;
			}
			break;
		
		case 30000:
			{ 
				ShowStoryBG ();
				StoryPhase = 30001;
				Invoke("PlayNextStory", 1.0f);
			}
			break;

		case 30001:
			{
				StorySprite_Main.GetComponent<tk2dSprite>().SetSprite("ep2_ed_00");
				StorySprite_Main.SetActive(true);
				StoryPhase = 30002;
				Invoke("PlayNextStory", 3.0f);
			}
			break;

		case 30002:
			{
				StorySprite_Main.GetComponent<tk2dSprite>().SetSprite("ep2_ed_01");
				StoryPhase = 30003;
				Invoke("PlayNextStory", 3.0f);
			}
			break;

		case 30003:
			{
				StorySprite_Main.SetActive(false);
				HideStoryBG();
				SetLevel (CurrLevelData.Level + 1);
				StoryPhase = 0;
			}
			break;

		case 30100:
			{ 
				ShowStoryBG ();
				StoryPhase = 30101;
				Invoke("PlayNextStory", 1.0f);
			}
			break;

		case 30101:
			{
				StorySprite_Main.GetComponent<tk2dSprite>().SetSprite("ep3_op_00");
				StorySprite_Main.SetActive(true);
				StoryPhase = 30102;
				Invoke("PlayNextStory", 3.0f);
			}
			break;

		case 30102:
			{
				StorySprite_Main.GetComponent<tk2dSprite>().SetSprite("ep3_op_ed_01");
				StoryPhase = 30103;
				Invoke("PlayNextStory", 3.0f);
			}
			break;

		case 30103:
			{
				StorySprite_Main.SetActive(false);
				HideStoryBG();
				SetLevel (CurrLevelData.Level + 1);
				StoryPhase = 0;
			}
			break;

		case 40000:
			{ 
				ShowStoryBG ();
				StoryPhase = 40001;
				Invoke("PlayNextStory", 1.0f);
			}
			break;

		case 40001:
			{
				StorySprite_Main.GetComponent<tk2dSprite>().SetSprite("ep3_ed_00");
				StorySprite_Main.SetActive(true);
				StoryPhase = 40002;
				Invoke("PlayNextStory", 3.0f);
			}
			break;

		case 40002:
			{
				StorySprite_Main.GetComponent<tk2dSprite>().SetSprite("ep3_ed_01");
				StoryPhase = 40003;
				Invoke("PlayNextStory", 3.0f);
			}
			break;

		case 40003:
			{
				StorySprite_Main.SetActive(false);
				HideStoryBG();
				SetLevel (CurrLevelData.Level + 1);
				StoryPhase = 0;
			}
			break;
		}
	}

	private void InitSound()
	{
		if(MySoundManagerObj != null)
		{
			// The component is looked up by its type-name string; if it is missing, MySoundManager
			// stays null.
			MySoundManager = MySoundManagerObj.GetComponent("SoundManager") as SoundManager;
			if(MySoundManager != null)
			{
				// BGM 2 is the same track SetLevel uses for normal levels and PlayStoryScene uses
				// for story scenes, so it is not restarted when play begins.
				MySoundManager.PlayBGM(2, 0.4f);
			}
		}
	}
	
	public void PlaySfx(int idx, float NewFadeIn = 0.0f, float NewFadeOut = 0.0f, float Pitch = 1.0f, float Volume = 1.0f)
	{
		// Forwards all arguments unchanged and silently does nothing when no sound manager was
		// found.
		if(MySoundManager != null)
		{
			MySoundManager.PlaySfx(idx, NewFadeIn, NewFadeOut, Pitch, Volume);
		}
	}
	
    private void SetGameState(GameState NewState)
    {
        CurrGameState = NewState;
    }

    private void SetLevel(int Lv)
    {
		// Resets the food timer so the first projectile of the new level arrives one full interval
		// later.
		SpawnElapsedTime = 0;

        // Boss levels are multiples of 10 above 3 (10, 20, 30 and so on). BossClear waits 3
        // seconds and spawns no food, because Update spawns food only in Clear or Play; normal
        // levels wait 1 second in Clear, where food keeps coming.
        if (Lv > 3 && Lv % 10 == 0)//보스
        {
			if(MySoundManager.CurrBGMID != 4)
				MySoundManager.PlayBGM(4, 0.4f);

			SetGameState(GameState.GameState_BossClear);
			LevelElapsedTime = -3.0f;// -3
			// The boss entrance sound and a 1.5-second screen shake start halfway through the
			// 3-second wait.
			Invoke("PlayBossAppear", 1.5f);
        }
        else
        {
			if(MySoundManager.CurrBGMID != 2)
				MySoundManager.PlayBGM(2, 0.4f);

			SetGameState(GameState.GameState_Clear);
			LevelElapsedTime = -1.0f;// -1
        }
		
		//하드모드 튜토
		if(Lv >= 91 && DogIdx == 0 && ( SecurityPlayerPrefs.GetInt("Lack",0) != 531 ))
		{
			//튜토리얼 봤다고 표시
			SecurityPlayerPrefs.SetInt("Lack",531);
			
			//전에 떠있을 경우 닫아줌
			string TargetMessage = GetLocaleText(135);
			// Shown once for dog 0 on reaching level 91 or higher. The saved marker stops it from
			// repeating, and the balloon closes itself one second later.
			OnClickShowTalkBalloon(TargetMessage, false);
			SecurityPlayerPrefs.Save();
			Invoke("DeferredCloseTalkBalloon",1.0f);
		}

		if(Lv >= 1201)
		{
			// Past the last level the dog dies: HP clamps to 0, the state becomes GameOver and
			// DieCauser becomes 999. CurrLevelData keeps the previous level's data for the rest of
			// this method.
			Heal(-999, 999);
		}
		else
		{
	        // Lv is 1-based, so level 1 reads LevelDataList[0].
	        CurrLevelData = MyGameData.LevelDataList[Lv - 1];
			// ReachedLevel is the level in progress; the result screen, leaderboard score and
			// share text all show ReachedLevel - 1 as levels completed.
			ReachedLevel = CurrLevelData.Level;

			//업적 개방
			if(ReachedLevel == 11)
				GPManager.Instance.ReportProgress("YOUR_GPGS_ID_03", 100.0f, null);			
			// Milestone achievements are reported when a milestone level begins, not when it is
			// cleared.
			if(ReachedLevel == 21)
				GPManager.Instance.ReportProgress("YOUR_GPGS_ID_04", 100.0f, null);			
			if(ReachedLevel == 31)
				GPManager.Instance.ReportProgress("YOUR_GPGS_ID_05", 100.0f, null);			
			if(ReachedLevel == 41)
				GPManager.Instance.ReportProgress("YOUR_GPGS_ID_06", 100.0f, null);			
			if(ReachedLevel == 51)
				GPManager.Instance.ReportProgress("YOUR_GPGS_ID_07", 100.0f, null);			
			if(ReachedLevel == 61)
				GPManager.Instance.ReportProgress("YOUR_GPGS_ID_08", 100.0f, null);			
			if(ReachedLevel == 71)
				GPManager.Instance.ReportProgress("YOUR_GPGS_ID_09", 100.0f, null);
			if(ReachedLevel == 81)
				GPManager.Instance.ReportProgress("YOUR_GPGS_ID_10", 100.0f, null);			
			if(ReachedLevel == 91)
				GPManager.Instance.ReportProgress("YOUR_GPGS_ID_11", 100.0f, null);			
			if(ReachedLevel == 96)
				GPManager.Instance.ReportProgress("YOUR_GPGS_ID_12", 100.0f, null);			
			if(ReachedLevel == 101)
				GPManager.Instance.ReportProgress("YOUR_GPGS_ID_13", 100.0f, null);			
		}

		//몹들 죽임
		for(int idx = 0; idx < EnemyDataList.Count; idx++)
		{
			// Every enemy from the previous level is told to destroy itself before the lists are
			// reset below.
			if(EnemyDataList[idx] != null)
			{
				EnemyDataList[idx].DestroyEnemy();
			}
		}
				
		SetBGSprite(CurrLevelData);

        // Example: FoodSpeed 2 gives (-900, 150). Horizontal speed scales up and the launch arc
        // flattens as FoodSpeed grows.
        CurrLevelFoodVelocity = new Vector2(-450 * CurrLevelData.FoodSpeed, 300 / CurrLevelData.FoodSpeed);

		//리스트 다 초기화
		EnemyList.RemoveRange(0, EnemyList.Count);
		// With both lists empty, Update's Play-state check sees no enemies for the new level until
		// SpawnEnemy runs once the delay is over.
		EnemyDataList.RemoveRange(0, EnemyDataList.Count);

		SetStageText(CurrLevelData.Level);
    }
	
	private void SetStageText(int Amount){
		// Shows the 1-based level number with a fixed "STAGE." prefix.
		StageTextCache.text = "STAGE." + Amount.ToString();
	}
	private void SetBGSprite(GameData.LevelData LD)
	{
		string SpriteName = string.Empty;
		// Background types 0 to 7 map to bg_00 to bg_07; any other value falls back to bg_00.
		switch(LD.BGType)
		{
		case 0:
			SpriteName = "bg_00";
			break;
		case 1:
			SpriteName = "bg_01";
			break;
		case 2:
			SpriteName = "bg_02";
			break;
		case 3:
			SpriteName = "bg_03";
			break;
		case 4:
			SpriteName = "bg_04";
			break;
		case 5:
			SpriteName = "bg_05";
			break;
		case 6:
			SpriteName = "bg_06";
			break;
		case 7:
			SpriteName = "bg_07";
			break;
		default:
			SpriteName = "bg_00";
			break;
		}
		BG.GetComponent<tk2dSprite>().SetSprite(SpriteName);
	}
	// 화면 흔들기 
	public void StartShake(float Duration = 0.33f, float Scale = 1.0f, Transform NewCamTrans = null)
	{
		// A null NewCamTrans is passed straight through to CamShake, which decides what it shakes.
		MyCamShake.StartShake(Duration, Scale, NewCamTrans);
	}
	
	private void PlayBossAppear()
	{
		// Forces a garbage collection during the boss intro, while play is held in BossClear.
		System.GC.Collect();
		PlaySfx(24, 0.0f, 0.0f, 1.0f, 1.0f);
		StartShake(1.5f, 1.0f, null);
	}

	private void PlayBlackFade(bool FadeIn)
	{
		Black.SetActive(true);
		if(Black != null)
		{
			// AddMissingComponent reuses an existing TweenAlpha or adds one, so repeated fades
			// share a single tweener.
			TweenAlpha BlackTA = NGUITools.AddMissingComponent<TweenAlpha>(Black);
			if(FadeIn)
			{
				BlackTA.duration = 0.8f;
				BlackTA.from = 1.0f;
				BlackTA.to = 0.0f;
			}
			else
			{
				BlackTA.duration = 0.4f;
				BlackTA.from = 0.0f;
				BlackTA.to = 1.0f;
			}
			BlackTA.ResetToBeginning();
			BlackTA.PlayForward();
			// Fade-in ends by hiding the overlay. Fade-out leaves it opaque, and its callers load
			// the next scene after 0.4 seconds, which matches the fade-out duration.
			if(FadeIn)
			{
				BlackTA.SetOnFinished(HideBlack);
			}
			else
			{
				BlackTA.onFinished.Clear();
			}
		}
	}

	public void HideBlack()
	{
		Black.SetActive(false);
	}


	private void PlayNextTutorial()
	{
		// The phase is incremented first, so the -1 set in Start makes the first call run case 0.
		TutorialPhase ++;

		Debug.Log (TutorialPhase);

		// Steps either schedule the next step with Invoke or wait for a trigger in Update. Steps 7
		// and 12 wait on TutorialEat, 18, 22, 30 and 35 wait on TutorialSmashBefore, and 19, 23,
		// 31 and 36 wait on TutorialSmashTiming.
		switch(TutorialPhase)
		{
		case 0:
			// 생선 날림 
			Invoke("PlayNextTutorial", 2.0f);
			break;

		case 1:
			// 생선 이야기 시작 
			OnClickShowTalkBalloon(MyGameData.LocaleList [LangCode].LocaleText [80], false);
			Invoke("PlayNextTutorial", 2.0f);
			break;

		case 2:
			// 생선 이야기 닫기 
			CloseTalkBalloon(false);
			Invoke("PlayNextTutorial", 0.4f);
			break;

		case 3:
			//방정식 설명
			OnClickShowTalkBalloon(MyGameData.LocaleList [LangCode].LocaleText [81], false);
			Invoke("PlayNextTutorial", 1.5f);
			break;

		case 4:
			// 방정식 설명 닫고 튜토리얼 첫 생선 
			CloseTalkBalloon(false);
			Invoke("PlayNextTutorial", 0.4f);
			break;

		case 5:
			//첫번째 생선 투척 
			SpawnProj(MyPrefabData.GoodProList [0]);
			Invoke("PlayNextTutorial", 1.2f);
			break;

		case 6:
			// 생선 맛있는지 감속 
			Invoke("PlayNextTutorial", 0.025f);
			// Invoke runs on scaled time, so at a time scale of 0.01 the 0.025-second delay lasts
			// about 2.5 real seconds before step 7 restores normal speed.
			Time.timeScale = 0.01f;
			OnClickShowTalkBalloon(MyGameData.LocaleList [LangCode].LocaleText [82],true);
			break;

		case 7:
			// 생선 먹기 
			TutorialEat = true;
			Time.timeScale = 1;
			CloseTalkBalloon(true);
			break;

		case 8:
			// 총알 설명시작 
			Invoke("PlayNextTutorial", 1.0f);
			break;

		case 9:
			OnClickShowTalkBalloon(MyGameData.LocaleList [LangCode].LocaleText [83],false);
			Invoke("PlayNextTutorial", 1.5f);
			break;

		case 10:
			// 총알 설명 닫기 
			CloseTalkBalloon(false);
			Invoke("PlayNextTutorial", 0.4f);
			break;

		case 11:
			// 방귀 설명시작 
			OnClickShowTalkBalloon(MyGameData.LocaleList [LangCode].LocaleText [84],false);
			Invoke("PlayNextTutorial", 1.5f);
			break;

		case 12:
			// 생선  먹기 , 방귀뀌기 설명 닫기 
			TutorialEat = true;		
			CloseTalkBalloon(false);
			SpawnProj(MyPrefabData.GoodProList [0]);
			break;

		case 13:
			// 방귀 설명보여서.. 적을 죽여주자 
			Invoke("PlayNextTutorial", 1.0f);
			break;

		case 14:
			OnClickShowTalkBalloon(MyGameData.LocaleList [LangCode].LocaleText [85],false);
			Invoke("PlayNextTutorial", 1.5f);
			break;

		case 15:
			// 적 공격 명시 후 생선 투하  
			CloseTalkBalloon(false);
			Invoke("PlayNextTutorial", 0.4f);
			break;

		case 16:
			// 강화된 생선  투하  
			SpawnProj(MyPrefabData.BadProjList [0]);
			Invoke("PlayNextTutorial", 1.5f);
			break;

		case 17:
			//강화된 생선 설명 
			Time.timeScale = 0.01f;
			OnClickShowTalkBalloon(MyGameData.LocaleList [LangCode].LocaleText [86], true);
			Invoke("PlayNextTutorial", 0.025f);
			break;

		case 18:
			//  강화된 생선 설명 닫기
			TutorialSmashBefore = true;
			Time.timeScale = 1;
			CloseTalkBalloon(true);
			break;

		case 19:
			// 강화된 생선 타이밍 설명 아직 보이지 않음 

			TutorialSmashTiming = true;
			// At a time scale of 0, scheduled Invokes stall. The only way forward is a tap, which
			// Update turns into Smash and the next step while TutorialSmashTiming is set.
			Time.timeScale = 0;
			OnClickShowTalkBalloon(MyGameData.LocaleList [LangCode].LocaleText [87], true);
			break;

		case 20:
			// 강화된 생선 타이밍 설명보였음 멈추자
			Time.timeScale = 1;
			CloseTalkBalloon(true);
			Invoke("PlayNextTutorial", 1.0f);
			break;

		case 21:
			OnClickShowTalkBalloon(MyGameData.LocaleList [LangCode].LocaleText [88],false);
			Invoke("PlayNextTutorial", 1.5f);
			break;

		case 22:
			// 유혹 생선  투하
			CloseTalkBalloon(false);
			SpawnProj(MyPrefabData.BadProjList[0]);
			TutorialSmashBefore = true;
			break;

		case 23:
			// 유혹 생선 타이밍 설명 아직 보이지 않음 
			TutorialSmashTiming = true;
			Time.timeScale = 0;
			OnClickShowTalkBalloon(MyGameData.LocaleList [LangCode].LocaleText [89], true);
			break;

		case 24:
			// 유혹 생선  설명 닫기 
			Time.timeScale = 1;
			CloseTalkBalloon(true);
			Invoke("PlayNextTutorial", 1.0f);
			break;

		case 25:
			OnClickShowTalkBalloon(MyGameData.LocaleList [LangCode].LocaleText [90],false);
			Invoke("PlayNextTutorial", 1.5f);
			break;

		case 26:
			// 봇 등장 설명 닫기 
			CloseTalkBalloon(true);
			Invoke("PlayNextTutorial", 0.4f);
			break;

		case 27:
			// 봇 등장  
			CloseTalkBalloon(true);
			CurrLevelData = MyGameData.LevelDataList[0];
			SpawnEnemy();
			// Forces the single tutorial enemy down to 1 HP so one hit kills it. This needs the
			// first level's data to spawn at least one enemy at index 0.
			EnemyDataList[0].HPMax = 1;
			EnemyDataList[0].HP = 1;
			Invoke("PlayNextTutorial", 1.5f);
			break;

		case 28:
			// 봇 등장 설명 
			OnClickShowTalkBalloon(MyGameData.LocaleList [LangCode].LocaleText [91],false);
			Invoke("PlayNextTutorial", 1.5f);

			break;

		case 29:
			// 봇 등장 설명 닫기 
			CloseTalkBalloon(true);
			Invoke("PlayNextTutorial", 0.4f);
			break;

		case 30:
			// 생선  투하
			CloseTalkBalloon(false);
			SpawnProj(MyPrefabData.GoodProList [0]);
			TutorialSmashBefore = true;
			break;

		case 31:
			// 생선  타이밍 설명 
			TutorialSmashTiming = true;
			Time.timeScale=0;
			OnClickShowTalkBalloon(MyGameData.LocaleList [LangCode].LocaleText [92], true);
			break;

		case 32:
			// 생선  타이밍 진행 멈추기 설명 닫기 
			Time.timeScale = 1;
			CloseTalkBalloon(true);
			Invoke("PlayNextTutorial", 1.0f);
			break;

		case 33:
			// 생선 설명 
			OnClickShowTalkBalloon(MyGameData.LocaleList [LangCode].LocaleText [93],false);
			Invoke("PlayNextTutorial", 1.5f);
			break;

		case 34:
			// 설명 닫기 
			CloseTalkBalloon(true);
			Invoke("PlayNextTutorial", 0.4f);
			break;

		case 35:
			// 강화된 생선 투하
			CloseTalkBalloon(false);
			SpawnProj(MyPrefabData.BadProjList [0]);
			TutorialSmashBefore = true;
			break;

		case 36:
			// 강화된 생선 타이밍 설명 
			TutorialSmashTiming = true;
			Time.timeScale = 0;
			OnClickShowTalkBalloon(MyGameData.LocaleList [LangCode].LocaleText [94], true);
			break;

		case 37:
			// 강화된 생선  설명 닫기 
			Time.timeScale = 1;
			CloseTalkBalloon(true);
			Invoke("PlayNextTutorial", 2.0f);
			break;

		case 38:
			// 콤보 설명 설명 
			OnClickShowTalkBalloon(MyGameData.LocaleList [LangCode].LocaleText [95], false);
			Invoke("PlayNextTutorial", 1.5f);
			break;

		case 39:
			// 설명 닫기 
			CloseTalkBalloon(true);
			Invoke("PlayNextTutorial", 0.4f);
			break;

		case 40:
			// 게임 Go 
			OnClickShowTalkBalloon(MyGameData.LocaleList [LangCode].LocaleText [96], false);
			SetCombo(0,false);
			Invoke("PlayNextTutorial", 1.5f);
			break;

		case 41:
			CompleteTutorial();
			break;
		}
	}

	private void CompleteTutorial()
	{
		// The flag is read before being overwritten with 1, so the branch below acts on how the
		// tutorial was entered.
		int ForceFlag = SecurityPlayerPrefs.GetInt("xbxh", 0);
		SecurityPlayerPrefs.SetInt("xbxh",1);
		// On the first-run path the HUD returns, TutorialPhase goes back to -1 and 100 is added to
		// the saved counter that EndGame also adds the run's coins to.
		if(ForceFlag == 0) //튜토리얼 진행 끝 이면 메인 화면 재진입
		{
			PauseBtn.SetActive(true);
			CoinWindow.SetActive(true);
			GemPanel.SetActive(true);
			ComboWindow.SetActive(true);
			CloseTalkBalloon(true);
			TutorialPhase = -1;

			//튜토리얼 보상
			SecurityPlayerPrefs.SetInt("rhfem", SecurityPlayerPrefs.GetInt("rhfem", 0) + 100);
		}
		else if(ForceFlag == 2)//스킵의 경우 걍 바로 나간다
		{
			// On the skip-only path, flag 2, the game goes straight back to the main scene without
			// starting play.
			OnClickPauseToTitleConfirm();
			return;
		}

		//튜토리얼 플레이 진행해줌.
		PlayNormalGame();
	}

	// 대화 시작 풍선 표시 
	public void OnClickShowTalkBalloon(string AlramText, bool bShowBackboard)
	{
		// The text is set before the slide starts, so the balloon never shows stale text while it
		// moves in.
		TalkBalloonWindowText.GetComponent<UILabel>().text = AlramText;

		TweenPosition talk = TalkBalloonWindow.GetComponent<TweenPosition>();

		if (talk != null) {

			// Positions come from DogPos minus (480, 320). The balloon slides from there 300 units
			// right and 10 up, and CloseTalkBalloon plays the same path in reverse.
			talk.from = new Vector3 (DogPos.x - 480, DogPos.y - 320, 0);
			talk.to = new Vector3 (DogPos.x - 480 + 300, DogPos.y - 320 + 10, 0);
			talk.ResetToBeginning ();
			talk.PlayForward ();
			talk.onFinished.Clear ();
			TalkBalloonWindow.GetComponent<TweenScale> ().PlayForward(); 
		}

		PlaySfx (28, 0.0f, 0.0f, 1.0f, 1.0f);
		TalkBalloonWindow.SetActive(true);

		// The dimming backboard fades to 60 percent black only if it is not already showing, so
		// repeated balloons do not restart the fade.
		if(bShowBackboard == true && TalkBalloonWindowBackboard.activeInHierarchy == false)
		{
			TweenColor TalkBalloonWindowBackboardTC = TalkBalloonWindowBackboard.GetComponent<TweenColor>();
			if(TalkBalloonWindowBackboardTC == null)
			{
				TalkBalloonWindowBackboardTC = TalkBalloonWindowBackboard.AddComponent<TweenColor>();
			}
			TalkBalloonWindowBackboardTC.duration = 0.2f;
			TalkBalloonWindowBackboardTC.from = new Color(0, 0, 0, 0);
			TalkBalloonWindowBackboardTC.to = new Color(0, 0, 0, 0.6f);			
			TalkBalloonWindowBackboardTC.method = UITweener.Method.BounceIn;
			TalkBalloonWindowBackboardTC.ResetToBeginning();
			TalkBalloonWindowBackboardTC.PlayForward();
			TalkBalloonWindowBackboardTC.onFinished.Clear();
			TalkBalloonWindowBackboard.SetActive(true);
		}
	}

	private void CloseTalkBalloon(bool bHideBackboard)
	{
		TweenPosition talk = TalkBalloonWindow.GetComponent<TweenPosition>();
		
		if(talk != null)
		{
			// The slide runs back to the dog, and HideTalkBalloon deactivates the window when the
			// slide ends.
			talk.from = new Vector3 (DogPos.x - 480 + 300, DogPos.y - 320 + 10, 0);
			talk.to = new Vector3 (DogPos.x - 480 , DogPos.y - 320, 0);

			talk.ResetToBeginning();
			talk.PlayForward();
			talk.SetOnFinished (HideTalkBalloon);
			TalkBalloonWindow.GetComponent<TweenScale>().PlayReverse();
		}
		
		// The backboard is faded out only when asked and only when it is active; it is deactivated
		// when the fade ends.
		if(bHideBackboard == true && TalkBalloonWindowBackboard.activeInHierarchy == true)
		{
			TweenColor TalkBalloonWindowBackboardTC = TalkBalloonWindowBackboard.GetComponent<TweenColor>();
			if(TalkBalloonWindowBackboardTC == null)
			{
				TalkBalloonWindowBackboardTC = TalkBalloonWindowBackboard.AddComponent<TweenColor>();
			}
			TalkBalloonWindowBackboardTC.duration = 0.2f;
			TalkBalloonWindowBackboardTC.from = new Color(0, 0, 0, 0.6f);
			TalkBalloonWindowBackboardTC.to = new Color(0, 0, 0, 0);			

			TalkBalloonWindowBackboardTC.ResetToBeginning();
			TalkBalloonWindowBackboardTC.PlayForward();
			TalkBalloonWindowBackboardTC.SetOnFinished(HideTalkBalloonBackboard);
		}
	}

	private void DeferredCloseTalkBalloon()
	{
		// A parameterless wrapper so that Invoke can close the balloon and its backboard by method
		// name.
		CloseTalkBalloon(true);
	}

	private void HideTalkBalloon()
	{
		TalkBalloonWindow.SetActive(false);
	}	
	private void HideTalkBalloonBackboard()
	{
		TalkBalloonWindowBackboard.SetActive(false);
	}

	// 대화 풍선 표시 
	public void OnClickShowTalkBalloonClassic(string AlramText	)
	{
		//닫히기 전에 보낸 경우
		if(bPaused)
		{
			// While paused, the text is parked in PreservedAlramMessage, the same field the alarm
			// uses, and OnApplicationPause sends it again later.
			PreservedAlramMessage = AlramText;
		}
		else
		{
			TalkBalloonWindowText.GetComponent<UILabel>().text = AlramText;

			//겹침 확인
			CancelInvoke("CloseTalkBalloonClassic");
			// Cancelling before rescheduling restarts the two-second auto-close, so a newer
			// message is not cut short by an older timer.
			Invoke("CloseTalkBalloonClassic", 2.0f);

			// The balloon slides in from 940 units to the right; CloseTalkBalloonClassic sends it
			// 940 units to the left.
			TalkBalloonWindow.GetComponent<TweenPosition>().from = new Vector3(940,0,0);
			TalkBalloonWindow.GetComponent<TweenPosition>().to = Vector3.zero;
			TalkBalloonWindow.GetComponent<TweenPosition>().ResetToBeginning();
			TalkBalloonWindow.GetComponent<TweenPosition>().PlayForward();
			TalkBalloonWindow.GetComponent<TweenPosition>().onFinished.Clear();
			TalkBalloonWindow.SetActive(true);
		}
	}
	
	private void CloseTalkBalloonClassic()
	{
		// Skips the slide-out if the balloon was already hidden before the timer fired.
		if(TalkBalloonWindow.activeInHierarchy == true){
			TalkBalloonWindow.GetComponent<TweenPosition>().from = Vector3.zero;
			TalkBalloonWindow.GetComponent<TweenPosition>().to = new Vector3(-940,0,0);
			TalkBalloonWindow.GetComponent<TweenPosition>().ResetToBeginning();
			TalkBalloonWindow.GetComponent<TweenPosition>().PlayForward();
			TalkBalloonWindow.GetComponent<TweenPosition>().SetOnFinished(HideTalkBalloonClassic);
		}
	}

	private void HideTalkBalloonClassic()
	{
		TalkBalloonWindow.SetActive(false);
	}


	// 알림창 표시
	public void OnClickShowAlram(string AlramText, string AlramIcon = "", string AlramIconText = "")
	{
		//닫히기 전에 보낸 경우
		if(bPaused)
		{
			// While paused, all three parts of the alarm are stored for later, and nothing is
			// shown.
			PreservedAlramMessage = AlramText;
			PreservedAlramMessageIcon = AlramIcon;
			PreservedAlramMessageIconText = AlramIconText;
		}
		else
		{
			// Showing an alarm clears anything stored earlier, including the "FirstShare" marker,
			// so only the newest message survives.
			PreservedAlramMessage = string.Empty;
			PreservedAlramMessageIcon = string.Empty;
			PreservedAlramMessageIconText = string.Empty;

			// Layout depends on the icon: the text sits at y -90 with an icon and at y -110
			// without one.
			if(AlramIcon != string.Empty)
			{
				AlramWindowText.transform.localPosition = new Vector3(0,-90,0);
				AlramWindowIcon.SetActive(true);
				AlramWindowIcon.GetComponent<UISprite>().spriteName = AlramIcon;
			}
			else
			{
				AlramWindowText.transform.localPosition = new Vector3(0,-110,0);
				AlramWindowIcon.SetActive(false);
			}

			if(AlramIconText != string.Empty){
				AlramWindowIconText.SetActive(true);
				AlramWindowIconText.GetComponent<UILabel>().text = AlramIconText;
			}
			else
			{
				AlramWindowIconText.SetActive(false);
			}

			AlramWindowText.GetComponent<UILabel>().text = AlramText;

			//겹침 확인
			CancelInvoke("CloseAlram");
			CancelInvoke("HideAlram");
			// The fade-out starts at 2.7 seconds and the window hides at 3.0, which leaves 0.3
			// seconds for the reversed alpha tween. Cancelling both first restarts the timing for
			// each new alarm.
			Invoke("HideAlram", 3.0f);
			Invoke("CloseAlram", 2.7f);

			//신규 메세지에 잔상이 보이지 않도록 알파 갱신
			AlramWindow.GetComponent<TweenPosition>().ResetToBeginning();
			// Restarting both tweens from the beginning stops an alarm that is still fading from
			// showing through the new message.
			AlramWindow.GetComponent<TweenPosition>().PlayForward();
			AlramWindow.GetComponent<TweenAlpha>().ResetToBeginning();
			AlramWindow.GetComponent<TweenAlpha>().PlayForward();
			AlramWindow.SetActive(true);
		}
	}
	
	private void CloseAlram()
	{
		AlramWindow.GetComponent<TweenAlpha>().PlayReverse();
	}

	private void HideAlram()
	{
		CancelInvoke("CloseAlram");
		CancelInvoke("HideAlram");
		AlramWindow.SetActive(false);
	}

	public string GetLocaleText(int TextIndex){
		// An index at or past the end of the current language's list returns an empty string
		// instead of throwing.
		if(TextIndex < MyGameData.LocaleList [LangCode].LocaleText.Count)
			return MyGameData.LocaleList [LangCode].LocaleText [TextIndex];
		else
			return string.Empty;
	}

	//콜백
	void Update () {

		// GetKey stays true for every frame the key is held, so the 0.3-second unscaled debounce
		// limits this to one action. The key closes the question window if it is open, otherwise
		// resumes from pause, otherwise pauses, and then skips the rest of the frame.
		if(Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape) && GPManager.LastBackBtnClickTime + 0.3f < Time.unscaledTime)
		{
			GPManager.LastBackBtnClickTime = Time.unscaledTime;
			if(QuestionWindow.activeInHierarchy == true)
			{
				CloseQuestionWindow();
			}
			else if(PauseWindow.activeInHierarchy == true)
			{
				OnClickPauseToResume();
			}
			else
			{
				OnClickPause();
			}
			
			return;
		}	

		// Advances on scaled time, so it stands still while the time scale is 0 and creeps while
		// it is 0.01.
		LevelElapsedTime += Time.deltaTime;

		//슬로모션 관리
		if(!bPaused && TutorialPhase == -1 && Time.timeScale < 1.0f)
		{
			// Ends both HelpingSlow's 0.2-second slow-down and the 3-second resume countdown that
			// OnClickPauseToResume starts at a time scale of 0.
			if(Time.unscaledTime > SlowTime + SlowDuration)
			{
				StopAlert();
				Time.timeScale = 1.0f;
			}
			else
			{
				if(PauseResumeCountText.activeInHierarchy==true)
				{
					string CurrCountText = PauseResumeCountText.GetComponent<UILabel>().text;
					// Adding 0.5 before formatting to a whole number gives a countdown that rounds
					// up: 2.3 seconds left shows "3" and 1.9 shows "2". The label bounces only
					// when the number changes.
					string NewCountText = ((SlowTime + SlowDuration - Time.unscaledTime) + 0.5f).ToString("#,##0");
					if(CurrCountText!=NewCountText)
					{
						PauseResumeCountText.GetComponent<TweenScale>().method=UITweener.Method.BounceIn;
						PauseResumeCountText.GetComponent<TweenScale>().ResetToBeginning();
						PauseResumeCountText.GetComponent<TweenScale>().PlayForward();
						PauseResumeCountText.GetComponent<UILabel>().text=NewCountText;
					}
				}
			}
		}
		else if(PauseResumeCountText.activeInHierarchy==true)
		{
			// Outside slow motion the countdown label is hidden.
			PauseResumeCountText.SetActive(false);
		}
		
		// After death, Update waits 4 seconds of scaled time for the death animation. Setting the
		// timer to -1 makes sure EndGame runs only once.
		if(CurrGameState == GameState.GameState_GameOver)
		{
			//죽는거 보여주기
			if(GameOverElapsedTime >= 0.0f)
			{
				GameOverElapsedTime += Time.deltaTime;
				if(GameOverElapsedTime > 4.0f)
				{
					GameOverElapsedTime = -1.0f;
					EndGame();
				}
			}

			//게임오버가 된 뒤에 발생하는 알림
			if(PreservedAlramMessage == "FirstShare")
			{
				// The share reward effect plays here, not in the share callback, because the
				// result screen exists only after game over.
				PreservedAlramMessage = string.Empty;
				PlayGemEffect(ResultShareBonus.transform.position, GemIcon.transform.position, 10);
			}
			
			// Nothing below runs after death: no taps, eating, spawning or level changes.
			return;
		}

		if(StoryPhase != 0)
		{
			// Gameplay is frozen while a story sequence runs.
			return;
		}

		//콤보 유효여부 재확인
		if(TutorialSmashBefore)
		{
			// Advances the tutorial when the nearest smashable projectile comes within 120 units
			// to the right of the dog.
			Projectile TargetProj = GetNearestProj();
			if(TargetProj != null)
			{
				if(TargetProj.GetPos().x < DogPos.x + 120)
				{
					TutorialSmashBefore = false;
					PlayNextTutorial();
				}
			}
		}
		
		//클릭
        if (!UICamera.isOverUI && Input.GetMouseButtonDown(0))
        {
			// Taps on the UI are ignored. Outside the tutorial every tap smashes; inside it, a tap
			// counts only while a timing step is waiting.
			if(TutorialPhase == -1 || TutorialSmashTiming)
			{
				Smash();

				if(TutorialSmashTiming)
				{
					TutorialSmashTiming = false;
					PlayNextTutorial();
				}
			}
        }

		//먹기
		if(Time.timeScale == 1.0f)//슬로모션에서는 식사 판정 하지 않음
		{
			// Runs only at full speed, and the break limits eating to one projectile per frame.
			for(int idx = 0; idx < ProjDataList.Count; idx++)
			{
				if(ProjDataList[idx].CanEat(DogPos.x))
				{
					Eat(ProjDataList[idx]);

					if(TutorialEat)
					{
						//튜토리얼 진행
						TutorialEat = false;
						PlayNextTutorial();
					}
					break;
				}
			}
		}

		//게임 시간 체크

        if(TutorialPhase == -1 && CurrLevelData != null)
		{
			// Total play time counts only outside the tutorial and once a level has been loaded.
			TotalPlayTime += Time.deltaTime;

			if (CurrGameState == GameState.GameState_Clear || CurrGameState == GameState.GameState_Play)
			{
				// Example with FoodInteval 1.2: a projectile spawns once the timer passes 1.2
				// seconds. One time in five the timer restarts at 0.6 instead of 0, so the next
				// one arrives after about 0.6 seconds.
				SpawnElapsedTime += Time.deltaTime;
				if (SpawnElapsedTime > CurrLevelData.FoodInteval)
				{
					SpawnElapsedTime = 0;
					SpawnProj();
					if (Random.Range(0, 5) == 0)
					{
						SpawnElapsedTime += CurrLevelData.FoodInteval / 2;
					}
				}
			}

			//레벨 경과시간 검사. 몹 생성 및 클리어 체크 등
			if(CurrGameState == GameState.GameState_Wait
			   || CurrGameState == GameState.GameState_Clear
			   || CurrGameState == GameState.GameState_BossClear)
			{
				// Once the level's negative start delay has counted past zero, the state becomes
				// Play.
				if(LevelElapsedTime > 0)
				{
					SetGameState(GameState.GameState_Play);

					//클리어 직후 바로 레벨업 되지 않도록 조치
					if(EnemyList.Count == 0 && SpawnElapsedTime >= 0)
					{
						// Enemies are spawned only if the list is empty, so entering Play does not
						// add a second wave.
						SpawnEnemy ();
					}
				}
			}
			else if(CurrGameState == GameState.GameState_Play)
			{
				//레벨 클리어 체크
				if(LevelElapsedTime > 0.1f)
				{
					// A level is cleared when no enemy has HP above 0, and an empty list also
					// counts as cleared. The check waits 0.1 seconds after play starts.
					bool bLevelClear = true;
					for(int EnemyIndex = 0; EnemyIndex < EnemyDataList.Count; EnemyIndex ++)
					{
						if(EnemyDataList[EnemyIndex].HP > 0)
						{
							bLevelClear = false;
							break;
						}
					}

					if(bLevelClear)
					{
						// These are exactly the levels PlayStoryScene handles; every other level
						// moves straight to the next one.
						if(CurrLevelData.Level == 99 || CurrLevelData.Level == 100 || CurrLevelData.Level == 101 || CurrLevelData.Level == 200 || CurrLevelData.Level == 201 || CurrLevelData.Level == 300 || CurrLevelData.Level == 301 || CurrLevelData.Level == 400)
						{
							PlayStoryScene();
						}
						else
						{
							SetLevel(CurrLevelData.Level + 1);
						}
						return;
					}
				}
			}
		}
	}

	private Projectile GetNearestProj()
	{
		// Only projectiles that report CanSmash and lie within 200 units horizontally of the dog
		// count. The closest one wins, but a bad projectile (id 200 or above) replaces a good one
		// whatever the distances. A MinX of 0 marks that no target has been found yet.
		Projectile Target = null;
		float MinX = 0.0f;
		for(int idx = 0; idx < ProjDataList.Count; idx++)
		{
			if(ProjDataList[idx].CanSmash())
			{
				Vector3 ProjPos = ProjDataList[idx].GetPos();
				float DistanceToSmash = Mathf.Abs(ProjPos.x - DogPos.x);
				if(DistanceToSmash < 200.0f)
				{
					if(MinX == 0 || DistanceToSmash < MinX || Target.id<200 && ProjDataList[idx].id>=200)
					{
						Target = ProjDataList[idx];
						MinX = DistanceToSmash;
					}
				}
			}
		}

		return Target;
	}

    public GameState GetCurrentGameState()
    {
        return CurrGameState;
    }

	public int GetLevel()
	{
		return ReachedLevel;
	}

	private void SetCombo(int NewCombo, bool bGuard = false)
	{
		//튜토리얼 중에는 콤보를 표시하지 않음
		if(TutorialPhase != -1)
			return;

		// Setting the current value again does nothing, so the UI does not replay.
		if(NewCombo != Combo)
		{
			Combo = NewCombo;
			// ComboMax keeps the run's peak; EndGame saves it and the result screen shows it.
			ComboMax = Mathf.Max(ComboMax, Combo);

			// A reset touches the rate and the UI only while the bonus panel is showing. A combo
			// of exactly 1 changes neither the rate nor the UI.
			if (Combo == 0)
			{
				if(ComboBonusPanel.activeInHierarchy == true)
				{
					ComboBonusRate = 1.0f;
					
					//UI
					ComboPanel.GetComponent<SSTween>().Down();
					ComboBonusPanel.SetActive(false);
					ComboGuardWindow.SetActive(false);
				}
			}
			else if(Combo > 1)
			{
				//수치에 따른 보너스 비율 설정
				if(Combo < 5)
					ComboBonusRate = 1.0f;
				else if(Combo < 10)	
					ComboBonusRate = 1.2f;
				else if(Combo < 50)	
					ComboBonusRate = 1.4f;
				else if(Combo < 100)
					ComboBonusRate = 1.8f;
				else if(Combo < 200)	
					ComboBonusRate = 2.4f;
				else if(Combo < 300)
					ComboBonusRate = 3.0f;
				else if(Combo < 500)	
					ComboBonusRate = 3.4f;
				else
					ComboBonusRate = 4.0f;
				
				//업적
				if(Combo == 450)
					GPManager.Instance.ReportProgress("YOUR_GPGS_ID_23", 100.0f, null);
				else if(Combo == 400)
					GPManager.Instance.ReportProgress("YOUR_GPGS_ID_22", 100.0f, null);
				else if(Combo == 350)
					GPManager.Instance.ReportProgress("YOUR_GPGS_ID_21", 100.0f, null);
				else if(Combo == 300)
					GPManager.Instance.ReportProgress("YOUR_GPGS_ID_20", 100.0f, null);
				else if(Combo == 250)
					GPManager.Instance.ReportProgress("YOUR_GPGS_ID_19", 100.0f, null);
				else if(Combo == 200)
					GPManager.Instance.ReportProgress("YOUR_GPGS_ID_18", 100.0f, null);
				else if(Combo == 150)
					GPManager.Instance.ReportProgress("YOUR_GPGS_ID_17", 100.0f, null);
				else if(Combo == 100)
					GPManager.Instance.ReportProgress("YOUR_GPGS_ID_16", 100.0f, null);
				else if(Combo == 50)
					GPManager.Instance.ReportProgress("YOUR_GPGS_ID_15", 100.0f, null);
				else if(Combo == 10)
					GPManager.Instance.ReportProgress("YOUR_GPGS_ID_14", 100.0f, null);

				//전면개조시 콤보 보너스 추가
				int FrontFootUpgrade = 0;
				// The upgrade level is read from a separate saved key for each dog; any other dog
				// uses level 0.
				if(DogIdx == 0)
				{
					FrontFootUpgrade = SecurityPlayerPrefs.GetInt("zhaqhfpqpf", 0);
				}
				else if(DogIdx == 1)
				{
					FrontFootUpgrade = SecurityPlayerPrefs.GetInt("ComboLack", 0);
				}
				// Tier rates: 1.0 below 5, 1.2 below 10, 1.4 below 50, 1.8 below 100, 2.4 below
				// 200, 3.0 below 300, 3.4 below 500, otherwise 4.0. An in-range upgrade with a
				// positive Link value rescales the tier rate.
				if(FrontFootUpgrade < MyGameData.FrontFootList.Link.Count && MyGameData.FrontFootList.Link[FrontFootUpgrade] > 0)
				{
					// Example: tier 1.4 (combo 10 to 49) with a Link value of 0.5 gives 1 + 1.4 ×
					// 0.5 = 1.7.
					ComboBonusRate = 1.0f + ComboBonusRate * MyGameData.FrontFootList.Link[FrontFootUpgrade];
				}

				//미감후각 합성보너스
				ComboBonusRate += MiniDogManager.GetTotalMiniDogAbility(5, MyGameData) * 0.001f;

				//UI
				ComboPanelSST.Up();
				// The panels slide up and replay on every combo increase, not only the first one.
				if(ComboBonusPanel.activeInHierarchy == false)
				{
					ComboBonusPanel.SetActive(true);
				}
				ComboLabelText.text= Combo.ToString();
				ComboPanelSST.Play();
				
				ComboBonusPanelSST.Play();
				// Shows the bonus above 100 percent. A rate of 1.7 with no mini-dog ability shows
				// "70%".
				ComboBonusLabelText.text = ((GetBonusRate() * 100) - 100).ToString("F0") + "%";

				if(bGuard == true)
				{	
					PlayComboGuard();
				}
			}
		}
	}

	//현재 콤보에 따른 비율값 리턴
	public float GetBonusRate()
	{
		// The base is 1 plus mini-dog ability 2 times 0.001, so an ability of 150 gives 1.15.
		float Rate = MiniDogManager.GetTotalMiniDogAbility(2, MyGameData) * 0.001f + 1.0f;
		if(Combo > 1)
		{
			// The combo part counts only from a combo of 2. Example: 1.15 + (1.7 - 1) = 1.85.
			Rate += (ComboBonusRate - 1.0f);
		}
		return Rate;
	}

	//비율 보정 됨
	public void GiveCoin(int Amount)
	{
		// Each payout is counted as one ghost kill for the records and the result screen.
		GhostKill ++;
		// The cast truncates: 25 × 1.85 = 46.25, so 46 coins are added to Coin.
		Amount = (int)(Amount * GetBonusRate());


		Coin += Amount;
	}

	private bool CanComboGuard()
	{
		//2보다 큰가 재확인
		if(Combo <= 2)
			return false;

		// The guard upgrade level comes from a separate saved key for each dog; any other dog uses
		// 0, which guards only if LinkDef[0] is positive.
		int FrontFootUpgrade = 0;
		if(DogIdx == 0)
		{
			FrontFootUpgrade = SecurityPlayerPrefs.GetInt("zhaqhqhghfpqpf", 0);
		}
		else if(DogIdx == 1)
		{
			FrontFootUpgrade = SecurityPlayerPrefs.GetInt("ComboGuardLack", 0);
		}

		if(FrontFootUpgrade >= 0 && FrontFootUpgrade < MyGameData.FrontFootList.LinkDef.Count && MyGameData.FrontFootList.LinkDef[FrontFootUpgrade] > 0)
		{
			// LinkDef holds the chance of keeping the combo. A value of 0.3 guards about 30
			// percent of good-food smashes.
			return( UnityEngine.Random.Range(0.0f, 1.0f) < MyGameData.FrontFootList.LinkDef[FrontFootUpgrade] );
		}
		else{
			return false;
		}

	}

	public void Eat(Projectile TargetProj)
	{
		// Eating stops once the run has ended.
		if(CurrGameState >= GameState.GameState_GameOver)
			return;
		// Setting bSmash marks the projectile as handled, so neither a second eat check nor a
		// later smash processes it again.
		if(!TargetProj.bSmash)
		{
			//빨아 먹음
			TargetProj.bSmash = true;
			
			// The Yes clip plays once; its completion callback is replaced below with Yum or a
			// death path, depending on the HP left.
			MyDogAnim.Stop();
			MyDogAnim.Play("Yes");
			MyDogAnim.CurrentClip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
			MyDogAnim.AnimationCompleted = Idle;
			
			if(TargetProj.id >= 200)
			{
				// Protection fires only once per run and only if it has not been spent. It turns
				// this bad bite into Smash, which acts on whatever GetNearestProj returns.
				if(bCanUseLaw == true && bUsedLaw == false && UsedLawLevel == 0)//아직 사용하지 않음
				{
					//한번도 사용한적 없는 경우로 한정 
					Angel.SetActive(false);

					//천사 이펙트
					PlayEffect(7, DogPos, default(Vector3));
					
					PlaySfx(15, 0.0f, 0.0f, 1.0f, 1.0f);
				
					bUsedLaw = true;//사용함
					UsedLawLevel = ReachedLevel;

					//차감 -1 
					SecurityPlayerPrefs.SetInt("fkdnqkrtm", SecurityPlayerPrefs.GetInt("fkdnqkrtm", 0) - 1);
					// bSmash is reset so the projectile can still be smashed as a fresh target.
					TargetProj.bSmash = false;
					Smash();
					return;
				}

				// HPMax is at most 10, so -100 always empties HP. The projectile id becomes
				// DieCauser and chooses the death animation.
				Heal(-100, TargetProj.id);
			}
			else
			{
				//기록
				if(TargetProj.id >= 100 && (TargetProj.id - 100) < FoodGoodEated.Count){
					// Good ids 100 to 106 map onto the seven counters; ids outside that range are
					// not recorded.
					FoodGoodEated[TargetProj.id - 100] ++;					
				}
				SetCombo(Combo + 1, false);
			}
			
			//제거
			if(TargetProj.id == 201)//낭림이눈어둡
			{
				// Id 201 is sent to HitWall instead of being returned to the pool here.
				TargetProj.HitWall();
			}
			else
			{
				RemoveProj(TargetProj.gameObject);	
			}
			
			//먹은 후에 오는 반응 
			if(HP > 0)
			{
				//효과음
				PlaySfx(2, 0.0f, 0.0f, 1.0f, 0.5f);
				
				//살아남은 경우
				MyDogAnim.AnimationCompleted = Yum;
			}
			else
			{
				//죽은 경우
				{
					// The death sequence uses the base dog's clips, so the library is restored
					// before they play.
					SetBaseDogAnimation();
					// A 0.2667-second delay before the death animation starts.
					Invoke("TestPlayDyingFood", 0.2667f);
				}
			}
		}
	}

	private void TestPlayDyingFood()
	{
		PlayDyingByBadFood(null, null);
	}
	
	public void PlayAlert()
	{
		// Plays a one-shot warning clip, then returns to Idle, while the alert marker stays
		// visible until StopAlert.
		MyDogAnim.Play("Main_8");
		MyDogAnim.AnimationCompleted = Idle;
		Alert.SetActive(true);
	}

	public void StopAlert()
	{
		Alert.SetActive(false);
	}

	public void HideCoinPlusLabel()
	{
		CoinPlusLabel.SetActive(false);
	}
	
	public void PlayCoinWindow(int PlusCoin)
	{
		if(CoinWindow != null)
		{
			// The plus label fades and drifts, then hides itself; meanwhile the coin window
			// bounces and flashes.
			CoinPlusLabel.SetActive(true);
			CoinPlusLabelText.text = "+" + PlusCoin.ToString("#,##0");
			CoinPlusLabelTweenAlpha.ResetToBeginning();
			CoinPlusLabelTweenAlpha.PlayForward();
			CoinPlusLabelTweenAlpha.SetOnFinished(HideCoinPlusLabel);
			CoinPlusLabelTweenPos.ResetToBeginning();
			CoinPlusLabelTweenPos.PlayForward();
			
			CoinWindowTS.method = UITweener.Method.BounceIn;
			CoinWindowTS.ResetToBeginning();
			CoinWindowTS.PlayForward();
			CoinWindowTC.ResetToBeginning();
			CoinWindowTC.PlayForward();

			// The count-up starts from the displayed text, parsed with thousands separators, and
			// runs to the current Coin. The sound plays only when the smoother reports that the
			// value changed.
			bool bPlaySmoothValue = CoinLabel.GetComponent<UILabel_SmoothValue>().PlaySmoothValue(int.Parse(CoinWindowText.text, System.Globalization.NumberStyles.AllowThousands), (int)Coin, 1, 0.3f);
			if(true == bPlaySmoothValue)
				PlaySfx(26, 0.0f, 0.0f, 1.0f, 1.0f);
		}
	}
	
	private void PlayComboGuard()
	{
		if(ComboWindow.activeInHierarchy && ComboGuardWindow != null)
		{
			PlaySfx(16, 0.0f, 0.0f, 1.0f, 1.0f);
			TweenPosition ComboGuardTP = ComboGuardWindow.GetComponent<TweenPosition>();
			if(ComboGuardTP != null)
			{
				// The rest position is CoinLabel's position shifted by (-508, -570); the window
				// slides in from 350 units further left.
				Vector3 newPos = CoinLabel.transform.position;
				newPos.x -= 508;
				newPos.y -= 570;
				ComboGuardTP.from = newPos;
				ComboGuardTP.to = newPos;
				ComboGuardTP.from.x -= 350;
				
				ComboGuardTP.method = UITweener.Method.BounceIn;
		
				ComboGuardTP.ResetToBeginning();
				ComboGuardTP.PlayForward();
				ComboGuardTP.onFinished.Clear();
				// 메시지 리셋 
					CancelInvoke("CloseComboGuard");
				// Rescheduling restarts the 0.6-second hold when guards trigger back to back.
				Invoke("CloseComboGuard", 0.6f);
			}
			
			TweenAlpha ComboGuardTA = ComboGuardWindow.GetComponent<TweenAlpha>();
			if(ComboGuardTA != null)
			{
				ComboGuardTA.ResetToBeginning();
				ComboGuardTA.PlayForward();
			}
			ComboGuardWindow.SetActive(true);
		}
	}
	
	private void CloseComboGuard()
	{
		if(ComboGuardWindow != null)
		{
			TweenPosition ComboGuardTP = ComboGuardWindow.GetComponent<TweenPosition>();
			if(ComboGuardTP != null)
			{
				// Slides from the rest position 350 units to the right. PlayComboGuard sets from
				// and to again each time, so the shifted end point does not carry over.
				ComboGuardTP.from = ComboGuardTP.to;
				ComboGuardTP.to.x += 350;
				
				ComboGuardTP.method = UITweener.Method.Linear;
				
				ComboGuardTP.ResetToBeginning();
				ComboGuardTP.PlayForward();
				ComboGuardTP.SetOnFinished(HideComboGuard);
				
				// 메시지 리셋 
					CancelInvoke("CloseComboGuard");
			}
			
			TweenAlpha ComboGuardTA = ComboGuardWindow.GetComponent<TweenAlpha>();
			if(ComboGuardTA != null)
			{
				ComboGuardTA.PlayReverse();
			}
		}
	}
	
	private void HideComboGuard()
	{
		if(ComboGuardWindow != null)
		{
			ComboGuardWindow.SetActive(false);
		}
	}

	private void Slow(float Duration)
	{
		// Update ends this at SlowTime + Duration in unscaled time and restores full speed.
		Time.timeScale = 0.01f;
		SlowTime = Time.unscaledTime;
		SlowDuration = Duration;
	}

	public void HelpingSlow()
	{
		// Works only from full speed, so a slow-down that is already running is not extended.
		if(Time.timeScale == 1.0f)
		{
			Slow(0.2f);
			PlayAlert();
		}
	}
	
	public GameObject PlayEffect(int id, Vector3 EffectPos, Vector3 DestPos = default(Vector3), System.Action<int> EffectCompleted = null, float EffectScale = 1.0f, int EffectRot = 0)
	{
		// A thin forward to the effect manager; the returned object comes from that manager.
		return MyEffectManager.PlayEffect(id, EffectPos, DestPos, EffectCompleted, EffectScale, EffectRot);
	}
	
	public void PlayUIEffect(int id, Vector3 EffectPos, Vector3 DestPos = default(Vector3), int Depth = 0, System.Action EffectCompleted = null, float EffectScale = 1.0f, int EffectRot = 0)
	{
		MyUIEffectManager.PlayEffect(id, EffectPos, DestPos, Depth, EffectCompleted, EffectScale, EffectRot);
	}
	
	
	private void PlayGameoverSound()
	{
		PlaySfx(35, 0.0f, 0.0f, 1.0f, 1.0f);
	}

    private void PlayDyingByBadFood(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {
		// The fusion form breaks first so the base dog plays the death clip.
		PlayFusionBreakScene();
		
		// Music stops at once. The game-over sound follows one second later, and the earlier
		// cancel prevents it from playing twice.
		MySoundManager.StopBGM();
		CancelInvoke("PlayGameoverSound");
		Invoke ("PlayGameoverSound", 1.0f);

		// Causers 200 to 209 each pick a clip, effect and sound. Those with a
		// PlayDyingByBadFoodSecond callback get a second phase; the others end after one clip.
		if (DieCauser == 200) {
			PlaySfx (17, 0.0f, 0.0f, 1.0f, 1.0f);
			MyDogAnim.Play ("Die_Food_1");
			MyDogAnim.AnimationCompleted = null;
			PlayEffect (0, DogPos + new Vector3 (20, 50, 0), default(Vector3));
			StartShake ();
			GPManager.Instance.ReportProgress ("YOUR_GPGS_ID_24", 100.0f, null);
		} else if (DieCauser == 201) {
			PlaySfx (18, 0.0f, 0.0f, 1.0f, 1.0f);
			MyDogAnim.Play ("Die_Food_2");
			// After Die_Food_2, the second phase plays Die_Food_2_1.
			MyDogAnim.AnimationCompleted = PlayDyingByBadFoodSecond;
			PlayEffect (1, DogPos + new Vector3 (50, 80, 0), default(Vector3));
			GPManager.Instance.ReportProgress ("YOUR_GPGS_ID_25", 100.0f, null);
		} else if (DieCauser == 202) {
			PlaySfx (4, 0.0f, 0.0f, 1.0f, 1.0f);
			MyDogAnim.Play ("Die_Food_3");
			MyDogAnim.AnimationCompleted = PlayDyingByBadFoodSecond;
			PlayEffect (2, DogPos + new Vector3 (50, 80, 0), default(Vector3));
			GPManager.Instance.ReportProgress ("YOUR_GPGS_ID_26", 100.0f, null);
		} else if (DieCauser == 203) {
			PlaySfx (4, 0.0f, 0.0f, 1.0f, 1.0f);
			MyDogAnim.Play ("Die_Food_4");
			MyDogAnim.AnimationCompleted = null;
			PlayEffect (2, DogPos + new Vector3 (50, 80, 0), default(Vector3));
			GPManager.Instance.ReportProgress ("YOUR_GPGS_ID_27", 100.0f, null);
		} else if (DieCauser == 204) {
			PlaySfx (4, 0.0f, 0.0f, 1.0f, 1.0f);
			MyDogAnim.Play ("Die_Food_5");
			MyDogAnim.AnimationCompleted = PlayDyingByBadFoodSecond;
			PlayEffect (2, DogPos + new Vector3 (50, 80, 0), default(Vector3));
			GPManager.Instance.ReportProgress ("YOUR_GPGS_ID_28", 100.0f, null);
		} else if (DieCauser == 205) {
			MyDogAnim.Play ("Die_Food_1");
			MyDogAnim.AnimationCompleted = PlayDyingByBadFoodSecond;
			PlayEffect (2, DogPos + new Vector3 (50, 80, 0), default(Vector3));
			PlaySfx (4, 0.0f, 0.0f, 1.0f, 1.0f);
		} else if (DieCauser == 206) {
			MyDogAnim.Play ("Die_Food_2");
			MyDogAnim.AnimationCompleted = PlayDyingByBadFoodSecond;
			PlayEffect (2, DogPos + new Vector3 (50, 80, 0), default(Vector3));
			PlaySfx (4, 0.0f, 0.0f, 1.0f, 1.0f);
		} else if (DieCauser == 207) {
			MyDogAnim.Play ("Die_Food_3");
			MyDogAnim.AnimationCompleted = PlayDyingByBadFoodSecond;
			PlayEffect (2, DogPos + new Vector3 (50, 80, 0), default(Vector3));
			PlaySfx (4, 0.0f, 0.0f, 1.0f, 1.0f);
		} else if (DieCauser == 208) {
			MyDogAnim.Play ("Die_Food_4_1");
			MyDogAnim.AnimationCompleted = null;
			PlaySfx (5, 0.0f, 0.0f, 1.0f, 1.0f);
		} else if (DieCauser == 209) {
			MyDogAnim.Play ("Die_Food_5");
			MyDogAnim.AnimationCompleted = PlayDyingByBadFoodSecond;
			PlayEffect (2, DogPos + new Vector3 (50, 80, 0), default(Vector3));
			PlaySfx (6, 0.0f, 0.0f, 1.0f, 1.0f);
		}


		//업적 처리
		if (SecurityPlayerPrefs.GetInt ("djqwjrvhrxks", 0) > 0 && SecurityPlayerPrefs.GetInt ("djqwjrtlrP", 0) > 0 && SecurityPlayerPrefs.GetInt ("djqwjrchzh", 0) > 0 && SecurityPlayerPrefs.GetInt ("djqwjrvheh", 0) > 0 && SecurityPlayerPrefs.GetInt ("djqwjrtodtjs", 0) > 0) {
			// Reported when all five death counters for causers 200 to 204 are positive. EndGame
			// increments them after this runs, so the current death is not yet included.
			GPManager.Instance.ReportProgress ("YOUR_GPGS_ID_29", 100.0f, null);
		}
    }

	private void PlayDyingByBadFoodSecond(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		// Causers 202 and 207 add an effect without a new clip, and 208 does nothing here.
		if(DieCauser == 201)
		{
			MyDogAnim.Play("Die_Food_2_1");
			MyDogAnim.AnimationCompleted = null;
		}
		else if(DieCauser == 202)
		{
			PlayEffect(3, DogPos + new Vector3(0, 0, 0), default(Vector3));
		}
		else if(DieCauser == 204)
		{
			MyDogAnim.Play("Die_Food_5_1");
			MyDogAnim.AnimationCompleted = null;
		}
		else if(DieCauser == 205)
		{
			MyDogAnim.Play("Die_Food_1_1");
			MyDogAnim.AnimationCompleted = null;
		}
		else if(DieCauser == 206)
		{
			MyDogAnim.Play("Die_Food_2_1");
			MyDogAnim.AnimationCompleted = null;
		}			
		else if(DieCauser == 207)
		{
			PlayEffect(3, DogPos + new Vector3(0, 0, 0), default(Vector3));
		}
		else if(DieCauser == 208)
		{
			//없음
		}
		else if(DieCauser == 209)
		{
			MyDogAnim.Play("Die_Food_5_1");
			MyDogAnim.AnimationCompleted = null;
		}
	}
    public void PlayDyingByGhost()
    {
		// Ghost deaths use the base library, a screen shake and one clip with no further callback.
		SetBaseDogAnimation();
		PlayFusionBreakScene();
		MySoundManager.StopBGM();
		CancelInvoke("PlayGameoverSound");
		Invoke ("PlayGameoverSound", 1.0f);
		StartShake();
		MyDogAnim.Play ("Die_Ghost_1");
		MyDogAnim.AnimationCompleted = null;
    }
    public void Heal(int Amount, int Causer)
    {
        // Example: HP 3 plus -100 clamps to 0 and ends the game, while healing beyond HPMax stops
        // at HPMax. Each call that leaves HP at 0 sets GameOver again and overwrites DieCauser.
        HP = Mathf.Clamp(HP + Amount, 0, HPMax);


        if (HP <= 0)
        {
            SetGameState(GameState.GameState_GameOver);
            DieCauser = Causer;
        }
    }

    private void Yum(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {
        // A bite that kills the dog never reaches Yum, because Eat does not set this callback when
        // HP is 0.
        if (HP > 0)
        {
            MyDogAnim.Play("Yum");
            MyDogAnim.CurrentClip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
            MyDogAnim.AnimationCompleted = Idle;
        }
    }

    private void Smash()
    {
		// Tapping after death does nothing.
		if(CurrGameState >= GameState.GameState_GameOver)
			return;
		MyDogAnim.Stop();	
		MyDogAnim.Play("No");
		MyDogAnim.CurrentClip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
		MyDogAnim.AnimationCompleted = Idle;

        //스매싱 대상 존재 여부 검사 
		Projectile TargetProj = GetNearestProj();
		// When a projectile is in range, it is hit and redirected. When none is, the tap becomes a
		// direct swing at enemies that allow it.
		if(TargetProj != null)
		{
			PlaySfx(0, 0.0f, 0.0f, 1.5f, 1.0f);
			// The hit effect sits four fifths of the way toward the projectile, 10 units down. Dog
			// at (100, 0) and projectile at (300, 0) give (260, -10).
			PlayEffect(1, (DogPos + TargetProj.GetPos() * 4) / 5 - new Vector3(0.0f, 10.0f, 0.0f), default(Vector3));
			// Only a projectile that has not been handled yet changes the combo; an
			// already-handled one is only knocked toward an enemy.
			if(TargetProj.bSmash == false)
			{
				//스매싱 대상이라면
				TargetProj.Smash();
				
				// Smashing a bad item raises the combo and shows a judgement icon: 3 is lucky, 2
				// great, 1 good, and anything else fast.
				if(TargetProj.id >= 200)
				{
					//스매싱으로 파괴됨
					if(TargetProj.id - 200 < FoodBadSmashed.Count){
						FoodBadSmashed[TargetProj.id - 200] ++;
					}
					
					SetCombo(Combo + 1, false);
					
					if(TargetProj.Judgement == 3)
					{
						JudgeIconSprite.spriteName = "judge_lucky";
					}
					else if(TargetProj.Judgement == 2)
					{
						JudgeIconSprite.spriteName = "judge_great";
					}
					else if(TargetProj.Judgement == 1)
					{
						JudgeIconSprite.spriteName = "judge_good";
					}
					else
					{
						JudgeIconSprite.spriteName = "judge_fast";
					}
					
					// The icon appears 20 units above the projectile. The cancel restarts its
					// 0.6-second hide timer.
					JudgeIcon.transform.position = TargetProj.transform.position + new Vector3(0, 20);
					JudgeIconTweenScale.ResetToBeginning();
					JudgeIconTweenScale.PlayForward();
					JudgeIconTweenAlpha.ResetToBeginning();
					JudgeIconTweenAlpha.PlayForward();
					JudgeIcon.SetActive(true);
					CancelInvoke("HideJudgeIcon");
					Invoke("HideJudgeIcon", 0.6f);
				}
				else
				{
					// 콤보가 2 초과이고 단계별 가드 확률에 걸리면 콤보 유지
					if(!CanComboGuard())
					{
						// Smashing a good item resets the combo, unless CanComboGuard succeeds;
						// then the combo goes up by one and the guard window shows.
						SetCombo(0, false);
					}
					else
					{
						SetCombo(Combo + 1, true);
					}
				}
			}
			// The knocked projectile homes on the first enemy in the list that still has HP.
			UnityEngine.Vector3 ProjPos = TargetProj.GetPos();
			Rigidbody2D ProjRigidbody2D = TargetProj.MyRigidbody2D;
			
			for(int i = 0; i < EnemyDataList.Count; i++)
			{
				if(EnemyDataList[i] != null && EnemyDataList[i].HP > 0)
				{
					UnityEngine.Vector3 EnemyPos = EnemyDataList[i].GetTrans().position;
					
					//호밍
					UnityEngine.Vector2 NewVelocity = EnemyPos - ProjPos;
					// Beyond 50 units horizontally, the direction is normalised and scaled to
					// speed 1200, then y gets extra lift against gravity: |dx / vx × g| × 0.5 ×
					// gravityScale. Example: dx 600 and vx 1200 give 0.5 seconds, so 0.5 × 300 ×
					// 0.5 × 1 = 75.
					if(UnityEngine.Mathf.Abs(EnemyPos.x - ProjPos.x) > 50.0f)
					{
						//채를 가운데에 대주는 연산 적용
						NewVelocity.Normalize();
						NewVelocity *= 1200;

						NewVelocity.y += UnityEngine.Mathf.Abs((EnemyPos.x - ProjPos.x)/NewVelocity.x * Physics2D.gravity.y) * 0.5f * ProjRigidbody2D.gravityScale;

						LastShotDir = NewVelocity;
					}
					else
					{
						// When an enemy is almost straight ahead, the last computed direction is
						// reused.
						NewVelocity = LastShotDir;
					}
					
					//값 대입
					ProjRigidbody2D.velocity = NewVelocity;
					
					// Only one enemy is aimed at per tap.
					return;
				}
			}

			//적이 없는 경우
			if(LastShotDir == default(Vector3))
			{
				// With no enemy alive and no earlier shot, the projectile flies at (1000, 700).
				LastShotDir = new Vector2(1000, 700);
			}
			ProjRigidbody2D.velocity = LastShotDir;
		}
		else if (Time.timeScale == 1.0f || Time.timeScale == 0.01f)
        {
			//아무것도 붙지 않은 경우, 도움 체크
            for (int EnemyIndex = 0; EnemyIndex < EnemyDataList.Count; EnemyIndex++)
            {
                // Direct swings reach only enemies that report CanSmashDirectly, and run only at
                // full speed or during the 0.01 slow motion.
                if (EnemyDataList[EnemyIndex] != null && EnemyDataList[EnemyIndex].CanSmashDirectly())
                {
					PlaySfx(0, 0.0f, 0.0f, 1.5f, 1.0f);
					PlayEffect(1, (DogPos + EnemyDataList[EnemyIndex].gameObject.transform.position * 4) / 5 - new Vector3(0.0f, 10.0f, 0.0f), default(Vector3));
				
					float MyPos = DogPos.x;
					float EnemyPos = EnemyDataList[EnemyIndex].gameObject.transform.position.x;
				
					int DogPower = MiniDogManager.GetDogPower(MyGameData);
					
					// Damage bands depend on how far the dog is from the enemy's x. Inside 15 × (1
					// + ability 3 × 0.001), or at any distance during slow motion, the hit is
					// critical at 1.8 to 2.21 times DogPower, raised further by ability 4. Below
					// that: 1.0 to 1.11 under 100 units, 0.9 to 1.11 under 150, and 0.8 to 1.01
					// beyond.
					if(MyPos < EnemyPos + 15.0f * (MiniDogManager.GetTotalMiniDogAbility(3, MyGameData) * 0.001f + 1.0f) || Time.timeScale == 0.01f)//슬로우 상태면 명중 판정 
					{
						float AddRate = (MiniDogManager.GetTotalMiniDogAbility(4, MyGameData) * 0.001f);
						// Damage is passed as a negative Heal with causer 200 and a critical flag.
						// The float roll is truncated toward zero, so DogPower 10 gives a critical
						// of -18 to -22.
						EnemyDataList[EnemyIndex].Heal((int)UnityEngine.Random.Range(DogPower * (-1.8f- AddRate), DogPower * (-2.21f - AddRate)), 200, true);
					}
					else if(MyPos < EnemyPos + 100.0f)
					{
						EnemyDataList[EnemyIndex].Heal((int)UnityEngine.Random.Range(DogPower * -1.0f, DogPower * -1.11f), 200, false);
					}
					else if(MyPos < EnemyPos+150.0f)
					{
						EnemyDataList[EnemyIndex].Heal((int)UnityEngine.Random.Range(DogPower * -0.9f, DogPower * -1.11f), 200, false);
					}
					else
					{
						EnemyDataList[EnemyIndex].Heal((int)UnityEngine.Random.Range(DogPower * -0.8f, DogPower * -1.01f), 200, false);
					}
				}
			}
			
			// The miss sound plays whenever the direct-swing branch runs, even after enemies were
			// hit in the loop.
			PlaySfx(33, 0.0f, 0.0f, 1.0f, 1.0f);
			
		}
	}
	private void HideJudgeIcon()
	{
		// Reversing both tweens shrinks and fades the icon instead of deactivating it.
		JudgeIconTweenScale.PlayReverse();
		JudgeIconTweenAlpha.PlayReverse();
	}

    private void Idle(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {
		// Idle loops and clears the completion callback, which ends any clip chain.
		MyDogAnim.Play("Idle");
		MyDogAnim.CurrentClip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
		MyDogAnim.AnimationCompleted = null;
	}

    //데미지 텍스트 출력 
    public GameObject SpawnDamageText(int Type, int Value, UnityEngine.Vector2 Pos, GameObject PreviousDamageText)
	{
		int DepthValue = 0;
		
		// If the previous label is still visible, it moves up and the new one is drawn one depth
		// above it, so stacked numbers stay readable.
		if(PreviousDamageText != null)
		{
			DamageText PreviousText = PreviousDamageText.GetComponent<DamageText>();
			
			if(PreviousText != null)
			{
				if(PreviousText.gameObject.activeInHierarchy == true)
				{
					PreviousText.MoveUP();
					DepthValue = PreviousText.GetDepth() + 1;
				}
			}
		}
		
		// If the pool returns null, nothing is set up and null goes back to the caller.
		GameObject TargetText = DamageTextPool.pop();
		if (TargetText != null)
		{
			DamageText NewText = TargetText.GetComponent<DamageText>();
			NewText.Init(this, Type, Value, Pos, DepthValue);
		}
		
		return TargetText;
	}
	
	public void RemoveDamageText(GameObject TargetText)
	{
		// Labels are disabled before they go back to the pool, so a label can be reused cleanly.
		TargetText.SetActive(false);
		DamageTextPool.push(TargetText);
	}

	// 생선 생성
	private void SpawnProj(GameObject TargetGo = null)
	{
		//생성할 클래스 선정

		if(TargetGo == null)
		{
			// FoodRate is the chance that a spawned item is good. An explicit TargetGo from the
			// tutorial skips this roll.
			if(UnityEngine.Random.Range(0.0f, 1.0f) < CurrLevelData.FoodRate)
			{
				// The index is drawn from 0 up to, but not including, the smaller of FoodType and
				// the good-list size.
				int RandomIndex = UnityEngine.Random.Range(0, UnityEngine.Mathf.Min(CurrLevelData.FoodType, MyPrefabData.GoodProList.Count) );
				// Dog 1 shifts good indices of 2 or more by 2, so with FoodType 4 a roll of 3
				// picks GoodProList[5].
				if(DogIdx == 1 && RandomIndex >= 2)
				{
					RandomIndex += 2;
				}

				TargetGo = MyPrefabData.GoodProList[RandomIndex];
			}
			else
			{

				// Bad items roll in the same range, which is bounded by the good list, and dog 1
				// shifts every bad index by 5.
				int RandomIndex = UnityEngine.Random.Range(0, UnityEngine.Mathf.Min(CurrLevelData.FoodType, MyPrefabData.GoodProList.Count) );
				if(DogIdx == 1)
				{
					RandomIndex += 5;
				}

				TargetGo = MyPrefabData.BadProjList[RandomIndex];
			}
		}


		//생성
		GameObject OccupiedObj = ProjPool.pop();
		
		// When the pool returns null, no projectile is spawned this time.
		if (OccupiedObj != null)
		{
			Projectile ProjData = OccupiedObj.GetComponent<Projectile>();			
			ProjData.Init(this, SpawnPos, CurrLevelFoodVelocity, TargetGo);
			ProjList.Add(OccupiedObj);
			ProjDataList.Add(ProjData);
		}
	}
	
	public void RemoveProj(GameObject TargetProj)
	{
		// bUse is cleared before the object is disabled and pooled, then it is removed from both
		// parallel lists.
		Projectile ProjData = TargetProj.GetComponent<Projectile>();
		ProjData.bUse = false;

		TargetProj.SetActive(false);
		ProjPool.push(TargetProj);
		
		ProjList.Remove(TargetProj);
		ProjDataList.Remove(TargetProj.GetComponent<Projectile>());
	}

	// 적 생성 
	private void SpawnEnemy()
	{
		// MobCalc counts only the enemies actually placed, and MobAmount is the size of the
		// level's mob list. Mob ids with no matching prefab are skipped, but they still count
		// toward MobAmount.
		int MobCalc = 0;
		int MobAmount = CurrLevelData.Mob.Count;
		for(int idx = 0; idx < CurrLevelData.Mob.Count; idx++)
		{
			GameObject ChildEnemy = null;
			for(int loop = 0; loop < MyPrefabData.EnemyGOList.Count; loop++)
			{
				// The prefab is found by comparing each enemy prefab's Enemy.id with the level's
				// mob id; the first match wins.
				if(MyPrefabData.EnemyGOList[loop].GetComponent<Enemy>().id == CurrLevelData.Mob[idx])
				{
					ChildEnemy = MyPrefabData.EnemyGOList[loop];
					break;
				}
			}

			if(ChildEnemy != null)
			{
				GameObject OccupiedObj = EnemyPool.pop();
				
				if (OccupiedObj != null)
				{
					// The layout depends on the mob count. One mob sits near x 650 with full
					// reward and health. Two mobs split the totals 33/67 percent; three split them
					// 16/34/50 percent, placed at about x 500, 650 and 800. More than three mobs
					// get x 850, reward 1 and health 1.
					MobCalc ++;

					Vector2 newPos;
					newPos.x = 850;
					// The integer overload of Random.Range excludes its upper bound, so y falls
					// between 350 and 449.
					newPos.y = UnityEngine.Random.Range(350, 450);

					int Mod_MobReward = 1;
					int Mod_MobHealth = 1;
					float MoveSpeed = 20.0f;

					switch(MobAmount)
					{
					case 1:
						newPos.x = 650 + UnityEngine.Random.Range(-40, 40);
						Mod_MobReward = CurrLevelData.MobReward;
						Mod_MobHealth = CurrLevelData.MobHealth;
						MoveSpeed = 20.0f;
						break;
					case 2:
						if(MobCalc == 1) {
							newPos.x = 500 + UnityEngine.Random.Range(-40, 40);
							Mod_MobReward = (int)(CurrLevelData.MobReward * 0.33f);
							Mod_MobHealth = (int)(CurrLevelData.MobHealth * 0.33f);
							MoveSpeed = 10.0f;
						}
						else {
							newPos.x = 800 + UnityEngine.Random.Range(-40, 40);
							Mod_MobReward = (int)(CurrLevelData.MobReward * 0.67f);
							Mod_MobHealth = (int)(CurrLevelData.MobHealth * 0.67f);
							MoveSpeed = 20.0f;
						}
						break;
					case 3:
						
						if(MobCalc == 1) {
							newPos.x = 500 + UnityEngine.Random.Range(-40, 40);
							// Example: MobHealth 1000 with three mobs gives 160, 340 and 500 after
							// truncation.
							Mod_MobReward = (int)(CurrLevelData.MobReward * 0.16f);
							Mod_MobHealth = (int)(CurrLevelData.MobHealth * 0.16f);
							MoveSpeed = 10.0f;
						}
						else if(MobCalc == 2) {
							newPos.x = 650 + UnityEngine.Random.Range(-40, 40);
							Mod_MobReward = (int)(CurrLevelData.MobReward * 0.34f);
							Mod_MobHealth = (int)(CurrLevelData.MobHealth * 0.34f);
							MoveSpeed = 15.0f;
						}
						else {
							newPos.x = 800 + UnityEngine.Random.Range(-40, 40);
							Mod_MobReward = (int)(CurrLevelData.MobReward * 0.5f);
							Mod_MobHealth = (int)(CurrLevelData.MobHealth * 0.5f);
							MoveSpeed = 20.0f;
						}
						break;
					}

					// Mini-dog ability 1 adds 0.001 per point to the movement speed.
					MoveSpeed += MiniDogManager.GetTotalMiniDogAbility(1, MyGameData) * 0.001f;

					Enemy EnemyData = OccupiedObj.GetComponent<Enemy>();
					EnemyData.Init(this, newPos, ChildEnemy, Mod_MobHealth, MoveSpeed, Mod_MobReward);
					EnemyList.Add(OccupiedObj);
					EnemyDataList.Add(EnemyData);
				}
			}
		}
	}

	public void RemoveEnemy(GameObject TargetEnemy)
	{
		// The Enemy component is read before the object is disabled, then both lists drop the
		// entry.
		Enemy TargetEnemy_Data = TargetEnemy.GetComponent<Enemy>();
		TargetEnemy.SetActive(false);
		EnemyPool.push(TargetEnemy);
		
		EnemyList.Remove(TargetEnemy);
		EnemyDataList.Remove(TargetEnemy_Data);
	}

	//게임 종료
    void EndGame()
	{
		//첫 플레이 보상
		int FreeGemReward = GPManager.GiveFreeGem("FreeGem_FirstPlay", GameData.PLZ_DO_NOT_EDIT_FREEGEM_FIRSTPLAY);
		// The first-play grant is treated as not given when it returns -1; otherwise result slot 6
		// shows the reward.
		if(FreeGemReward != -1)
		{
			bFirstPlayRewarded = true;
		}
		SecurityPlayerPrefs.SetInt("GamePlayCount",SecurityPlayerPrefs.GetInt("GamePlayCount",0) + 1);

		PauseBtn.SetActive(false);
		ComboWindow.SetActive(false);
		
		// The banner ad that Start hid is shown again for the result screen.
		ADManager.Instance.ShowBannerAD();
		MySoundManager.PlayBGM(3, 0.4f);

		// The result window is filled once, before the records below are saved. Each slot
		// therefore compares this run with the previous best.
		if(ResultWindow.activeInHierarchy == false)
		{
			// UpdateResultWindow uses the run counters; EndGame saves them only after this call.
			UpdateResultWindow();
			ResultWindow.SetActive(true);
		}

		//콤보 유지값 저장
		SecurityPlayerPrefs.SetInt("ComboChainValue", Combo);
		
		//보유량
		SecurityPlayerPrefs.SetInt("rhfem", SecurityPlayerPrefs.GetInt("rhfem",0) + (int)Coin);

		// Each dog has its own best records, and each one is overwritten only by a strictly higher
		// value.
		if(DogIdx == 0)
		{
			//최성적기록
			if((int)Coin > SecurityPlayerPrefs.GetInt("1rpdlarhfem",0))
			{
				SecurityPlayerPrefs.SetInt("1rpdlarhfem",(int)Coin);
			}
			if(GhostKill > SecurityPlayerPrefs.GetInt("1rpdlacjcl",0))
			{
				SecurityPlayerPrefs.SetInt("1rpdlacjcl",GhostKill);
			}
			if(GetFoodAmountCount(true) > SecurityPlayerPrefs.GetInt("1rpdlaajrrl",0))
			{
				SecurityPlayerPrefs.SetInt("1rpdlaajrrl",GetFoodAmountCount(true));
			}
			if(GetFoodAmountCount(false) > SecurityPlayerPrefs.GetInt("1rpdlacusorl",0))
			{
                SecurityPlayerPrefs.SetInt("1rpdlacusorl",GetFoodAmountCount(false));
            }
            if (ReachedLevel > SecurityPlayerPrefs.GetInt("djqwjrtmxp", 0))
            {
				SecurityPlayerPrefs.SetInt("djqwjrtmxp", ReachedLevel);
            }
		}
		else if(DogIdx == 1)
		{
			//최성적기록
			if((int)Coin > SecurityPlayerPrefs.GetInt("1GameGoldLack",0))
			{
				SecurityPlayerPrefs.SetInt("1GameGoldLack",(int)Coin);
			}
			if(GhostKill > SecurityPlayerPrefs.GetInt("1GameGhostLack",0))
			{
				SecurityPlayerPrefs.SetInt("1GameGhostLack",GhostKill);
			}
			if(GetFoodAmountCount(true) > SecurityPlayerPrefs.GetInt("1GameGoodLack",0))
			{
				SecurityPlayerPrefs.SetInt("1GameGoodLack",GetFoodAmountCount(true));
			}
			if(GetFoodAmountCount(false) > SecurityPlayerPrefs.GetInt("1GameBadLack",0))
			{
                SecurityPlayerPrefs.SetInt("1GameBadLack",GetFoodAmountCount(false));
            }
            if (ReachedLevel > SecurityPlayerPrefs.GetInt("StageLack", 0))
            {
				SecurityPlayerPrefs.SetInt("StageLack", ReachedLevel);
            }
		}

		// Each good-food slot is added to its own saved total, guarded by the list length.
		if(FoodGoodEated.Count > 0)
		{
			SecurityPlayerPrefs.SetInt("djqwjrtkfy", SecurityPlayerPrefs.GetInt("djqwjrtkfy", 0) + FoodGoodEated[0]);
		}
		if(FoodGoodEated.Count > 1)
		{
			SecurityPlayerPrefs.SetInt("djqwjrQu", SecurityPlayerPrefs.GetInt("djqwjrQu", 0) + FoodGoodEated[1]);
		}
		if(FoodGoodEated.Count > 2)
		{
			SecurityPlayerPrefs.SetInt("djqwjrrhrl", SecurityPlayerPrefs.GetInt("djqwjrrhrl", 0) + FoodGoodEated[2]);
		}
		if(FoodGoodEated.Count > 3)
		{
			SecurityPlayerPrefs.SetInt("djqwjrekdrms", SecurityPlayerPrefs.GetInt("djqwjrekdrms", 0) + FoodGoodEated[3]);
		}

		if(FoodGoodEated.Count > 4)
		{
			SecurityPlayerPrefs.SetInt("djqwjrrPfks", SecurityPlayerPrefs.GetInt("djqwjrrPfks", 0) + FoodGoodEated[4]);
		}
		if(FoodGoodEated.Count > 5)
		{
			SecurityPlayerPrefs.SetInt("FoodGood5", SecurityPlayerPrefs.GetInt("FoodGood5", 0) + FoodGoodEated[5]);
		}
		if(FoodGoodEated.Count > 6)
		{
			SecurityPlayerPrefs.SetInt("FoodGood6", SecurityPlayerPrefs.GetInt("FoodGood6", 0) + FoodGoodEated[6]);
		}

		// One death counter per bad-food causer from 200 to 209; other causers, such as ghosts or
		// 999, count nowhere.
		if(DieCauser == 200)
		{
			SecurityPlayerPrefs.SetInt("djqwjrvhrxks", SecurityPlayerPrefs.GetInt("djqwjrvhrxks", 0) + 1);
		}
		else if(DieCauser == 201)
		{
			SecurityPlayerPrefs.SetInt("djqwjrtlrP", SecurityPlayerPrefs.GetInt("djqwjrtlrP", 0) + 1);
		}
		else if(DieCauser == 202)
		{
			SecurityPlayerPrefs.SetInt("djqwjrchzh", SecurityPlayerPrefs.GetInt("djqwjrchzh", 0) + 1);
		}
		else if(DieCauser == 203)
		{
			SecurityPlayerPrefs.SetInt("djqwjrvheh", SecurityPlayerPrefs.GetInt("djqwjrvheh", 0) + 1);
		}
		else if(DieCauser == 204)
		{
			SecurityPlayerPrefs.SetInt("djqwjrtodtjs", SecurityPlayerPrefs.GetInt("djqwjrtodtjs", 0) + 1);
		}
		else if(DieCauser == 205)
		{
			SecurityPlayerPrefs.SetInt("FoodBad5", SecurityPlayerPrefs.GetInt("FoodBad5", 0) + 1);
		}
		else if(DieCauser == 206)
		{
			SecurityPlayerPrefs.SetInt("FoodBad6", SecurityPlayerPrefs.GetInt("FoodBad6", 0) + 1);
		}
		else if(DieCauser == 207)
		{
			SecurityPlayerPrefs.SetInt("FoodBad7", SecurityPlayerPrefs.GetInt("FoodBad7", 0) + 1);
		}
		else if(DieCauser == 208)
		{
			SecurityPlayerPrefs.SetInt("FoodBad8", SecurityPlayerPrefs.GetInt("FoodBad8", 0) + 1);
		}
		else if(DieCauser == 209)
		{
			SecurityPlayerPrefs.SetInt("FoodBad9", SecurityPlayerPrefs.GetInt("FoodBad9", 0) + 1);
		}

		// Lifetime totals for coins, payouts and smashed and eaten items; the leaderboard report
		// below reads the coin total back.
		if(Coin > 0)
		{
			SecurityPlayerPrefs.SetInt("djqwjrrhfem", SecurityPlayerPrefs.GetInt("djqwjrrhfem", 0) + (int)Coin);
		}
		if(GhostKill > 0)
		{
			SecurityPlayerPrefs.SetInt("djqwjrdbfud", SecurityPlayerPrefs.GetInt("djqwjrdbfud", 0) + GhostKill);
		}
		SecurityPlayerPrefs.SetInt("djqwjrskQms", SecurityPlayerPrefs.GetInt("djqwjrskQms", 0) + GetFoodAmountCount(false));
		SecurityPlayerPrefs.SetInt("djqwjrwhgdms", SecurityPlayerPrefs.GetInt("djqwjrwhgdms", 0) + GetFoodAmountCount(true));
		if(ComboMax > SecurityPlayerPrefs.GetInt("djqwjrzhaqh", 0))
		{
			SecurityPlayerPrefs.SetInt("djqwjrzhaqh", ComboMax);
		}
		SecurityPlayerPrefs.SetInt("djqwjrvmfxka", SecurityPlayerPrefs.GetInt("djqwjrvmfxka", 0) + (int)TotalPlayTime);

		// Counts runs in which the one-time protection was spent.
		if(bUsedLaw == true)
		{
			if(UsedLawLevel > 0){
				SecurityPlayerPrefs.SetInt("djqwjrcjstk", SecurityPlayerPrefs.GetInt("djqwjrcjstk", 0) + 1);
			}
		}

		// The star total is computed from the records just written, before the save below.
		int TotalStarCount = Achievement.CalcTotalStar(MyGameData);
		Achievement.CalcMotion();

		// Saving before the score reports means the reported values are already stored.
		SecurityPlayerPrefs.Save();


		//GPS 점수 올리기
		GPManager.Instance.ReportScore(ReachedLevel - 1,"YOUR_GPGS_ID_30", null);
		// Scores are sent through GPManager; the level score is ReachedLevel - 1, meaning the
		// levels completed.
		GPManager.Instance.ReportScore(SecurityPlayerPrefs.GetInt("djqwjrrhfem",0),"YOUR_GPGS_ID_01", null);
		GPManager.Instance.ReportScore(ComboMax,"YOUR_GPGS_ID_31", null);
		GPManager.Instance.ReportScore(TotalStarCount,"YOUR_GPGS_ID_15", null);
    }

	//결과창
	private void UpdateResultWindow()
	{
		// Does nothing if the result window is not assigned.
		if(ResultWindow == null)
			return;

		//미리 숨김
		ResultReturnToMainBtn.transform.localScale = new Vector3(1, 0, 1);
		// All four buttons are collapsed to zero height here.
		ResultReplayBtn.transform.localScale = new Vector3(1, 0, 1);
		ResultShareBtn.transform.localScale = new Vector3(1, 0, 1);
		ResultSeeADBtn.transform.localScale = new Vector3(1, 0, 1);

		//공유 보너스 텍스트 설정
		if(GPManager.CheckFreeDate((SecurityPlayerPrefs.GetInt("FreeGem_FirstShare", 0))) == true)
		{
			// The share bonus shows while CheckFreeDate accepts the saved value. Otherwise bShared
			// is set, so a later share grants nothing.
			ResultShareBonus.SetActive(true);
			ResultShareBonus.GetComponent<UILabel>().text = "+ " + GameData.PLZ_DO_NOT_EDIT_FREEGEM_FIRSTSHARE.ToString();
		}
		else
		{
			ResultShareBonus.SetActive(false);
			bShared = true;
		}

		//리워드 광고 보기 텍스트 설정
		if(ADManager.CanSeeAD() == false)
		{
			// Without a rewarded ad available, the button shows the alternate text and hides the
			// bonus amount.
			ResultSeeADBtnText.GetComponent<UILabel>().text = GetLocaleText(330);
			ResultSeeADBtnBonus.SetActive(false);
		}
		else
		{
			ResultSeeADBtnBonus.GetComponent<UILabel>().text = "+ " + GameData.PLZ_DO_NOT_EDIT_FREEGEM_SEEAD.ToString();
		}

		//첫게임엔 용어 설명 때문에 숨김
		if(DogIdx == 0 && SecurityPlayerPrefs.GetInt("vkdnjfpqpf", 1) <= 1)
		{
			// For dog 0, while the saved value is still 1 or lower, replay, share and ad are
			// hidden.
			if(ResultReplayBtn != null)
			{
				ResultReplayBtn.SetActive(false);
			}
			if(ResultShareBtn != null)
			{
				ResultShareBtn.SetActive(false);
			}
			if(ResultSeeADBtn != null)
			{
				ResultSeeADBtn.SetActive(false);
			}
		}
		
		ResultTitle.GetComponent<UILabel>().text = MyGameData.LocaleList [LangCode].LocaleText [46];

		//개에 따른 트로피 표시
		if(ResultTroppyIcon != null)
		{
			// The trophy icon depends on the dog; other dogs keep whatever sprite the icon already
			// has.
			if(DogIdx == 0)
			{
				ResultTroppyIcon.GetComponent<UISprite>().spriteName = "ach13";
			}
			else if(DogIdx == 1)
			{
				ResultTroppyIcon.GetComponent<UISprite>().spriteName = "ach19";
			}
		}

		// Slot positions matter: the switch ties slot 0 to level, 1 to coins, 2 to combo, 3 to
		// kills, 4 to eaten, 5 to smashed and 6 to the first-play gems.
		for(int idx = 0; idx < ResultList.Count; idx ++)
		{
			ResultSlot TargetSlot = ResultList[idx].GetComponent<ResultSlot>();
			if(TargetSlot != null)
			{
				switch(idx)
				{
				case 0:
					// Dying on level 15 shows "Level 14", and the best is also shown minus one,
					// never below 0.
					SettingResultSlot(TargetSlot, string.Empty, "Level ", ReachedLevel - 1, Mathf.Max(GetBestReachedLevel() - 1, 0));
					break;
				case 1:	
					SettingResultSlot(TargetSlot, MyGameData.LocaleList [LangCode].LocaleText [47], string.Empty, (int)Coin, SecurityPlayerPrefs.GetInt(DogIdx == 0 ? "1rpdlarhfem" : "1GameGoldLack",0));
					break;
				case 2:
					SettingResultSlot(TargetSlot, MyGameData.LocaleList [LangCode].LocaleText [48], string.Empty, ComboMax, SecurityPlayerPrefs.GetInt("djqwjrzhaqh",0));
					break;
				case 3:
					SettingResultSlot(TargetSlot, MyGameData.LocaleList [LangCode].LocaleText [49], string.Empty, GhostKill, SecurityPlayerPrefs.GetInt(DogIdx == 0 ? "1rpdlacjcl" : "1GameGhostLack",0));
					break;
				case 4:
					SettingResultSlot(TargetSlot, MyGameData.LocaleList [LangCode].LocaleText [50], string.Empty, GetFoodAmountCount(true), SecurityPlayerPrefs.GetInt(DogIdx == 0 ? "1rpdlaajrrl" : "1GameGoodLack",0));
					break;
				case 5:
					SettingResultSlot(TargetSlot, MyGameData.LocaleList [LangCode].LocaleText [51], string.Empty, GetFoodAmountCount(false), SecurityPlayerPrefs.GetInt(DogIdx == 0 ? "1rpdlacusorl" : "1GameBadLack",0));
					break;
				case 6:
					// Slot 6 appears only when the first-play grant was given; the gem effect
					// follows 0.6 seconds later.
					if(!bFirstPlayRewarded)
					{
						TargetSlot.gameObject.SetActive(false);
					}
					else
					{
						TargetSlot.transform.localScale = new Vector3(1, 0, 1);
						TargetSlot.gameObject.SetActive(true);	
						TargetSlot.TextTitle.GetComponent<UILabel>().text = MyGameData.LocaleList [LangCode].LocaleText [326];
						TargetSlot.TextAmount.GetComponent<UILabel>().text = "x" + GameData.PLZ_DO_NOT_EDIT_FREEGEM_FIRSTPLAY.ToString("#,##0");
						Invoke("PlayGemEffect_FirstPlay", 0.6f);
					}
					break;
				}
			}
		}
	}

	private void PlayGemEffect(Vector3 StartPos, Vector3 DestPos, int Amount)
	{
		// One sound for the whole burst, then Amount separate gem effects.
		PlaySfx(31, 0.0f, 0.0f, 2.0f, 1.0f);
		for(int loop = 0; loop < Amount; loop++)
		{
			// Each gem calls PlayGemPanel when it lands, so the panel bounces once per gem and the
			// count-up restarts from the current text.
			MyUIEffectManager.PlayEffect(0, StartPos, DestPos, 15000, PlayGemPanel);
		}
	}
	
	private void PlayGemEffect_FirstPlay()
	{
		// Gems fly from the result window's gem icon to the HUD gem icon.
		PlayGemEffect(ResultWindowGemIcon.transform.position, GemIcon.transform.position, 10);
	}

	public void PlayGemPanel()
	{
		if(GemPanel != null)
		{			
			// The panel bounces and flashes on every call, even when the total did not change.
			GemPanelTS.method = UITweener.Method.BounceIn;
			GemPanelTS.ResetToBeginning();
			GemPanelTS.PlayForward();
			GemPanelTC.ResetToBeginning();
			GemPanelTC.PlayForward();
			
			int TotalPayGem = SecurityPlayerPrefs.GetInt("FreeGem",0) + SecurityPlayerPrefs.GetInt("PayGem",0);
			// The count-up starts from the displayed number and runs to the saved free plus paid
			// total. The sound plays only when the smoother reports that it changed.
			bool bPlaySmoothValue = GemText.GetComponent<UILabel_SmoothValue>().PlaySmoothValue(int.Parse(GemTextCache.text), TotalPayGem, 0, 0.3f);
			
			//값 변경됨
			if(true == bPlaySmoothValue)
				PlaySfx(37, 0.0f, 0.0f, 1.0f, 1.0f);
		}
	}
	
	private int GetFoodAmountCount(bool bGood)
	{
		// Sums the good counters when bGood is true, otherwise the bad counters; both lists are
		// filled in Start.
		int result = 0;
		if(bGood)
		{
			for(int idx = 0; idx < FoodGoodEated.Count; idx++)
			{
				result += FoodGoodEated[idx];
			}
		}
		else
		{
			for(int idx = 0; idx < FoodBadSmashed.Count; idx++)
			{
				result += FoodBadSmashed[idx];
			}
		}

		return result;
	}

	private void SettingResultSlot(ResultSlot Slot, string TitleName, string OptAmoutName, int Amount, int RecordAmount)
	{
		// Each slot is collapsed to zero height here.
		Slot.transform.localScale = new Vector3(1, 0, 1);
		Slot.TextTitle.GetComponent<UILabel>().text = TitleName;
		Slot.TextAmount.GetComponent<UILabel>().text = OptAmoutName + Amount.ToString("#,##0");
		// Only a strictly higher value counts as a new record. Example: 120 against a best of 100
		// shows "(+20)"; a tie shows no badge.
		if(Amount > RecordAmount)
		{
			Slot.TextNewRecord.GetComponent<UILabel>().text = "(+" + (Amount - RecordAmount).ToString("#,##0") + ")";
			Slot.NewIcon.SetActive(true);
			if(Slot.NewIcon.GetComponent<TweenColor>() != null)
			{
				Slot.NewIcon.GetComponent<TweenColor>().ResetToBeginning();
				Slot.NewIcon.GetComponent<TweenColor>().PlayForward();
			}
			if(Slot.NewIcon.GetComponent<TweenPosition>() != null)
			{
				Slot.NewIcon.GetComponent<TweenPosition>().ResetToBeginning();
				Slot.NewIcon.GetComponent<TweenPosition>().PlayForward();
			}
		}
		else
		{
			//리셋
			Vector3 Buf = Slot.TextAmount.transform.localPosition;
			if(Buf.y != 9)
			{
				Buf.y = 0;
				Slot.TextAmount.transform.localPosition = Buf;
			}
			Slot.TextNewRecord.SetActive(false);
			Slot.NewIcon.SetActive(false);
		}
	}

	public void OnClickSeeAD()
	{
		// Opens only when an ad can be shown; the result window is hidden until OnShowResult
		// brings it back.
		if(bSeeAD == false && ADManager.CanSeeAD())
		{
			ADManager.Instance.ShowMovieAD(OnShowResult, false);
			
			ResultWindow.SetActive(false);
		}
	}

	public void OnShowResult(ShowResult ret)
	{
		switch(ret)
		{
		case ShowResult.Failed:
			// A failed ad shows one of two messages, chosen by whether an ad is ready and whether
			// five rewarded views have already been counted.
			if(Advertisement.IsReady() == true && SecurityPlayerPrefs.GetInt("RewardADPlayCount", 0) >= 5)
			{
				OnClickShowAlram(MyGameData.LocaleList [LangCode].LocaleText [105]);//광고 끝봐 
			}else{
				OnClickShowAlram(MyGameData.LocaleList [LangCode].LocaleText [106]);//광고가 다 준비되지 않았어요  다시 시도해주세요 
			}
			break;
		case ShowResult.Skipped:
			OnClickShowAlram(MyGameData.LocaleList [LangCode].LocaleText [107]);
			break;
		case ShowResult.Finished:
			// Finished views are counted across sessions in a saved key.
			int UpdatedRewardADPlayCount = SecurityPlayerPrefs.GetInt("RewardADPlayCount", 0) + 1;
			SecurityPlayerPrefs.SetInt("RewardADPlayCount", UpdatedRewardADPlayCount);
			
			// The fifth finished view also tries the one-time completion grant. When that grant
			// does not return -1, the alarm shows the normal and completion amounts together.
			if(UpdatedRewardADPlayCount == 5)
			{
				//보상 지급
				int FreeGemReward = GPManager.GiveFreeGem("FreeGem_SeeADComplete", GameData.PLZ_DO_NOT_EDIT_FREEGEM_SEEADCOMPLETE);
				if(FreeGemReward != -1)
				{
					GPManager.GiveFreeGem(GameData.PLZ_DO_NOT_EDIT_FREEGEM_SEEAD);
					OnClickShowAlram(GetLocaleText(328), "gem", "x " + (GameData.PLZ_DO_NOT_EDIT_FREEGEM_SEEAD + GameData.PLZ_DO_NOT_EDIT_FREEGEM_SEEADCOMPLETE).ToString());
				}
				else
				{
					// Views other than the fifth, and a fifth whose completion grant returns -1,
					// give only the normal reward.
					int GivenGem = GPManager.GiveFreeGem(GameData.PLZ_DO_NOT_EDIT_FREEGEM_SEEAD);
					OnClickShowAlram(GetLocaleText(108), "gem", "x " + GivenGem.ToString());
				}
			}
			else
			{
				int FreeGemReward = GPManager.GiveFreeGem(GameData.PLZ_DO_NOT_EDIT_FREEGEM_SEEAD);
				OnClickShowAlram(GetLocaleText(108), "gem", "x " + FreeGemReward.ToString());
			}
			
			ResultSeeADBtnText.GetComponent<UILabel>().text = GetLocaleText(330);
			ResultSeeADBtnBonus.SetActive(false);
			
			PlayGemEffect(ResultSeeADBtnBonus.transform.position, GemIcon.transform.position, 10);

			// Each result screen allows one reward: the button and its bonus label are removed
			// after a finished view.
			ResultSeeADBtn.SetActive(false);
			break;
		default:
			break;
		}

		// The result window comes back for every outcome, including failures and skips.
		ResultWindow.SetActive(true);
	}


	public void OnClickResultToMain()
	{
		// The backboard blocks input during the 0.4-second fade before the scene load.
		QuestionBackboard.SetActive(true);
		ResultWindow.SetActive(false);
		PlayBlackFade(false);
		// Invoke runs on scaled time, so the time scale goes back to 1 here; at 0 the scene load
		// would never fire.
		Time.timeScale = 1.0f;
		Invoke("ResultToMain", 0.4f);
	}

	private void ResultToMain()
	{
		// Loads the Main scene through LoadingScene.
		LoadingScene.LoadScene("Main");
	}

	
	public void OnClickResultToReplay()
	{
		ResultWindow.SetActive(false);
		QuestionBackboard.SetActive(true);
		PlayBlackFade(false);
		Time.timeScale = 1.0f;
		Invoke("Replay", 0.4f);
	}

	private void Replay()
	{
		LoadingScene.LoadScene("Game");
	}

	void OnApplicationFocus(bool focusStatus)
	{
	}

	public void OnApplicationPause(bool paused)
	{
		// The paused argument is not checked, so both pausing and resuming the app call
		// OnClickPause; its own guards decide whether anything happens.
		OnClickPause();
		
		//닫히기 전에 보낸 경우
		if(PreservedAlramMessage != string.Empty && PreservedAlramMessage != "FirstShare")
		{
			OnClickShowTalkBalloonClassic(PreservedAlramMessage);
		}
	}

	public void OnClickPause()
	{
		//다른 상태에서는 일시정지하지 않음 
		if(TutorialPhase != -1 || GetCurrentGameState() == GameState.GameState_GameOver || StoryPhase != 0)
			return;
		
		// The pause window opens only on the first call; further calls while paused change
		// nothing.
		if(!bPaused)
		{
			bPaused = true;
			Time.timeScale = 0.0f;
			ShowPauseWindow();
		}
	}

	public void OnClickPauseToResume()
	{
		//일시정지 중이던 옵션창이 복귀
		SlowTime = Time.unscaledTime;
		// Resume does not set the time scale back. It leaves the scale at 0 and starts a 3-second
		// unscaled countdown that Update finishes by restoring full speed.
		SlowDuration = 3.0f;
		bPaused = false;
		Time.timeScale = 0.0f;
		
		//-> 자동 슬로우 항목에서 정지 상태를 풀어줌 
		
		StopAlert();
		// The pause window slides out and hides itself when the tween ends.
		ClosePauseWindow();
		
		// "--" is a placeholder until Update writes the first countdown number.
		PauseResumeCountText.GetComponent<UILabel>().text = "--";
		PauseResumeCountText.SetActive(true);
	}

	/// <summary>
	/// Asks for confirmation through the question window, with OnClickPauseToTitleConfirm as the OK
	/// action.
	/// </summary>
	public void OnClickPauseToTitle()
	{
		//메인 화면으로 가기 확인 띄움 
		ShowQuestionWindow("help", MyGameData.LocaleList [LangCode].LocaleText [72], MyGameData.LocaleList [LangCode].LocaleText [201], MyGameData.LocaleList [LangCode].LocaleText [65], MyGameData.LocaleList [LangCode].LocaleText [66], OnClickPauseToTitleConfirm);
	}

	public void OnClickPauseToTitleConfirm()
	{
		//타이틀로 돌아감 
		PauseBtn.SetActive(false);
		// The HUD is hidden and the screen fades to black, then StartMain loads the main scene
		// after 0.4 seconds at normal speed.
		CoinWindow.SetActive(false);
		ComboWindow.SetActive(false);
		CloseTalkBalloon(false);
		PlayBlackFade(false);
		// Restoring the time scale lets the scaled-time Invoke below fire even if the game was
		// paused.
		Time.timeScale = 1.0f;
		Invoke("StartMain", 0.4f);
	}

	private void StartMain()
	{
		LoadingScene.LoadScene("Main");
	}

	private void ShowPauseWindow()
	{
		// Stops time again, although OnClickPause already did; the labels are localised each time
		// the window opens.
		Time.timeScale = 0.0f;
		QuestionBackboard.SetActive(true);
		PauseWindow.GetComponent<TweenPosition>().PlayForward();
		PauseWindow.GetComponent<TweenPosition>().onFinished.Clear();
		PauseWindow.SetActive(true);

		//로케일
		PauseWindowTitle.GetComponent<UILabel>().text = MyGameData.LocaleList [LangCode].LocaleText [70];
		PauseWindowResumeText.GetComponent<UILabel>().text = MyGameData.LocaleList [LangCode].LocaleText [71];
		PauseWindowResultToMainText.GetComponent<UILabel>().text = MyGameData.LocaleList [LangCode].LocaleText [72];
	}

	private void ClosePauseWindow()
	{
		// Closing does nothing if the window is already hidden.
		if(PauseWindow.activeInHierarchy == true)
		{
			QuestionBackboard.SetActive(false);
			PauseWindow.GetComponent<TweenPosition>().PlayReverse();
			PauseWindow.GetComponent<TweenPosition>().SetOnFinished(HidePauseWindow);
		}
	}

	public void HidePauseWindow()
	{
		PauseWindow.SetActive(false);
	}

	private void ShowQuestionWindow(string IconName, string Title, string Desc, string ok, string cancel, EventDelegate.Callback okCallback)
	{
		// The question window stops time while it is open.
		Time.timeScale = 0.0f;
		QuestionWindow.GetComponent<TweenPosition>().PlayForward();
		QuestionWindow.GetComponent<TweenPosition>().onFinished.Clear();
		QuestionWindow.SetActive(true);

		//로케일
		QuestionWindowTitle.GetComponent<UILabel>().text = Title;
		QuestionWindowDescText.GetComponent<UILabel>().text = Desc;
		QuestionWindowOKText.GetComponent<UILabel>().text = ok;
		QuestionWindowCancelText.GetComponent<UILabel>().text = cancel;
		
		//동적 함수 연결
		EventDelegate.Set(QuestionWindowOKBtn.GetComponent<UIButton>().onClick, okCallback);
		// EventDelegate.Set replaces the buttons' existing handlers, so callbacks from earlier
		// questions do not pile up.
		EventDelegate.Set(QuestionWindowCancelBtn.GetComponent<UIButton>().onClick, CloseQuestionWindow);
	}

	private void CloseQuestionWindow()
	{
		if(QuestionWindow.activeInHierarchy == true)
		{
			QuestionWindow.GetComponent<TweenPosition>().PlayReverse();
			QuestionWindow.GetComponent<TweenPosition>().SetOnFinished(HideQuestionWindow);
		}
	}

	public void HideQuestionWindow()
	{
		QuestionWindow.SetActive(false);
	}

	public void OnClickSkip()
	{
		// Skip first ends the tutorial, then returns to the main scene whichever path
		// CompleteTutorial took.
		CompleteTutorial();
		OnClickPauseToTitleConfirm();
	}

	private string GetShareMessage()
	{
		// Example: dying on level 15 gives "[14 <text 345>] <text 236>".
		return "[" + (ReachedLevel - 1).ToString() + " " + GetLocaleText(345) + "] " + GetLocaleText(236);
	}

	public void OnClickShareCommon()
	{
		// On Android, storage permission is requested first and the callback continues; on other
		// platforms the callback runs directly with null.
		if(Application.platform == RuntimePlatform.Android)
			GPManager.RequestReadWritePermission(OnClickShareCommonCompleted, GetLocaleText(292));
		else
			OnClickShareCommonCompleted(null);
	}

	public void OnClickShareCommonCompleted(AN_GrantPermissionsResult res)
	{
		// Both read and write permission must be granted; otherwise a toast explains why, and
		// nothing is shared.
		bool bCanRead = false;
		bool bCanWrite = false;

		GPManager.CheckReadWritePermission(ref bCanRead, ref bCanWrite);
		if(bCanRead == true && bCanWrite == true)
		{
			OnClickShareWindowClose();
			// Share target 0 posts the screenshot with the share text; the other two share buttons
			// pass 1 and 2.
			StartCoroutine(FieldScene.PostScreenshot(GetShareMessage(), 0, OnClickShareCompleted));
		}
		else
		{
			AndroidToast.ShowToastNotification(GetLocaleText(293) + " " + GetLocaleText(294), 1);
		}
	}

	public void OnClickShareFacebook()
	{
		if(Application.platform == RuntimePlatform.Android)
			GPManager.RequestReadWritePermission(OnClickShareFacebookCompleted, GetLocaleText(292));
		else
			OnClickShareFacebookCompleted(null);
	}

	public void OnClickShareFacebookCompleted(AN_GrantPermissionsResult res)
	{
		bool bCanRead = false;
		bool bCanWrite = false;

		GPManager.CheckReadWritePermission(ref bCanRead, ref bCanWrite);
		if(bCanRead == true && bCanWrite == true)
		{
			OnClickShareWindowClose();
			StartCoroutine(FieldScene.PostScreenshot(GetShareMessage(), 1, OnClickShareCompleted));
		}
		else
		{
			AndroidToast.ShowToastNotification(GetLocaleText(293) + " " + GetLocaleText(294), 1);
		}
	}

	public void OnClickShareTwitter()
	{
		if(Application.platform == RuntimePlatform.Android)
			GPManager.RequestReadWritePermission(OnClickShareTwitterCompleted, GetLocaleText(292));
		else
			OnClickShareTwitterCompleted(null);
	}

	public void OnClickShareTwitterCompleted(AN_GrantPermissionsResult res)
	{
		bool bCanRead = false;
		bool bCanWrite = false;

		GPManager.CheckReadWritePermission(ref bCanRead, ref bCanWrite);
		if(bCanRead == true && bCanWrite == true)
		{
			OnClickShareWindowClose();
			StartCoroutine(FieldScene.PostScreenshot(GetShareMessage(), 2, OnClickShareCompleted));
		}
		else
		{
			AndroidToast.ShowToastNotification(GetLocaleText(293) + " " + GetLocaleText(294), 1);
		}
	}

	private void OnClickShareCompleted()
	{
		// Only the first share on this result screen can grant the bonus.
		if(bShared == false)
		{
			bShared = true;
			// A return of -1 is treated as not granted, and no effect plays.
			int FreeGemReward = GPManager.GiveFreeGem("FreeGem_FirstShare", GameData.PLZ_DO_NOT_EDIT_FREEGEM_FIRSTSHARE);
			if(FreeGemReward != -1)
			{
				// Update sees this marker during game over and plays the gem effect.
				PreservedAlramMessage = "FirstShare";
			}
			
			ResultShareBonus.SetActive(false);
		}
	}

	public void OnClickShareWindow()
	{
		// Toggles the share window open or closed.
		if(ShareWindow.activeInHierarchy == false)
		{
			ShareWindow.SetActive(true);
		}
		else
		{
			ShareWindow.SetActive(false);
		}
	}

	public void OnClickShareWindowClose()
	{
		// Closes the window only if it is open, so calling this again is harmless.
		if(ShareWindow.activeInHierarchy == true)
		{
			ShareWindow.SetActive(false);
		}
	}
}
