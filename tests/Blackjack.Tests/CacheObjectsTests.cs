/*
 * Checks that a recycled object is deactivated and held by the pool, then returned active by the
 * next InstantiateObject call.
 */
using UnityEngine;
using Xunit;

public class CacheObjectsTests
{
    [Fact]
    public void RecycledObjectComesBackActive()
    {
        GameObject holder = new GameObject("Pool");
        CacheObjects pool = holder.AddComponent<CacheObjects>();
        pool.Prefab = new GameObject("Card");
        GameObject card = pool.InstantiateObject(new Vector3(1f, 2f, 3f), Quaternion.identity);

        pool.Recycle(card);
        Assert.False(card.activeSelf);
        Assert.Equal(1, pool.Count);

        // The held object is reused, not a new one made, so it leaves the pool unparented at the
        // new position and Count falls to 0.
        Assert.Same(card, pool.InstantiateObject(new Vector3(4f, 5f, 6f), Quaternion.identity));
        Assert.True(card.activeSelf);
        Assert.Null(card.transform.parent);
        Assert.Equal(4f, card.transform.position.x);
        Assert.Equal(0, pool.Count);
    }
}
