using UnityEngine;

namespace TCar
{
	// The value is the index in GuiMessager.lines. Line 1, between header and footers, has no
	// area of its own.
	public enum GTextArea
	{
		Header	= 0,
		Footer1	= 2,
		Footer2	= 3
	}
	
	
	/// <summary>
	/// HUD text lines: the children of SceneDynamic/Cameras/GuiCam/Messages in order, each with a
	/// TextMesh. setText shows a text for some seconds, updateFrame clears it when they ran out.
	/// </summary>
	public static class GuiMessager
	{
		public class Line
		{
			public GameObject	go;
			public TextMesh		text;
			public float		time;		// seconds left; negative keeps the text
		}
		
		public static Line[] lines;
		
		
		public static void
		init()
		{
			Transform tf = GameObject.Find("SceneDynamic/Cameras/GuiCam/Messages").transform;
			lines = new Line[tf.childCount];
			
			for(int i=0; i<lines.Length; i++) {
				Line ln = new Line();
				ln.go = tf.GetChild(i).gameObject;
				ln.text = ln.go.GetComponent<TextMesh>();
				ln.text.text = string.Empty;
				ln.time = -1f;
				lines[i] = ln;
			}
		}
		
		
		// A negative time keeps the text until the next setText on that area.
		public static void
		setText(GTextArea area, float seconds, string text)
		{
			Line ln = lines[(int)area];
			ln.text.text = text;
			ln.time = seconds;
		}
		
		
		public static void
		updateFrame()
		{
			foreach(Line ln in lines) {
				if(ln.time < 0f)
					continue;
				
				ln.time -= Timing.dtime;
				if(ln.time <= 0f) {
					ln.text.text = string.Empty;
					ln.time = -1f;
				}
			}
		}
	}
}
