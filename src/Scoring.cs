using UnityEngine;

namespace TCar
{
	// Where a prize was won.
	public enum PrizeSpace
	{
		InWorld
	}
	
	
	/// <summary>
	/// The player's score, shown on the HUD score item (GuiController.items.score).
	/// </summary>
	public static class Scoring
	{
		public static int		score;
		public static TextMesh	text;		// set by ScoringControl.start
		
		
		// space and at say where the prize was won; the points add to the score.
		public static void
		awardPrize(PrizeSpace space, GameObject at, int points)
		{
			score += points;
		}
		
		
		public static void
		updateFrame()
		{
			text.text = score.ToString();
		}
	}
}
