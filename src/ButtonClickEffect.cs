using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays effectClip when its button is clicked.
/// </summary>
public class ButtonClickEffect : MonoBehaviour {

	public AudioClip effectClip;

	void Awake()
	{
		GetComponent<Button>().onClick.AddListener(() => AudioManager.PlayEffect(effectClip, 1f));
	}
}
