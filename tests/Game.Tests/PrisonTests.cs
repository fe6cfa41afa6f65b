using UnityEngine;
using Xunit;
using static Layout;

public class PrisonTests
{
    [Fact]
    public void OpeningIntroAndBriefingLeadToDayTwo()
    {
        Start.Scene(PrisonScene.Register, "prison");
        PrisonScene.OpenToDay2(_ => { });

        Assert.False(GameObject.Find("Front Page"));
        Assert.False(GameObject.Find("Boss Page"));
        Assert.Equal("19XX-1-2", PrisonScene.Find("Date"));
        Assert.Equal("10", PrisonScene.Find("Round"));
        Assert.Equal("Ivan Trivett", PrisonScene.Find("Name"));
        Assert.Equal("Factory worker", PrisonScene.Find("Occupation"));
        Assert.Empty(Host.errors);
    }
}
