using UnityEngine;

namespace TCar
{
	/// <summary>
	/// Base of the controllers an ObjectInfo points at (ocon): CarControl and HomeControl.
	/// </summary>
	public class ObjectControl : MonoBehaviour
	{
		public int				index;
	}
}
