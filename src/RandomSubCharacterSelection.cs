using UnityEngine;

/// <summary>
/// A part of card avatars that CardAvatar keeps a reference to; no code uses a member of it.
/// </summary>
public class RandomSubCharacterSelection : MonoBehaviour {
}
