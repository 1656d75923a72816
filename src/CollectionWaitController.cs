using UnityEngine;

/// <summary>
/// Wait overlay for the collection screen, shown from Awake until something calls SetWait(false).
/// </summary>
public class CollectionWaitController : MonoBehaviour {
    private static CollectionWaitController _instance;
    public static CollectionWaitController Instance {
        //able to be called and do not need to have inspector set
        get {
            if (_instance == null) {
                _instance = GameObject.FindObjectOfType(typeof(CollectionWaitController)) as CollectionWaitController;
            }
            return _instance;
        }
    }

    public GameObject attach;

    void Awake() {
        SetWait(true);
    }

    public void SetWait(bool mode) {
        // attach must be assigned, or both Awake and SetWait fail.
        attach.SetActive(mode);
    }
}
