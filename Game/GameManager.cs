/*
 * Runs a singleton that survives scene loads and handles saving, stage choice and reward handoff.
 * Start finds the DataStore and asks it for snapshots. When snapshots are populated,
 * SelectSnapshot loads the first one that passes testing and fires OnGameStarted. The game is
 * saved on focus changes outside the editor, on quit and before entering the game scene. It also
 * keeps health and damage boosts and times interstitial ads.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class GameManager : MonoBehaviour
{
	public delegate void GameStartedCallback();
	public delegate void ScenceChangeCallback(Scenes scenes);
	public delegate void StageChangedCallBack(int currentSelected);
	static GameManager mInstance;
	public static GameManager Instance => mInstance;
	private void Awake()
	{
		mInstance = this;
		DontDestroyOnLoad(gameObject);
	}
	public event GameStartedCallback OnGameStarted;
	public static event ScenceChangeCallback OnScensChanged;
	public event StageChangedCallBack OnStageChanged;

	float mTimeForVideo = 360;
	public int SaveDataQuota;
	float mHealtBoost;
	float mElapsedTime;
	DataStore mDataStore;
	Stage mCurrentStage;
	GameReward mLastReward;
	float mDamageBoost;
	public static DataStore DataStore => Instance.mDataStore;
	public Stage CurrentStage => mCurrentStage;
	public GameReward LastReward => mLastReward;
	/// <summary>
	/// The boost is stored as a fraction, so ChangeHealtBoost(25) gives 200 * 1.25 = 250.
	/// </summary>
	public Number HQHealth => 200f * (1 + mHealtBoost);
	public float DamageBoost => mDamageBoost;

	void OnApplicationFocus(bool hasFocus)
	{
		if (ScenesExtensions.IsActive(Scenes.Login))
			return;

		if (!hasFocus && !Application.isEditor)
		{
			SaveGame();
		}
		else if (!Application.isEditor)
		{
			mDataStore.PopulateSnapshots();
			SaveGame();
		}
	}
	void OnApplicationQuit()
    {
        if (mDataStore != null)
        	SaveGame();
		if(WidgetManager.Instance.GetDataOfWidget(WidgetType.OfflineCoin).Level > 1){
		var isEnglish = Setting.Instance.CurrentLanguage == Language.En;
		// 4320 minutes is three days; the notification shows the gold earned over that span and
		// only appears when the OfflineCoin widget is above level 1.
		float timeOutMinutes = 4320;
		Number Gold = WidgetManager.Instance.GetOfflineGold(timeOutMinutes);
		NotificationManager.Instance.SendNotification(isEnglish ? "Offline Coin" : "سکه خارج بازی", Gold + (isEnglish ? "Coin Available In Game" : "سکه در بازی منتظر شماست") , (int)timeOutMinutes );
		}
    }

	public void ChangeStage(int StageNumber){
		Player.Instance.StageNumber = StageNumber;
		mCurrentStage = MapsData.Instance.DataOfStage(StageNumber);
		OnStageChanged?.Invoke(StageNumber);
	}
	public void ChangeHealtBoost(float boostPrecent){
		mHealtBoost = boostPrecent/100;
	}
	public void ChangeDamageBoost(float boostPrecent){
		mDamageBoost = boostPrecent/100;
	}
	/// <summary>
	/// A reward can be claimed once; later calls return null until EndGame sets a new one.
	/// </summary>
	public GameReward ClaimReward(){
		GameReward reward = LastReward;
		mLastReward = null;
		return reward;
	}
	
	
	public void ChangeScene(Scenes scene)
	{
		if (scene == Scenes.MainMenu)
			ChangeStage(Player.Instance.StageNumber);

		if (scene == Scenes.Game)
			SaveGame();

		OnScensChanged?.Invoke(scene);
	}
	public void EndGame(GameReward reward, bool IsWin)
	{
		Analytics.SetProgressEvent(IsWin , Player.Instance.StageNumber);
		if(IsWin){
			// A win moves to the next stage before the main menu loads.
			ChangeStage(Player.Instance.StageNumber+1);
		}
		mLastReward = reward;
		Scenes.MainMenu.Load(true, true);
	}
	void SelectSnapshot()
	{
		var shots = mDataStore.GetSnapshots(true);
		// Purges snapshots beyond SaveDataQuota, starting from the end of the list.
		for (int i = shots.Length - 1; i >= SaveDataQuota; i--)
		{
			shots[i].Purge();
		}

		DataSnapshot shot = null;
		for (int i = 0; i < shots.Length; i++)
		{
			if (mDataStore.TestSnapShot(shots[i]))
			{
				shot = shots[i];
				break;
			}
			else
			{
				// Snapshots that fail the test before a good one is found are purged; if none
				// pass, shot stays null and is still passed to Load.
				shots[i].Purge();
			}
		}
		mDataStore.Load(shot, true);
		DataLoaded(shot);
	}

	void DataLoaded(DataSnapshot snapshot)
	{
		var isEnglish = Setting.Instance.CurrentLanguage == Language.En;
		NotificationManager.Instance.SendNotification(isEnglish ? "Guns A Lot" : "پرسلاح", isEnglish ? "We Are Waiting For Our Commander" : "چند روزی میشه ما منتظر فرماندمون هستیم", 10080);
		OnGameStarted?.Invoke();
	}

	
	public void SaveGame()
	{
		if (mDataStore != null)
		{
			mDataStore.Save();
		}
		
	}
	
	private void Start()
	{
		mDataStore = FindObjectOfType<DataStore>();
		mDataStore.PopulateSnapshots();
		mDataStore.OnSnapshotsPopulated += SelectSnapshot;
		
		AdManager.OnVideoWatched += OnVideoWatched;
	}

	private void OnVideoWatched(AdZoneType type)
	{
		mElapsedTime = 0;
	}
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			DialogBox.Show(DialogType.Question, "ARE YOU SURE TO EXIT?", "آیا مایل به خروج هستید؟",() =>{Application.Quit();});
		}
		// Time counts every frame and resets when an interstitial is shown or any video is
		// watched.
		mElapsedTime += Time.deltaTime;
	}
	public void ShowIntertialVideo(){
		// Shows an interstitial only after more than 360 s since the last reset and only when one
		// is available.
		if (mElapsedTime > mTimeForVideo && AdManager.AdVideoAvailable(AdZoneType.Interstitial))
		{
			mElapsedTime = 0;
			AdManager.ShowAdd(AdZoneType.Interstitial);
		}

	}
}
