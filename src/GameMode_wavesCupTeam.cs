/// <summary>
/// Team waves cup: the speed-up cup without the waves carried over from the last round.
/// </summary>
public class GameMode_wavesCupTeam : GameMode_wavesCupTeamSpeedUp
{
	public override void StartGame()
	{
		deathWaveSpeed = 0;
		base.StartGame();
	}
}
