using GreedyGame.Runtime;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class: the stand-ins hold static state, so the tests must not run in parallel.
public class GGCustomRendererTests
{
    static GreedyGameAgent Agent => GreedyGameAgent.Instance;

    public GGCustomRendererTests()
    {
        // Destroying the previous test's objects takes them out of GameObject.All, so their
        // behaviours no longer run in later frames.
        SceneManager.LoadScene("Menu");
        PlayerPrefs.SetFloat("Reklamy", 0);
        Agent.Campaign.Clear();
        GreedyCampaignLoader.GreedyOnAvailable = false;
    }

    static GGCustomRenderer Unit(string unitId, bool ngui = false)
    {
        var gameObject = new GameObject(unitId);
        gameObject.AddComponent<MeshRenderer>();
        // Adding both a MeshRenderer and a UITexture lets the same helper serve tests with ngui
        // set to true or false.
        gameObject.AddComponent<UITexture>();
        var unit = gameObject.AddComponent<GGCustomRenderer>();
        unit.unitId = unitId;
        unit.ngui = ngui;
        unit.defaultTexture = new Texture2D();
        return unit;
    }

    static void Frames(int count)
    {
        for (var frame = 0; frame < count; frame++)
        {
            PlayerLoop.Frame(1);
        }
    }

    [Fact]
    public void AdsSwitchedOffKeepTheUnitHiddenAndUnregistered()
    {
        PlayerPrefs.SetFloat("Reklamy", 1);
        var unit = Unit("banner");
        // The first frame runs while the campaign is still unavailable. The campaign arrives only
        // before the last three frames.
        Frames(1);
        GreedyCampaignLoader.GreedyOnAvailable = true;
        Frames(3);
        Assert.False(unit.gameObject.activeSelf);
        Assert.Empty(Agent.Units);
    }

    [Fact]
    public void UnitWaitsHiddenWithItsParentUntilTheCampaignIsIn()
    {
        var holder = new GameObject("Holder");
        var unit = Unit("banner");
        unit.transform.parent = holder.transform;
        unit.parent = true;
        // Two frames without a campaign are expected to leave both the unit and its holder hidden,
        // with no registration.
        Frames(2);
        Assert.False(unit.gameObject.activeSelf || holder.activeSelf);
        Assert.Empty(Agent.Units);
        GreedyCampaignLoader.GreedyOnAvailable = true;
        Frames(3);
        Assert.True(unit.gameObject.activeSelf && holder.activeSelf);
        Assert.Equal("banner", Agent.Units[unit.gameObject]);
    }

    [Theory]
    [InlineData("Hra 2", "float", "float-3324")]
    [InlineData("Hra 13", "float", "float-3320")]
    [InlineData("Menu", "float", "float")]
    [InlineData("Hra 2", "banner", "banner")]
    public void UnitTakesTheSlotOfItsScene(string scene, string unitId, string registeredId)
    {
        // Worked cases: "float" in "Hra 2" registers as "float-3324", in "Hra 13" as "float-3320",
        // and in "Menu" stays "float". "banner" is unchanged in "Hra 2".
        SceneManager.LoadScene(scene);
        GreedyCampaignLoader.GreedyOnAvailable = true;
        var unit = Unit(unitId);
        Frames(1);
        Assert.Equal(registeredId, Agent.Units[unit.gameObject]);
    }

    [Fact]
    public void UnitsShowTheBrandedTextureOrTheirDefault()
    {
        // The chained assignment stores the texture in the campaign and keeps the same reference
        // for Assert.Same.
        var branded = Agent.Campaign["plane"] = new Texture2D();
        GreedyCampaignLoader.GreedyOnAvailable = true;
        var plane = Unit("plane");
        var banner = Unit("banner", ngui: true);
        Frames(1);
        Assert.Same(branded, plane.GetComponent<MeshRenderer>().material.mainTexture);
        // "banner" has no campaign entry, so the stub agent calls back with null, and the default
        // texture is expected instead.
        Assert.Same(banner.defaultTexture, banner.GetComponent<UITexture>().mainTexture);
    }

    [Fact]
    public void TapOpensTheEngagementWindowForTheFinalUnitId()
    {
        SceneManager.LoadScene("Hra 5");
        GreedyCampaignLoader.GreedyOnAvailable = true;
        var unit = Unit("float");
        Frames(1);
        unit.akce();
        // "Hra 5" is expected to map "float" to slot "float-3321".
        Assert.Equal("float-3321", Agent.EngagementWindow);
    }

    [Fact]
    public void LeavingTheSceneUnregistersTheUnit()
    {
        GreedyCampaignLoader.GreedyOnAvailable = true;
        var unit = Unit("banner");
        Frames(1);
        Assert.True(Agent.Units.ContainsKey(unit.gameObject));
        // The stub destroys objects synchronously, so registrations are expected to be gone
        // without running another frame.
        SceneManager.LoadScene("Menu");
        Assert.Empty(Agent.Units);
    }
}
