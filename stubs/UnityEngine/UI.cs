// Stand-in for Unity's UnityEngine.UI widgets and CanvasGroup (data only): not Unity's code.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
	public class CanvasGroup : Behaviour { public float alpha = 1f; }
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour { public Color color = Color.white; }
	public class Text : Graphic { public string text = ""; }
	public class Image : Graphic { public float fillAmount = 1f; }
	public class RawImage : Graphic
	{
		public Texture texture;
		public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
	}

	public struct Navigation { public Selectable selectOnRight; }

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
		public Navigation navigation;
		/// <summary>
		/// Select does nothing here; in Unity it makes this the EventSystem's selected object.
		/// </summary>
		public virtual void Select() { }
	}

	public class Button : Selectable
	{
		[System.Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
	public class Toggle : Selectable { public bool isOn; }
	public class Slider : Selectable { public float value; }
	public class Scrollbar : Selectable { public float value; }

	public class Dropdown : Selectable
	{
		[System.Serializable] public class OptionData
		{
			public string text;
			public OptionData(string text) { this.text = text; }
		}
		public List<OptionData> options = new List<OptionData>();
		public int value;
		public void ClearOptions() { options.Clear(); }
	}
}
