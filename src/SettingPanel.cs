/*
 * Settings panel under the UI object with sound, rating, share and close buttons. It starts at
 * zero scale, and closing triggers a ClosePanel animation. OnClosed then reopens the start panel
 * and hides this one.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using IndigoBunting.SocialSharing;

public class SettingPanel : MonoBehaviour {
	public Button shareButton, voteButton, closeButton;

	public Transform soundButtonImage;

	public Texture2D shareImage;

	private void Awake()
	{
		this.GetComponent<RectTransform>().localScale = Vector3.zero;
	}

	void RefreshSoundButton()
	{
		// Any volume above zero counts as on, and the On and Off icons are switched as a pair.
		if (AudioManager.SoundVolume > 0)
		{
			soundButtonImage.Find("On").gameObject.SetActive(true);
			soundButtonImage.Find("Off").gameObject.SetActive(false);
		}
		else
		{
			soundButtonImage.Find("Off").gameObject.SetActive(true);
			soundButtonImage.Find("On").gameObject.SetActive(false);
		}
	}

	// Use this for initialization
	void Start ()
	{
		RefreshSoundButton();
	}

	public void OnClickSound()
	{
		AudioManager.ToggleSound();
		RefreshSoundButton();
	}

	public void OnClickVote()
	{
		RateHelper.Rateus();
	}
	
	public void OnClickShare()
	{
		// The share text is copied to the clipboard and also passed, with the image, to the
		// SocialSharing component.
		TextHelper.CopyToPasteboard(RollyVortexGameDelegate.shareText);
		this.GetComponent<SocialSharing>().ShareTexture2D(RollyVortexGameDelegate.shareText, shareImage);
	}
	
	public void OnClickClose()
	{
		var anim = this.GetComponent<Animator>();
		anim.SetTrigger("ClosePanel");
	}

	public void OnClosed()
	{
		StartPanel.ShowPanel();
		this.gameObject.SetActive(false);
	}

	public static void ShowSettingPanel()
	{
		var panel = GameObject.Find("UI").GetComponentInChildren<SettingPanel>(true);
		panel.gameObject.SetActive(true);
	}
	
	public static void DestroyPanel()
	{
		var panel = GameObject.Find("UI").GetComponentInChildren<SettingPanel>(true);
		GameObject.Destroy(panel.gameObject);
	}
}
