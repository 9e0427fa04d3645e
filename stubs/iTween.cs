// Stand-in for iTween, the tweening plug-in, which can't be had here: a move lands at once instead of
// over its time.
using System.Collections;
using UnityEngine;

public static class iTween
{
	public enum EaseType
	{
		easeInOutCirc
	}

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	/// <summary>
	/// Moves the object to the x and y given; the game only asks for local moves ("islocal").
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		target.transform.localPosition = new Vector3((float)args["x"], (float)args["y"], target.transform.localPosition.z);
	}
}
