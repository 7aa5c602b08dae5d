using UnityEngine;
using System;
using System.Collections.Generic;

namespace TCar
{
	/// <summary>
	/// One grid cell of the RoadMapper: the roads whose position lies in it.
	/// </summary>
	[Serializable]
	public class MapperQuad
	{
		public List<GameObject>	roads	= new List<GameObject>();
	}
}
