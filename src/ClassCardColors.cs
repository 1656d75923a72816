/*
 * Scene singleton holding colour overrides indexed by class. CheckOverrideColors walks this array
 * alongside the class list, pushes each non-black entry into CharacterClassData, and fills black
 * entries with the class's current card colour.
 */
using UnityEngine;

public class ClassCardColors : MonoBehaviour {

    public MaterialProvider.AVATARGROUPS nameHelper;
    public Color[] classCardColor = new Color[22];

    private static ClassCardColors _instance;
    public static ClassCardColors Instance {
        get {
            if (_instance == null) {
                _instance = GameObject.FindObjectOfType(typeof(ClassCardColors)) as ClassCardColors;
            }
            return _instance;
        }
    }

    public void CheckOverrideColors() {
        for (int a = 0; a < classCardColor.Length; a++) {
            if (CharacterClassData.characterClasses.Count - 1 < a) {
                return;
            }
            if (Instance.classCardColor.Length - 1 < a) {
                return;
            }

            Color custom = Instance.classCardColor[a];


            // Black means "no override" whatever the alpha: (0, 0, 0, 1) copies the class colour
            // in, while (0.2, 0, 0, 1) overrides it.
            if (custom.r + custom.g + custom.b > 0) {
                CharacterClassData.Instance.OverrideColor(a, custom);
                CharacterClassData.Instance.OverrideClassColor(a, custom);
            } else {
                Instance.classCardColor[a] = CharacterClassData.characterClasses[a].cardColor;
            }
        }
    }
}
