using UnityEngine;

//------------------------------------------------------------------------------

namespace TCar
{
    /// <summary>
    /// Pools a fixed set of decorators. Each frame it tries to place one inactive decorator on the
    /// ground ahead of the camera, and it deactivates the ones left behind.
    /// </summary>
    public class DecoController : MonoBehaviour
    {
        public GameObject[] dGobs;  // all decorator game objects
        public GameObject dCam;  // helper camera to stand in the direction of main camera
        public bool dAreaFree;  // flag for spawning
        private GameObject dParent;  
        private RaycastHit dRayHit;
        public GameObject wolken;
        public GameObject berge;

        //--------------------------------------------------------------

        public DecoController() {}

        //--------------------------------------------------------------

        public void start()
        {
            // Create the decoration camera game object:
            // This serves as a transform for spawn position, but it doesn't contain a visible camera
            dParent = GameObject.Find("Decorators");
            // This plain GameObject only serves as a movable transform. Its position and rotation
            // are overwritten every frame, so the main camera itself is never rotated.
            dCam  = new GameObject();
            dCam.name = "DecoCamera";
            dCam.transform.parent = dParent.transform;
            dRayHit = new RaycastHit();

            // clouds and mountains are activated one time in builtin Unity editor
            wolken.SetActive(true);
            berge.SetActive(true);
        }

        //--------------------------------------------------------------

        public void updateFrame(Camera mainCam)
        {
            // update decorators only if setting is true
            if (GameSetup.Grafix.useGroundDecoration) 
            {
                // copy camera transform for deco purpose       
                useTransformOf(mainCam);
                // check if decorating position is free 
                trySpawnOneDecorator();
                // check if decorator is too far away of camera      
                setDecoratorsFree(mainCam);
            }

            // Wolken:
            wolken.transform.Rotate(0, 0.4f * Timing.dtime, 0);
        }

        //--------------------------------------------------------------

        public void useTransformOf(Camera cam)
        {
            // The copy lets trySpawnOneDecorator tilt and yaw dCam freely without touching the
            // main camera.
            dCam.transform.position = cam.transform.position;
            dCam.transform.rotation = cam.transform.rotation;
        }

        //--------------------------------------------------------------

        public void trySpawnOneDecorator()
        {
            // LookAt aims from the camera at a point 10 up and up to 10 ahead. A level camera gets
            // pitched about 45 degrees up, so a 24 unit probe lands about 17 units ahead
            // horizontally.
            Transform ct = dCam.transform;
            // shift the fix raycast source point high above the camera
            Vector3 sp = new Vector3(ct.position.x, ct.position.y + 10, ct.position.z);
            // flat forward vector
            Vector3 cfw = new Vector3(ct.forward.x, 0f, ct.forward.z);
            // pseudo random rotation angle
            float phi_ = Random.Range(-4.0f, 4.0f);
            // Squaring keeps the sign but biases the yaw toward straight ahead. Range is -16..16
            // degrees: phi_ = 2 gives 4 degrees, and phi_ = -4 gives -16 degrees.
            float phi = phi_*phi_ * Mathf.Sign(phi_);
            // rotate the camera transform
            ct.LookAt(sp + cfw*10 );
            // The yaw turns about dCam's own up axis, which the LookAt above has tilted.
            ct.Rotate(0f, phi, 0f);

            // find a decoration slot free below the location
            bool isFree = isGroundFreeAt(ct);
            // This reports only the latest probe, whether or not a pooled decorator is left.
            dAreaFree = isFree;
            if (isFree)
            {
                // -1 means every decorator is in use, so nothing spawns this frame.
                int di = findFreeDecorator();
                if (di >= 0)
                    spawnDecoratorAt(di);
            }
        }

        //--------------------------------------------------------------

        private void spawnDecoratorAt(int i)
        {
            // copy the position point and the ground rotation
            Vector3    p = dRayHit.point; 
            // dRayHit still holds the raycast that isGroundFreeAt made just before, so this must
            // run right after a successful probe. The ground object's rotation is used, not the
            // hit normal.
            Quaternion r = dRayHit.collider.transform.rotation;
            // set gameobject position, a little bit lower to fit for bridges etc.
            dGobs[i].transform.position = new Vector3(p.x, p.y-0.05f, p.z); 
            // The ground rotation must be set before the random yaw below, because that yaw is
            // applied about the object's own tilted up axis.
            dGobs[i].transform.rotation = r;
            dGobs[i].SetActive(true);
            // give it a random orientation
            dGobs[i].transform.Rotate(0, Random.Range(0.0f,359.0f), 0);
        }

        //--------------------------------------------------------------
        
        public void setDecoratorsFree(Camera cam)
        {
            for (int i = 0; i < dGobs.Length; ++i)
            { 
                GameObject obj = dGobs[i];
                // check all active decorator game objects
                if (obj.activeSelf)
                {
                    // find its position relative to the cammera
                    Vector3 scpos  = cam.WorldToViewportPoint(obj.transform.position);
                    // Viewport z is the distance along the camera's forward axis, so negative
                    // means behind. Decorators ahead of the camera stay active however far away
                    // they are.
                    if (scpos.z < -4)   // if it is 4m behind the camera
                        obj.SetActive(false);
                }
            }
        }

        //--------------------------------------------------------------

        private bool isGroundFreeAt(Transform t)
        {
            // The probe runs along dCam's tilted forward. The 24..29 units shrink to roughly
            // 17..20.5 units horizontally for a level camera.
            float dist = Random.Range(24f, 29f); // minimum distance to camera 
            Vector3 p = t.position + t.forward * dist;
            return isGroundBelow(p);
        }

        //--------------------------------------------------------------

        private bool isGroundBelow(Vector3 pos)
        {
            // shift the source point higher above the object position
            bool isHit = Physics.Raycast(pos+Vector3.up*50, Vector3.down, out dRayHit, 200);
            // double check if there is a collider on an object which is located on special layer
            bool hasGdCol = dRayHit.collider != null && dRayHit.collider.gameObject.layer == LayerVals.isGround;
            
            // Without a layer mask, the ray stops at the first collider of any layer. Anything
            // above the ground therefore blocks placement, because only a ground-layer hit counts
            // as free.
            return isHit && hasGdCol;  
        }

        //--------------------------------------------------------------

        private int findFreeDecorator()
        {
            for (int i = 0; i < dGobs.Length; ++i)
            {
                if (!dGobs[i].activeSelf)
                    return i;
            }

            // -1 when all pooled decorators are active.
            return -1;  // not found
        }
    }
}
