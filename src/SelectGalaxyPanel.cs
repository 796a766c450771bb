/*
 * Shows or destroys the galaxy selection panel found under the scene object named UI, even when
 * the panel is inactive. Closing it brings the start panel back.
 */
using UnityEngine;

public class SelectGalaxyPanel : MonoBehaviour
{
	public void OnClickClose()
	{
		this.gameObject.SetActive(false);
		StartPanel.ShowPanel();
	}

	public static void ShowSelectGalaxyPanel()
	{
		var panel = GameObject.Find("UI").GetComponentInChildren<SelectGalaxyPanel>(true);
		panel.gameObject.SetActive(true);
	}

	public static void DestroyPanel()
	{
		var panel = GameObject.Find("UI").GetComponentInChildren<SelectGalaxyPanel>(true);
		GameObject.Destroy(panel.gameObject);
	}
}
