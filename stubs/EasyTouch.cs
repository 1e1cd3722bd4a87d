// Stand-in for EasyTouch: the simple-tap event, raised by the host.
using UnityEngine;

public class Gesture
{
	public GameObject pickObject;
}

public static class EasyTouch
{
	public delegate void SimpleTapHandler(Gesture gesture);
	public static event SimpleTapHandler On_SimpleTap;

	public static void Tap(GameObject picked)
	{
		if (On_SimpleTap != null) On_SimpleTap(new Gesture { pickObject = picked });
	}
}
