/*
 * Receives SetInteraction and RefreshButton messages from a card set, toggling the Button on
 * rootGo or writing the price text. Both handlers fetch the Button lazily, since a message can
 * arrive before Start runs.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CardSetBuyButton : MonoBehaviour {

    public GameObject rootGo;
    private Button button;
    public TMP_Text pricing;

    // Use this for initialization
    void Start() {
        button = rootGo.GetComponent<Button>();
    }

    public void SetInteraction(bool mode) {
        if (button == null) {
            button = rootGo.GetComponent<Button>();
        }
        button.interactable = mode;
    }

    public void RefreshButtonConnection() {
    }

    public void RefreshButton(string price) {
        if (button == null) {
            button = rootGo.GetComponent<Button>();
        }
        pricing.text = price;
        RefreshButtonConnection();
    }
}
