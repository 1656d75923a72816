/// <summary>
/// Debug switches, all off in the game. Only a test's own code may turn one on.
/// </summary>
public static class CHEATER {

	/// <summary>Hides reward and buy buttons and bubbles for screenshots.</summary>
	public static bool HIDEFORCAPTURE = false;
	/// <summary>Clicking a collection card unlocks or removes it.</summary>
	public static bool CARDUNLOCK = false;
	/// <summary>Purchases report success without the store.</summary>
	public static bool IAPOVERRIDE = false;
}
