using UnityEngine;

namespace TCar
{
	public class ScoringControl : MonoBehaviour
	{
		public GuiController guiCon;
		
		
		// The score shows in the TextMesh of the HUD score item.
		public void
		start()
		{
			Scoring.score = 0;
			Scoring.text = guiCon.items.score.GetComponent<TextMesh>();
		}
	}
}
