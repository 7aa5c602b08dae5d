using UnityEngine;

namespace TCar
{
	/// <summary>
	/// What an aimable scene object is: class, type, index within its class, size and label.
	/// </summary>
	public class ObjectInfo : MonoBehaviour
	{
		public ObjectClass		oclass;
		public ObjectType		otype;
		public int				index;
		public GameObject		gob;
		public float			radius;
		public Vector2			heights;		// x bottom, y top above the origin
		public string			label;
		public ObjectControl	ocon;			// CarControl for Cars, HomeControl for Houses

		void Awake()
		{
			gob = gameObject;
		}
	}

	public enum ObjectClass
	{
		None, Cars, Houses
	}

	public enum ObjectType
	{
		None, CarMe, Car, Home, LeafTree, BusStop, GasStation, School
	}
}
