using System;

/// <summary>
/// The game's clock for saved timestamps (presents, ads, daily missions): UTC, so that a change of
/// the device's time zone does not move them.
/// </summary>
public static class Epoch {

	public static DateTime DateTimeNow()
	{
		return DateTime.UtcNow;
	}
}
