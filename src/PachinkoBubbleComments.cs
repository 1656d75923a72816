/*
 * Picks a random translated result line for the pachinko bubble from the coins earned: above 270
 * gives high, below 70 low, and 70 through 270 medium, so 150 coins gives a medium line.
 */
using UnityEngine;

public class PachinkoBubbleComments 
{
	public PachinkoBubbleComments ()
	{
	}
	
	
	
	public static string CreateBubbleText(int[] characterClass)
	{
		string output="";
		
		if(GUIPachinko.pachinkoCoinsEarned > 270)
		{
			output = TranslationManager.GetRandomUITranslation("pachinko_result_high");
		}
		else if(GUIPachinko.pachinkoCoinsEarned < 70)
		{
			output = TranslationManager.GetRandomUITranslation("pachinko_result_low");
		}
		else
		{
			output = TranslationManager.GetRandomUITranslation("pachinko_result_medium");
		}
		
		return output;
	}
}
