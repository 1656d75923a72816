/*
 * Caches its text component in Awake. GameStart writes the translated record label, a space, and
 * Control's checkHighScore value.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class GUIHighscore : MonoBehaviour
{
    private TextMeshProUGUI textType;
    void Awake()
    {
        textType = this.GetComponent<TextMeshProUGUI>();
    }

    void GameStart()
    {
        textType.text = TranslationManager.GetUITranslation("generic_record") + " " + Control.Instance.checkHighScore;
    }
}
