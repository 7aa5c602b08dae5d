using UnityEngine;

namespace TCar
{
	/// <summary>
	/// Files the road objects into a square grid of quads, so a search only walks the roads of
	/// one quad.
	/// </summary>
	public class RoadMapper : MonoBehaviour
	{
		public MapperQuad		all		= new MapperQuad();
		public int				size;		// side of one quad
		public int				count;		// quads per side

		private MapperQuad[,]	quads;

		// (12, 24): quads of 12 x 12 units, 24 per side, so the map covers 288 x 288 units
		// centred on the origin.
		public void initialize(int size, int count)
		{
			this.size = size;
			this.count = count;
			quads = new MapperQuad[count, count];
			for (int i = 0; i < count; i++)
			{
				for (int j = 0; j < count; j++)
				{
					quads[i, j] = new MapperQuad();
				}
			}
		}

		public void mapRoads()
		{
			// A road outside the map stays in all only.
			foreach (GameObject road in all.roads)
			{
				MapperQuad mq = findQuadAt(road.transform.position);
				if (mq != null)
				{
					mq.roads.Add(road);
				}
			}
		}

		public MapperQuad findQuadAt(Vector3 p)
		{
			int i = Mathf.FloorToInt(p.x / size + count * 0.5f);
			int j = Mathf.FloorToInt(p.z / size + count * 0.5f);
			if ((i < 0) | (j < 0) | (i >= count) | (j >= count))
			{
				return null;
			}
			return quads[i, j];
		}
	}
}
