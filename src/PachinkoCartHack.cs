/*
 * Declares a MonoBehaviour with one private Rigidbody field and no methods.
 */
using DG.Tweening;

public class PachinkoCartHack : UnityEngine.MonoBehaviour
{
    UnityEngine.Rigidbody rb;
}
