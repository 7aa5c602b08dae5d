using UnityEngine;

namespace TCar
{
	public static class ObjectLoader
	{
		// The Transform at that scene path ("Game/Homes"), null when there is none.
		public static Transform
		findTransform(string path)
		{
			GameObject go = GameObject.Find(path);
			return (go != null) ? go.transform : null;
		}
	}
}
