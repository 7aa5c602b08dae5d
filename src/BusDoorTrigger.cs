using UnityEngine;
using System.Collections.Generic;

namespace TCar
{
	/// <summary>
	/// On the bus door's trigger collider. Guys standing on the sill get trip.onBusDoorSill;
	/// doorsFree is true while none stands there.
	/// </summary>
	public class BusDoorTrigger : MonoBehaviour
	{
		public bool					doorsFree	= true;
		public List<GuyControl>		sill		= new List<GuyControl>();

		// boarding guys go inactive without leaving the trigger, so they are dropped here
		public void updateFrame()
		{
			for (int i = sill.Count - 1; i >= 0; i--)
			{
				if (!sill[i].gameObject.activeInHierarchy)
				{
					sill[i].trip.onBusDoorSill = false;
					sill.RemoveAt(i);
				}
			}
			doorsFree = sill.Count == 0;
		}

		void OnTriggerEnter(Collider other)
		{
			GuyControl g = other.GetComponentInParent<GuyControl>();
			if (g != null && !sill.Contains(g))
			{
				sill.Add(g);
				g.trip.onBusDoorSill = true;
			}
		}

		void OnTriggerExit(Collider other)
		{
			GuyControl g = other.GetComponentInParent<GuyControl>();
			if (g != null && sill.Remove(g))
			{
				g.trip.onBusDoorSill = false;
			}
		}
	}
}
