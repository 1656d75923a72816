/*
 * Chooses the speech bubble line for a revealed character from the class index in
 * characterClass[0].
 */
using MysterySquiggle;
using UnityEngine;

public class RevealBubbleComments
{
    public static string CreateBubbleText(int[] characterClass)
    {
        string bubbleText;

        var classId = characterClass[0];
        
        if (CharacterClassData.characterClasses[classId].type == CharacterClassDataSet.CharacterClassType.skills
        || CharacterClassData.characterClasses[classId].alwaysUseClassComment       
        )
        {
            // Class 3 looks up class3_comment. An empty result, or one equal to the tag itself,
            // falls back to the generic reveal line.
            var tag = "class" + classId + "_comment";
                
            bubbleText = TranslationManager.GetRandomCharacterTranslation(tag);

            if (bubbleText == string.Empty || bubbleText == tag)
            {
                bubbleText = TranslationManager.GetRandomCharacterTranslation("class_comment_genericReveal");
            }
        }
        else
        {
                bubbleText = TranslationManager.GetRandomCharacterTranslation("class_comment_genericReveal");
        }

        return bubbleText;
    }


}
