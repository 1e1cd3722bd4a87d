// Stand-in for NGUI: the widgets that the game's scripts use, with no drawing.
using System;
using UnityEngine;

/// <summary>Toggles that share a group number are one choice: turning one on turns the others off.
/// onChange is where a scene wires its handler; current is the toggle that changed.</summary>
public class UIToggle : MonoBehaviour
{
	public static UIToggle current;
	public int group;
	public bool startsActive;
	public Action onChange;
	bool mValue;

	public bool value
	{
		get { return mValue; }
		set
		{
			if (value == mValue) return;
			if (value && group != 0)
			{
				foreach (UIToggle other in FindObjectsOfType<UIToggle>())
					if (other != this && other.group == group) other.value = false;
			}
			mValue = value;
			UIToggle previous = current;
			current = this;
			if (onChange != null) onChange();
			current = previous;
		}
	}

	void Start()
	{
		value = startsActive;
	}
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIPlaySound : MonoBehaviour
{
	public float volume = 1f;
}

/// <summary>Shows (alpha 1) or hides (alpha 0) at once.</summary>
public class TweenAlpha : MonoBehaviour
{
	public float value;
	public void PlayForward() { value = 1f; }
	public void PlayReverse() { value = 0f; }
}

public static class Localization
{
	public static string language;
}
