// A plain stand-in for the Unity engine, written for this project: the UI components and events that
// the scripts use. Button.Click is for the host: it is the tap that the engine's event system delivers.
using System;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		UnityAction listeners;

		public void AddListener(UnityAction call) { listeners += call; }
		public void Invoke() { listeners?.Invoke(); }
	}

	public class UnityEvent<T0>
	{
		UnityAction<T0> listeners;

		public void AddListener(UnityAction<T0> call) { listeners += call; }
		public void Invoke(T0 arg0) { listeners?.Invoke(arg0); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent();

		/// <summary>A tap on the button: only an active, interactable button runs its listeners.</summary>
		public void Click()
		{
			if (interactable && enabled && gameObject.activeInHierarchy)
				onClick.Invoke();
		}
	}

	public class Toggle : Selectable
	{
		bool on;
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

		public bool isOn
		{
			get { return on; }
			set
			{
				if (on == value)
					return;
				on = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class CanvasScaler : Behaviour
	{
		public float matchWidthOrHeight;
	}
}
