/*
 * An empty component whose Start method runs but does nothing.
 */
using UnityEngine;

using PathologicalGames;

public class TestInitCall : MonoBehaviour
{
void Start() {
		
}
}
