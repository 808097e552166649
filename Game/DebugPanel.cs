/*
 * A debug-only overlay, opened from a button, that shows a smoothed frame time and grants test
 * resources. Awake decides whether the panel exists at all and fills the widget dropdown in
 * WidgetsData order. ValueChange relies on that order to map a dropdown index back to a widget.
 * Several handlers refuse to act while the Game scene is active.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class DebugPanel : MonoBehaviour
{
	#region Unity Actions
	void Awake()
	{
		// Only editor and development builds keep the panel; in other builds it is deactivated at
		// once.
		gameObject.SetActive(Application.isEditor || Debug.isDebugBuild);
		// Only the editor keeps running while the application is unfocused.
		Application.runInBackground = Application.isEditor;
		// The panel survives scene loads.
		DontDestroyOnLoad(this);
		foreach (var widget in WidgetManager.Instance.WidgetsData)
			WidgetDropDone.options.Add(new Dropdown.OptionData(widget.Type.ToString()));
		// "Cancel" sits one past the last widget; selecting it adds no card.
		WidgetDropDone.options.Add(new Dropdown.OptionData("Cancel"));
	}

	private void OnStageChanged(int currentSelected)
	{
		StageNumber.text = currentSelected.ToString();
	}

	void Update()
	{
		if (!ButtonWindow.activeSelf)
			return;
		// This is an exponential moving average with weight 0.1. From 0.020 s, a 0.030 s frame
		// moves it to 0.021 s, shown as 21.0 ms (48 fps). It only advances while the window is
		// open.
		mDeltaTime += (Time.deltaTime - mDeltaTime) * 0.1f;
		var msec = mDeltaTime * 1000.0f;
		var fps = 1.0f / mDeltaTime;
		FpsText.text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps) + " Graphic Quality = " + ResolutionManager.CurrenGraphicQuality + " Screen Size =" + Screen.width + "x" + Screen.height;
	}
	#endregion

	#region Variables
	public GameObject DebugButton;
	public GameObject ButtonWindow;
	public Text FpsText;
	public Dropdown WidgetDropDone;
	public Text StageNumber;

	private WidgetType mWidgetType = WidgetType.Health;
	private float mDeltaTime;
	private bool mHelpersActived;

	#endregion

	#region Button Methods
	public void Hide_OnClick()
	{
		DialogBox.Show(DialogType.Question,
					   "Are You Sure You Want To Hide Adebug Panel?", "آیا مایل به حذف دیباگ هستید؟",
					   () => gameObject.SetActive(false));
	}

	/// <summary>
	/// Steps the stage one down or up from the player's current stage, and is refused inside
	/// gameplay.
	/// </summary>
	public void ChangeStage_OnClick(bool IsDown)
	{
		if (ScenesExtensions.IsActive(Scenes.Game))
		{
			Alert.Show("Unavailable In Game Play", "در بازی این کار امکان پذیر نیست", AlertType.Alert);
			return;
		}
		GameManager.Instance.ChangeStage(Player.Instance.StageNumber + (IsDown ? -1 : 1));
	}

	public void OpenWindow_OnClick()
	{
		ButtonWindow.SetActive(true);
		DebugButton.SetActive(false);
		// Requests an interstitial ahead of time; Add_Test shows one only when AdVideoAvailable
		// reports it ready.
		AdManager.PrepareAdd(AdZoneType.Interstitial);
	}

	public void CloseWindow_OnClick()
	{
		ButtonWindow.SetActive(false);
		DebugButton.SetActive(true);
	}

	public void AddStar_OnClick(int amount = 21)
	{
		// Stars are granted only outside the Game scene, 21 by default.
		if (ScenesExtensions.IsActive(Scenes.Game))
			return;
		Player.AddStars(amount, transform.position);
	}

	public void IAP_Test()
	{
		ShopManager.Instance.BuyInApp(ShopManager.Instance.TestIap);
	}

	public void Add_Test()
	{
		if (AdManager.AdVideoAvailable(AdZoneType.Interstitial))
			AdManager.ShowAdd(AdZoneType.Interstitial, () =>
														   {
															   DialogBox.Show(DialogType.Dialog,
																			  "Add Played", "تبلیغ پخش شد", null);
														   },
							  () =>
							  {
								  DialogBox.Show(DialogType.Dialog,
												 "Add Canceled", "تبلیغ کنسل شد", null);
							  });
		else
		{
			Alert.Show("Add Unavailable", "تبلیغ موجود نیست", AlertType.Alert);
		}
	}


	public void Force_test() { }


	public void ValueChange()
	{
		// Index WidgetsData.Length is the Cancel option, so selecting it adds nothing.
		if (WidgetDropDone.value >= WidgetManager.Instance.WidgetsData.Length)
			return;
		mWidgetType = WidgetManager.Instance.WidgetsData[WidgetDropDone.value].Type;
		// Each selection adds one card of the chosen widget type.
		WidgetManager.Instance.AddCardToWidget(mWidgetType, 1, false);
	}

	public void OpenLootBox_OnClick()
	{
		LootBoxManager.Instance.CreateNew(lootBoxType.Common);
	}

	public void AddPerk_OnClick()
	{
		PerkManager.GetPerk(PerksType.FreezeEnemy).Charge(1, false);
		PerkManager.GetPerk(PerksType.FireRateBoost).Charge(1, false);
		PerkManager.GetPerk(PerksType.PowerBoost).Charge(1, false);
		PerkManager.GetPerk(PerksType.AtomeBomb).Charge(1, false);
		PerkManager.GetPerk(PerksType.GoldBoost).Charge(1, false);
	}

	public void AddCoin_OnClick()
	{
		// During gameplay the stage gold goes to the running match; elsewhere it is wrapped as a
		// coin sack for the player.
		if (ScenesExtensions.IsActive(Scenes.Game))
			GamePlayManager.Instance.AddCoin(GameManager.Instance.CurrentStage.StageGold, transform.position);
		else
			Player.AddCoin(Currency.CoinSack(GameManager.Instance.CurrentStage.StageGold), transform.position);
	}

	public void AddGem_OnClick(int worth = 20)
	{
		Player.AddGem(Currency.GemSack(worth), transform.position);
	}

	public void Attack_OnClick()
	{
		Alert.Show("You Attack Your Base :D", "حمله به خودت می کنی", AlertType.Dialog);

		if (GamePlayManager.Instance != null)
			GamePlayManager.BaseGetDamage((double)GameManager.Instance.HQHealth / 10, false);

	}

	public void ShowHelper_OnClick()
	{
		mHelpersActived = !mHelpersActived;
		ShowHelper(mHelpersActived);
	}

	void Start()
	{
		ShowHelper(false);

		// Keeps StageNumber showing the selected stage whenever GameManager changes it.
		GameManager.Instance.OnStageChanged += OnStageChanged;

	}

	private void ShowHelper(bool show)
	{
		if (ScenesExtensions.IsActive(Scenes.Game))
			EnemyManager.Instance.ShowZones(mHelpersActived);
		GameStat.Show(mHelpersActived);
		FpsText.gameObject.SetActive(mHelpersActived);
	}
	#endregion
}
