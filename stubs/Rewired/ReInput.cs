// Stand-in for Rewired: every player answers from the engine's input (UnityEngine.Input).
using System.Collections.Generic;

namespace Rewired
{
	public static class ReInput
	{
		public static readonly PlayerHelper players = new PlayerHelper();

		public sealed class PlayerHelper
		{
			readonly Dictionary<int, Player> byId = new Dictionary<int, Player>();

			public Player GetPlayer(int playerId)
			{
				Player p;
				if (!byId.TryGetValue(playerId, out p)) byId[playerId] = p = new Player { id = playerId };
				return p;
			}
		}
	}

	public class Player
	{
		public int id;

		/// <summary>
		/// Every player reads the same Unity Input Manager buttons by name, so the player id makes
		/// no difference here. Rewired maps actions per player, and Unity's Input.GetButton throws
		/// for a name the Input Manager does not define.
		/// </summary>
		public bool GetButton(string actionName) { return UnityEngine.Input.GetButton(actionName); }
		public bool GetButtonDown(string actionName) { return UnityEngine.Input.GetButtonDown(actionName); }
	}
}
