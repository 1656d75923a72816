/*
 * Flips a SpriteRenderer between its starting sprite and spriteB on a random period of 1.1 to 2.1
 * seconds. About half the instances start on spriteB, so copies fall out of step.
 */
using UnityEngine;

public class SpriteSwap : MonoBehaviour
{
    float wait = 1.0f;
    float waitCount;
    public Sprite spriteA;
    public Sprite spriteB;
    SpriteRenderer renderer;
    bool first = true;

    void Awake()
    {
        wait = UnityEngine.Random.Range(1.1f, 2.1f);
        renderer = GetComponent<SpriteRenderer>();
        // spriteA is always replaced by the sprite the renderer holds at Awake.
        spriteA = renderer.sprite;
        // The integer Random.Range(0, 2) gives 0 or 1, so there is a 50% chance of starting on
        // spriteB.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            Swap();
        }
    }

    private void Swap()
    {
        first = !first;

        if (first)
        {
            renderer.sprite = spriteA;
        }
        else
        {
            renderer.sprite = spriteB;
        }
    }

    void Update()
    {
        waitCount += Time.deltaTime;
        if (waitCount >= wait)
        {
            // Subtracting keeps the leftover time: with wait 1.5 and waitCount 1.52, the next
            // interval starts at 0.02.
            waitCount -= wait;
            Swap();
        }
    }
}
