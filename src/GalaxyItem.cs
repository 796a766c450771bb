/*
 * A galaxy choice in a UI list that shows a border when its name matches the hub's selected galaxy
 * name. Only the item currently showing the border listens for selection changes. When another
 * item is clicked, the old one hears the change, hides its border and stops listening.
 */
using UnityEngine;
using UnityEngine.UI;

public class GalaxyItem : MonoBehaviour
{

	public string galaxyName;
	public Image selectedBorder;

	void Start()
	{
		SetSelected(galaxyName == GalaxyHub.Instance.SelectedGalaxyName);
	}

	private void OnDestroy()
	{
		var hub = GalaxyHub.Instance;
		if (hub != null)
			hub.onSelectedGalaxyChanged -= GalaxyHub_Instance_onSelectedGalaxyChanged;
	}
	// 如果当前选中的星系发生了改变，需要更新显示选中框。
	private void GalaxyHub_Instance_onSelectedGalaxyChanged()
	{
		SetSelected(galaxyName == GalaxyHub.Instance.SelectedGalaxyName);
	}

	private void SetSelected(bool selected)
	{
		selectedBorder.gameObject.SetActive(selected);
		if (selected)
			GalaxyHub.Instance.onSelectedGalaxyChanged += GalaxyHub_Instance_onSelectedGalaxyChanged;
		else
			GalaxyHub.Instance.onSelectedGalaxyChanged -= GalaxyHub_Instance_onSelectedGalaxyChanged;
	}

	public void OnClicked()
	{
		// An empty name makes the click do nothing.
		if (!string.IsNullOrEmpty(galaxyName))
		{
			GalaxyHub.Instance.SelectedGalaxyName = galaxyName;
			GameController.Instance.GetComponent<MainGameController>().SetGalaxy(GalaxyHub.Instance.SelectedGalaxy);
			SetSelected(true);
		}
	}
}
