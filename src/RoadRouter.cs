using UnityEngine;
using System;

namespace TCar
{
	/// <summary>
	/// Walks a helper object along the roads ahead of a car, road by road. The search ahead is
	/// CarGoal's, run for the helper instead of a car.
	/// </summary>
	[Serializable]
	public class RoadRouter
	{
		public RoadVector		vector	= new RoadVector();

		private CarGoal			goal	= new CarGoal();

		public RoadQuad roads
		{
			get { return goal.roads; }
		}

		public void init(GameObject owner)
		{
			vector.go = new GameObject("RoadVector");
			vector.go.transform.parent = owner.transform;
		}

		/// <summary>
		/// Puts the helper onto the source car, facing as it faces, and forgets the last roads.
		/// </summary>
		public void start(GameObject source)
		{
			vector.go.transform.position = source.transform.position;
			vector.go.transform.rotation = source.transform.rotation;
			roads.now = null;
			roads.left = null;
			roads.middle = null;
			roads.right = null;
		}

		public void findRoadsAhead(Transform from, RoadMapper mapper)
		{
			goal.init(from.gameObject);
			goal.findRoadsAhead(mapper);
		}

		/// <summary>
		/// The same road again means no road lies further on, so now becomes null. Otherwise the
		/// helper stands on the road, facing along it the way it came (turned 180 when the road
		/// faces against it).
		/// </summary>
		public void updateRoadNow(GameObject road)
		{
			roads.now = (road != roads.now) ? road : null;
			if (roads.now != null)
			{
				Transform v = vector.go.transform;
				Transform r = road.transform;
				float axisContraposition = Mathf.Sign(Vector3.Dot(v.forward, r.forward));
				v.position = r.position;
				v.rotation = r.rotation;
				if (axisContraposition < 0)
				{ v.Rotate(0f, 180f, 0f); }
			}
		}

		public bool haveRoad()
		{
			return roads.now != null;
		}
	}

	[Serializable]
	public class RoadVector
	{
		public GameObject		go;
	}
}
