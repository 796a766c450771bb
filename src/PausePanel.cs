/*
 * Pause and resume toggle during play: exactly one of the two buttons is visible, and pausing
 * shows a bottom AdMob banner that resuming closes. Pauses raised through Game.Instance.onPaused
 * go through OnPauseClick, so the buttons stay in step with the game. The panel destroys itself
 * when the game reaches the Over state and unsubscribes from both sources in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class PausePanel : MonoBehaviour {
	public Button resumeButton;
	public Button pauseButton;


	// Use this for initialization
	void Start () {
		resumeButton.gameObject.SetActive(false);
		pauseButton.gameObject.SetActive(true);
		Game.Instance.onPaused += Game_Instance_onPaused;
        GameController.Instance.onGameStateChanged += GameController_Instance_onGameStateChanged;
	}

	void Game_Instance_onPaused(){
		OnPauseClick();
	}

    void GameController_Instance_onGameStateChanged(GameController sender, GameController.GameState oldState, GameController.GameState currentState) {
        if (currentState == GameController.GameState.Over) {
            Destroy(gameObject);
        }
    }

	void OnDestroy(){
		// The null checks cover either singleton being gone before this panel.
		if (Game.Instance != null) {
			Game.Instance.onPaused -= Game_Instance_onPaused;
        }
        if (GameController.Instance != null) {
            GameController.Instance.onGameStateChanged -= GameController_Instance_onGameStateChanged;
        }
	}

	public void OnPauseClick(){
		resumeButton.gameObject.SetActive(true);
		pauseButton.gameObject.SetActive(false);
		Game.Instance.PauseGame();
        AdManagerExtensionAdMob.ShowAdmobBanner(AdManager.Instance, GoogleMobileAds.Api.AdPosition.Bottom);
	}

	public void OnResumeClick(){
		resumeButton.gameObject.SetActive(false);
		pauseButton.gameObject.SetActive(true);
		Game.Instance.ResumeGame();
        AdManagerExtensionAdMob.CloseAdmobBanner(AdManager.Instance);
    }

	public static void ActivePausePanel(){
		var panel = GameObject.Find("UI").GetComponentInChildren<PausePanel>(true);
		panel.gameObject.SetActive(true);
	}

	/// <summary>
	/// Finds the panel even while it is inactive, because the include-inactive flag is passed to
	/// GetComponentInChildren.
	/// </summary>
	public static void DestroyPanel(){
		var panel = GameObject.Find("UI").GetComponentInChildren<PausePanel>(true);
		Destroy(panel.gameObject);
	}
}
