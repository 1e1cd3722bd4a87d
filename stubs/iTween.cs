// Stand-in for iTween: no animation, ScaleTo sets the scale it is given at once.
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum EaseType { linear, spring }

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		target.transform.localScale = (Vector3)args["scale"];
	}
}
