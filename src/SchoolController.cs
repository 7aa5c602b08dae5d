/*
 * Empty component with no state or behaviour; SceneController keeps a reference to it.
 */
using UnityEngine;

//------------------------------------------------------------------------------

namespace TCar
{
    public class SchoolController : MonoBehaviour
    {
        public SchoolController() {}
    }
}
