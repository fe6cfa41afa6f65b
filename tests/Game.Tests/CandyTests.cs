using UnityEngine;
using Xunit;

public class CandyTests
{
    [Fact]
    public void FortyCandiesSpillThenEachIsCarriedToTheDepotAndDestroyed()
    {
        Start.Scene(CandyScene.Register, "candy");
        var candies = CandyScene.Watch(20000);
        float step = 5f * 0.02f + 1e-4f;

        Assert.Equal(CandyScene.Candies, candies.Count);
        for (int i = 0; i < CandyScene.Candies; i++)
        {
            CandyScene.Candy c = candies[i];
            // One a frame, at a random place over the table.
            Assert.Equal(0.02f * (i + 1), c.seenAt, 3);
            Assert.InRange(c.spawn.x, 2.8f, 11f);
            Assert.InRange(c.spawn.z, 9.25f, 14f);
            if (i > 0) Assert.NotEqual(candies[i - 1].spawn, c.spawn);
            // Picked up in turn where it lay, moved no faster than the arm (speed 5), gone at the depot.
            if (i > 0) Assert.True(c.goneAt > candies[i - 1].goneAt);
            Assert.InRange(c.maxStep, 0.05f, step);
            Assert.InRange(Vector3.Distance(c.last, CandyScene.DepotPosition), 0f, step);
        }
        Assert.True(GameObject.Find("candy"));
        Assert.Empty(Host.errors);
    }
}
