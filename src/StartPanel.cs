/*
 * Start menu whose buttons each lock further clicks, play the HidePanel animation and store a
 * follow-up action in onPanelHidden. OnHidePanelCompleted runs that action once, clears it and
 * deactivates the panel. Setting playOnStart skips the menu so that the next Update starts the
 * game directly; the ad banner is shown on Start only when the flag is not set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartPanel : MonoBehaviour {

	public static bool playOnStart = false;

	/// <summary>
	/// Stops a second button from replacing the pending action before the hide finishes.
	/// </summary>
	private bool lockClick = false;

	public delegate void OnPanelHidden();
	public OnPanelHidden onPanelHidden;

	void Start()
	{
		if (!playOnStart)
		{
			AdManagerExtensionAdMob.ShowAdmobBanner(AdManager.Instance, GoogleMobileAds.Api.AdPosition.Bottom);
		}
	}

	void Update()
	{
		if (playOnStart)
		{
			OnStartedGame();
		}
	}
	
	void OnStartedGame()
	{
		// Clearing the flag first stops Update from starting the game again.
		playOnStart = false;
		GameController.Instance.Prepare();
		this.gameObject.SetActive(false);
	}
	
	public void OnClickSetting()
	{
		if (!lockClick)
		{
			lockClick = true;
			// 隐藏并调出设置面板
			var anim = this.GetComponent<Animator>();
			anim.SetTrigger("HidePanel");
			this.onPanelHidden = () =>
			{
				lockClick = false;
				SettingPanel.ShowSettingPanel();
			};
		}
	}

	public void OnClickAirship()
	{
		if (!lockClick)
		{
			lockClick = true;
			// 隐藏并调出飞船选择面板
			var anim = this.GetComponent<Animator>();
			anim.SetTrigger("HidePanel");
			this.onPanelHidden = () =>
			{
				lockClick = false;
				SelectAirshipPanel.ShowSelectAirshipPanel();
			};
		}
	}

	public void OnClickGalaxy()
	{
		if (!lockClick)
		{
			lockClick = true;
			// 隐藏并调出星系选择面板
			var anim = this.GetComponent<Animator>();
			anim.SetTrigger("HidePanel");
			this.onPanelHidden = () =>
			{
				lockClick = false;
				SelectGalaxyPanel.ShowSelectGalaxyPanel();
			};
		}
	}

	public void OnClickStart()
	{
		if (!lockClick)
		{
			lockClick = true;
			// 隐藏并开始游戏
			var anim = this.GetComponent<Animator>();
			anim.SetTrigger("HidePanel");
			this.onPanelHidden = () =>
			{
				lockClick = false;
				OnStartedGame();
			};
		}
	}

	public void OnHidePanelCompleted()
	{
		// Without a pending action the call does nothing and the panel stays active.
		if (this.onPanelHidden != null)
		{
			this.onPanelHidden();
			this.onPanelHidden = null;
			gameObject.SetActive(false);
		}
	}

	public static void ShowPanel()
	{
		var panel = GameObject.Find("UI").GetComponentInChildren<StartPanel>(true);
		panel.gameObject.SetActive(true);
	}
	
	public static void DestroyPanel()
	{
		var panel = GameObject.Find("UI").GetComponentInChildren<StartPanel>(true);
		GameObject.Destroy(panel.gameObject);
	}
}
