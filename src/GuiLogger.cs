using UnityEngine;

namespace TCar
{
	/// <summary>
	/// Writes each new HUD message to the log, so a run shows what the player read. A line's
	/// text is new when it differs from what was last seen on that line; cleared lines log nothing.
	/// </summary>
	public static class GuiLogger
	{
		static string[] seen;
		
		
		public static void
		init()
		{
			seen = new string[GuiMessager.lines.Length];
			for(int i=0; i<seen.Length; i++) {
				seen[i] = string.Empty;
			}
		}
		
		
		public static void
		updateFrame()
		{
			for(int i=0; i<seen.Length; i++) {
				GuiMessager.Line ln = GuiMessager.lines[i];
				string s = ln.text.text;
				if(s == seen[i])
					continue;
				
				seen[i] = s;
				if(s != string.Empty)
					Debug.Log("HUD " + ln.go.name + ": " + s);
			}
		}
	}
}
