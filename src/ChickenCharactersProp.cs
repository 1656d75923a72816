/*
 * Spawns a pooled prop that shows one randomly picked character model and reports hits on it as a
 * collection for the player who hit it. Its prop type follows the chosen model.
 */
using UnityEngine;

public class ChickenCharactersProp : ObjectsClass
{
    public GameObject[] characters;

    int currentCharacter;

    public override void OnSpawned()
    {
        base.OnSpawned();

        currentCharacter = UnityEngine.Random.Range(0, characters.Length);

        // Offsets from chicken_c by the chosen index, e.g. index 2 gives chicken_c + 2, so the
        // enum values after chicken_c must follow the characters array order.
        this.myPropType = (PoolHelper.Prop)((int)PoolHelper.Prop.chicken_c + currentCharacter);

        for (int i = 0; i < characters.Length; i++)
            characters[i].SetActive(false);

        characters[currentCharacter].SetActive(true);
    }

    public override void InitPooling()
    {
        base.InitPooling();
    }

    public override void PostBeenHit(Collider col)
    {

        if (lastCollider != null)
        {
            hitPlayerID = col.gameObject.GetComponent<PlayerIdentifier>();
            hitPlayer = hitPlayerID.myPlayerNum;
            CollectionManager.Instance.RegisterCollection(this.myPropType, hitPlayerID.avt[0], hitPlayer);
            lastCollider = null;
            hitPlayerID.PropHit(this.myPropType);
        }

        // Pushes the prop mostly backward on x (-2 to -0.5) with a small random z drift, scaled by
        // 1000.
        myforce = new Vector3(GRND.Range(-2f, -0.5f), 0, GRND.Range(-0.5f, 0.5f));
        rb.AddForceAtPosition(myforce * 1000, transform.position);
        SoundManager.Instance.BeatPlay("sfx_sounds_fanfare3");
        SoundManager.Instance.BeatPlay("stunt2");
    }
}
