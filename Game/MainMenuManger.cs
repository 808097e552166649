/*
 * Main menu scene controller. Start tells the game manager the scene changed and places the
 * current stage's background. If a reward is pending, a coroutine pays its coins and stars from
 * the screen centre, waits two seconds, shows an interstitial ad, re-enables the play button and
 * saves. StartGame loads the game scene, and ChangeCamera passes a panel to the camera animator as
 * an integer.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuManger : MonoBehaviour
{
    static MainMenuManger mInstance;
    public static MainMenuManger Instance {  get { return mInstance; } }

    public Transform BackTransform;
    public Animator CameraAnimator;

    private void Awake()
    {
        // Opening this scene directly has no GameManager, so control goes back to the login scene.
        // Disabled, so Start does not run after this.
        if (GameManager.Instance == null)
        {
            ScenesExtensions.Load(Scenes.Login);
            enabled = false;
        }
        mInstance = this;
    }

    public void StartGame()
    {
        ScenesExtensions.Load(Scenes.Game, true,true);
    }

    void Start()
    {
        GameManager.Instance.ChangeScene(Scenes.MainMenu);
        Instantiate(GameManager.Instance.CurrentStage.StageMap.BackGround, BackTransform);
        var bag = GameManager.Instance.ClaimReward();
        if (bag != null)
        {
            StartCoroutine(Claim(bag));
            bag = null;
        }
    }

    IEnumerator Claim(GameReward reward)
    {
        // The ad is prepared before the two-second wait so it has time to load before it is shown.
        AdManager.PrepareAdd(AdZoneType.Interstitial);
        MUIManager.Instance.EnablePlayButton(false);
        var pos = new Vector3(Screen.width/2,Screen.height/2,0);
        Player.AddCoin(Currency.CoinSack(reward.Coin),pos);
        Player.AddStars(reward.Stars, pos);
        yield return new WaitForSeconds(2f);
        GameManager.Instance.ShowIntertialVideo();
        MUIManager.Instance.EnablePlayButton(true);
        GameManager.Instance.SaveGame();
    }

    public void ChangeCamera(Panels panel)
    {
        CameraAnimator.SetInteger("Panel", (int)panel);
    }
}
