// Stand-in for Unity's UI package (UnityEngine.UI), not its code: Text, Image and Button.
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour { }

	public class Button : Behaviour
	{
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			Action calls;

			public void AddListener(Action call) { calls += call; }

			public void Invoke()
			{
				if (calls != null)
					calls();
			}
		}
	}
}
