/*
 * Collects each PachinkoPin found on this object or its children when InitPachinko runs and
 * initialises them. Each Create method then turns one randomly chosen pin into a cart multiplier,
 * super coin, cherry or card, so InitPachinko must run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class PachinkoStory : MonoBehaviour
{
    public List<PachinkoPin> coins;

    private PachinkoPin cur;

    private void InitPachinko()
    {
        coins = new List<PachinkoPin>();
        foreach (Transform child in GetComponentsInChildren<Transform>())
        {
            if (child.GetComponent<PachinkoPin>() != null)
            {
                cur = child.GetComponent<PachinkoPin>();
                coins.Add(cur);
                cur.InitPachinkoCoins();
            }
        }
    }

    public void CreateCartMuliplier()
    {
        // Integer Random.Range excludes the upper bound, so the index falls in 0..Count-1. With an
        // empty list it returns 0, and indexing the list then throws.
        int index = Random.Range(0, coins.Count);
        coins[index].MakeShoppingCart();
    }

    public void CreateRandomSuperCoin()
    {
        // Range(0, 2) yields 0 or 1, so a super coin is made about half the time.
        if (Random.Range(0, 2) != 0)
        {
            int index = Random.Range(0, coins.Count);
            coins[index].MakeSuperCoin();
        }
    }

    public void CreateSuperCoin()
    {
        int index = Random.Range(0, coins.Count);
        coins[index].MakeSuperCoin();
    }

    public void CreateSuperCoinFirst()
    {
        int index = Random.Range(0, coins.Count);
        coins[index].MakeSuperCoin();
    }

    public void CreateCherry()
    {
        int index = Random.Range(0, coins.Count);
        coins[index].MakeCherry();
    }

    public void CreateCard()
    {
        int index = Random.Range(0, coins.Count);
        coins[index].MakeCard();
    }

}
