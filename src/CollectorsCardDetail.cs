using PathologicalGames;

/// <summary>
/// The big card of the detail panel, spawned from the "Assets" pool by CardDetailMain and given
/// back to it by Despawn.
/// </summary>
public class CollectorsCardDetail : CollectorsCard
{
	public void Despawn()
	{
		if (PoolManager.Pools["Assets"].IsSpawned(transform))
		{
			PoolManager.Pools["Assets"].Despawn(transform);
		}
	}
}
