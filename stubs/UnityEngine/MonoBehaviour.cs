// Stand-in for the Unity engine: MonoBehaviour; Host sends it its messages. Not the engine.
namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
	}
}
