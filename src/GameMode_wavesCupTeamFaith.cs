using UnityEngine;

/// <summary>
/// Team waves cup with faith: at each wave end every team with a survivor gets one fallen
/// teammate back (Control.ResurrectRandom).
/// </summary>
public class GameMode_wavesCupTeamFaith : GameMode_wavesCupTeam
{
	public override void EndWaveCheck()
	{
		base.EndWaveCheck();
		for (int team = 0; team < 2 && Control.Instance.mode == Control.State.gameplay; team++)
		{
			int survivor = Control.Instance.GetRandomActivePlayer(team);
			PlayerIdentifier fallen = survivor == -1 ? null : Control.Instance.ResurrectRandom(survivor);
			if (fallen == null) continue;
			Persistence.SPAWNATTACH.BroadcastMessage("DeletePlayers", fallen.myPlayerNum, SendMessageOptions.DontRequireReceiver);
			GameObject player = CreatePlayers.Instance.SpawnPlayer(fallen.myPlayerNum, fallen.avt, true, CreatePlayers.SpawnMode.resurrect);
			player.SendMessage("EarlyStartGame", SendMessageOptions.DontRequireReceiver);
			player.SendMessage("StartGame", SendMessageOptions.DontRequireReceiver);
		}
	}
}
