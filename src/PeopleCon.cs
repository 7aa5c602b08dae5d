using UnityEngine;

//------------------------------------------------------------------------------

namespace TCar
{
    /// <summary>
    /// Dresses the guys and makes their goal pointers. The head, body and eye textures are texture
    /// files loaded at run time by the picked name.
    /// </summary>
    public static class PeopleCon
    {
        public static int heads = 4;
        public static int bodies = 4;
        public static int eyes = 3;

        //--------------------------------------------------------------
        // head on Neck0/Head0, eyes on Neck0/Head0/Eyes, body on the guy itself
        public static GuyControl Load(GuyControl guy)
        {
            Transform t = guy.transform;
            t.Find("Neck0/Head0").GetComponent<Renderer>().material.mainTexture = texture("Head", heads);
            t.Find("Neck0/Head0/Eyes").GetComponent<Renderer>().material.mainTexture = texture("Eyes", eyes);
            t.GetComponent<Renderer>().material.mainTexture = texture("Body", bodies);
            return guy;
        }

        //--------------------------------------------------------------

        public static GameObject newPointer(int i, Transform goals)
        {
            GameObject p = new GameObject("Pointer" + i.ToString("00"));
            p.transform.parent = goals;
            p.transform.position = goals.position;
            return p;
        }

        //--------------------------------------------------------------
        // picks one of count files at random, e.g. "Head03"
        private static Texture2D texture(string kind, int count)
        {
            return Resources.Load<Texture2D>(kind + Random.Range(1, count + 1).ToString("00"));
        }
    }
}
