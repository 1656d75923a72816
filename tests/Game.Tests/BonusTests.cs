/*
 * Runs one bonus scenario frame by frame. The bonus spins without growing, turns kinematic once
 * the moving player reaches it, and is then destroyed within a set number of frames.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BonusTests : Host
	{
		[Fact]
		public void SpinsThenGrowsAndIsDestroyedOnceAPlayerHitsIt()
		{
			var bonus = new GameObject("Bonus");
			bonus.AddComponent<Rigidbody>().useGravity = false;
			bonus.AddComponent<BoxCollider>();
			bonus.AddComponent<global::Bonus>();
			var player = new GameObject("Player") { tag = "Player" };
			player.transform.position = new Vector3(0, 0, -5);
			player.AddComponent<Rigidbody>().useGravity = false;
			player.AddComponent<BoxCollider>();

			EngineHost.Frames(3);
			Assert.Equal(6, bonus.transform.localEulerAngles.y, 1);
			Assert.Equal(1, bonus.transform.localScale.x, 3);

			player.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
			int frames = 0;
			while (!bonus.GetComponent<Rigidbody>().isKinematic && frames++ < 60) EngineHost.Frames(1);
			Assert.True(frames < 60, "the player never hit the bonus");

			int grown = 0;
			// The null test relies on Unity's rule that a destroyed object compares equal to null.
			while (bonus != null && grown < 30) { EngineHost.Frames(1); grown++; }
			Assert.True(bonus == null, "the bonus was not destroyed");
			Assert.InRange(grown, 17, 20);
		}
	}
}
