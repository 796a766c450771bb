/*
 * Builds the end-of-run screen. On Start it adds the run's checkpoint EXP from MainGameController
 * to the stored PlayerLevelInfo total, fills the EXP and reward texts, reports the new total to
 * the DreamloSocialPlatform and Social.Active leaderboards, then picks an ad to show. The static
 * ShowGameOver is the entry point when the game enters the Over state; it activates the inactive
 * panel so Start runs. Replay and Home both reload the current scene and differ only in the
 * StartPanel.playOnStart flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using UnityEngine.Assertions.Must;

public class GameOverPanel : MonoBehaviour {
	public Text expText;
	public Text playerExpText;
	public Text nextExpText;
	public Text rewardGotText;

	public Button replayButton;
	public Button rankButton;

	void Start () {
		var gameController = GameController.Instance.GetComponent<MainGameController>();
		// This run's EXP is added to the stored total before any text or leaderboard reads it, so
		// the displayed and reported values already include the run; this happens once per panel
		// Start.
		PlayerLevelInfo.PlayerExpPoints += gameController.CheckPointExp;
		playerExpText.text = string.Format("Your EXP: {0}", PlayerLevelInfo.PlayerExpPoints);
		nextExpText.text = string.Format("Next EXP: {0}", PlayerLevelInfo.GetLevelExp(PlayerLevelInfo.nextLevel));
		expText.text = string.Format("EXP: {0}", gameController.CheckPointExp);

		rewardGotText.text = string.Format("+{0}", GameController.Instance.player.GetComponent<PlayerController>().Rewards);

		// report exp to leaderboard
		ReportExpLeaderboard();

		TryShowAd();
		SetButtons();
	}
    private static int showAdTimes = 1;
	private void SetButtons(){
    }

	private void TryShowAd() {
        // on the 5th and 10th try, show the local ad instead of the insert ad
        if (new int[]{5,10}.Contains(AdManagerExtensionNormalInsertAds.GetTryShowInsertAdTimes(AdManager.Instance))
            && AdManagerExtensionLocalAd.GetLocalAd(AdManager.Instance).PlayAd(true)) {
            AdManagerExtensionNormalInsertAds.IncTryShowInsertAdTimes(AdManager.Instance);
        } else {
            // Fallback path, taken whenever the try count is not 5 or 10, or when the local ad
            // does not play.
            AdManagerExtensionNormalInsertAds.ShowNormalInsertAd(AdManager.Instance, 6, 3);
            AdManagerExtensionAdMob.ShowAdmobBanner(AdManager.Instance, AdPosition.Bottom);
        }
        
	}

    private void ReportExpLeaderboard() {
		DreamloSocialPlatform.Instance.ReportScore(PlayerLevelInfo.PlayerExpPoints, dreamloTopScoreLeaderboardId, (s) => {});

		UnityEngine.Social.Active.ReportScore(PlayerLevelInfo.PlayerExpPoints, expLeaderboardId, (s) => {});
	}

	public void OnClickReplay() {
		StartPanel.playOnStart = true;
		SceneManager.LoadScene(gameObject.scene.name);
	}

	private string dreamloTopScoreLeaderboardId = "YOUR_DREAMLO_LEADERBOARD_ID";
	private string expLeaderboardId = "YOUR_GOOGLE_PLAY_LEADERBOARD_ID";


	public void OnClickRanking(){
		DreamloSocialPlatform.Instance.ShowLeaderboardUI(dreamloTopScoreLeaderboardId);
	}

	public void OnClickHome(){
		SceneManager.LoadScene(gameObject.scene.name);
	}

	public static void ShowGameOver(){
		var gameover = GameObject.Find("UI").GetComponentInChildren<GameOverPanel>(true);
		gameover.gameObject.SetActive(true);
		gameover.GetComponent<Animator>().SetTrigger("ShowPanel");
		AudioManager.PlayEffect(gameover.GetComponent<AudioSource>());
	}
}
