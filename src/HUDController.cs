/*
 * Shows the EXP gained in the current run by counting onAddedExp events from MainGameController,
 * and removes itself when the game reaches the Over state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HUDController : MonoBehaviour {
	public Text expAdditionText;

	private int exp;

	// Use this for initialization
	void Start () {
        GameController.Instance.onGameStateChanged += GameController_Instance_onGameStateChanged;
		GameController.Instance.GetComponent<MainGameController>().onAddedExp += OnExpAdded;
		exp = 0;
		UpdateExpText();
    }

	private void OnExpAdded(int expAdded){
		exp += expAdded;
		UpdateExpText();
	}

	private void UpdateExpText(){
		// A value of zero or less clears the text, so nothing is shown until the first checkpoint
		// is passed.
		expAdditionText.text = exp > 0 ? exp.ToString() : null;
	}

	void OnDestroy(){

	}

    void GameController_Instance_onGameStateChanged(GameController sender, GameController.GameState oldState, GameController.GameState currentState) {
        if (currentState == GameController.GameState.Over) {
            if (GameController.Instance != null) {
                // Unsubscribes before Destroy so neither event keeps calling into a destroyed HUD;
                // the null check covers the controller already being gone.
                GameController.Instance.onGameStateChanged -= GameController_Instance_onGameStateChanged;
                GameController.Instance.GetComponent<MainGameController>().onAddedExp -= OnExpAdded;
            }
            Destroy(gameObject);
        }
    }

    public static void ShowHUD() {
        var hud = GameObject.Find("UI").GetComponentInChildren<HUDController>(true);
        hud.gameObject.SetActive(true);
    }
}
