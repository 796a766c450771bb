/*
 * Start-of-run tips panel. It shows the mobile or PC hint, and on the first touch or key press it
 * starts the game, closes the banner and destroys itself, so Play runs once.
 */
using UnityEngine;

public class OperateTipsPanel : MonoBehaviour {
	// Use this for initialization
	void Start () {
		transform.Find("Mobile").gameObject.SetActive(Application.isMobilePlatform);
		// In the editor the PC hint is always shown.
		transform.Find("PC").gameObject.SetActive(!Application.isMobilePlatform || Application.isEditor);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0 || Input.anyKey) {
			GameController.Instance.GetComponent<MainGameController>().Play();
			AudioManager.PlayEffect(GetComponent<AudioSource>());
            AdManagerExtensionAdMob.CloseAdmobBanner(AdManager.Instance);
			Destroy(gameObject);
		}
	}

	public static void ShowOperateTipsPanel(){
		var operate = GameObject.Find("UI").GetComponentInChildren<OperateTipsPanel>(true);
        operate.gameObject.SetActive(true);
	}
}
