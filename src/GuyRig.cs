using UnityEngine;

//------------------------------------------------------------------------------

namespace TCar
{
    [System.Serializable]
    public class GuyRig
    {
        public GuyNode[] node;
        public float animAngle;

        // node indexers fro all 

        private int head0 = 1,neck0 = 0;
        /// <summary>
        /// Indices into node. load, animSet and animUpdate rely on this same mapping, and 10 slots
        /// cover indices 0..9.
        /// </summary>
        private int arm1  = 2,  arm11 = 3;
        private int arm2  = 4,  arm22 = 5;
        private int leg1  = 6,  leg11 = 7;
        private int leg2  = 8,  leg22 = 9;
        
        //--------------------------------------------------------------
        
        public GuyRig() {}
        
        //--------------------------------------------------------------
        
        public void load(GameObject gob)
        {
            // nodes:
            node = new GuyNode[10];
            // head
            node[neck0].gob = gob.transform.Find("Neck0").gameObject;
            // Every named child must exist under the guy. Transform.Find returns null otherwise,
            // and .gameObject throws.
            node[head0].gob = gob.transform.Find("Neck0/Head0").gameObject;
            // upper arms
            node[arm1].gob  = gob.transform.Find("Arm1").gameObject;
            node[arm11].gob = gob.transform.Find("Arm1/Arm11").gameObject;
            node[arm2].gob  = gob.transform.Find("Arm2").gameObject;
            node[arm22].gob = gob.transform.Find("Arm2/Arm22").gameObject;
            // upper legs
            node[leg1].gob  = gob.transform.Find("Leg1").gameObject;
            node[leg11].gob = gob.transform.Find("Leg1/Leg11").gameObject;
            node[leg2].gob  = gob.transform.Find("Leg2").gameObject;
            node[leg22].gob = gob.transform.Find("Leg2/Leg22").gameObject;
        }

        //--------------------------------------------------------------
        // animation by difference quant
        public void animSet(float speed)
        {
            // define values
            float pi  = Mathf.PI;   // 180 degree, left arms + right legs
            // Neck and head get no ax here, so they stay at whatever ax they already hold.
            float hpi = pi/2;       // 90 degree, left legs + right arms
            // The angle accumulates without wrapping, and Sin handles any value.
            float ang = animAngle + speed;
            // y-factor values! 40 is a speed max like jogging,
            // first upper arm, shifted by 180 degree
            node[arm1].ax = 35 * Mathf.Sin(ang + pi) - 12;
            // first lower arm
            node[arm11].ax = 35 * Mathf.Sin(ang - pi*3/8) + 40;
            // second upper arm, opposite to the first one
            node[arm2].ax = 35 * Mathf.Sin(ang) - 12;
            // second lower arm
            node[arm22].ax = 35 * Mathf.Sin(ang - pi*11/8) + 40;
            // first upper leg
            node[leg1].ax = 45 * Mathf.Sin(ang);
            // first lower leg, shifted by 90 degree
            node[leg11].ax = 40 * Mathf.Sin(ang - hpi) -40;
            // second upper leg, opposite to the first one
            node[leg2].ax = 45 * Mathf.Sin(ang + pi);
            // second lower leg, shifted by 90 degree
            node[leg22].ax = 40 * Mathf.Sin(ang + hpi) - 40;

            // Ranges: upper arms -47..23, lower arms 5..75, upper legs ±45, and lower legs -80..0,
            // so the knees only bend one way.
            animAngle = ang;
        }
        //--------------------------------------------------------------
        // animation by blend amplitude to idle pose
        public void animUpdate(float amp)
        {
            // amp 0 puts every joint at 0, which is the idle pose. At ang = π/2 and amp 1, leg1
            // gets -45 degrees.
            for (int i=0; i<node.Length; ++i)
                node[i].gob.transform.localEulerAngles = new Vector3(-node[i].ax*amp, 0, 0);
        }
    }
}
