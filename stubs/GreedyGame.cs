// Stand-in for the GreedyGame ad SDK, which no registry serves: no ad server; the campaign is what the
// start or a test puts in it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GreedyGame.Runtime;

public static class GreedyCampaignLoader
{
    public static bool GreedyOnAvailable;
}

public class GreedyGameAgent
{
    public static readonly GreedyGameAgent Instance = new();
    public readonly Dictionary<string, Texture2D> Campaign = new();
    public readonly Dictionary<GameObject, string> Units = new();
    public string EngagementWindow;

    // Calls back at once with the campaign's texture for the unit, or null where it has none.
    public void registerGameObject(GameObject gameObject, Texture2D defaultTexture, string unitId, Action<string, Texture2D> onAssetLoaded)
    {
        Units[gameObject] = unitId;
        onAssetLoaded(unitId, Campaign.GetValueOrDefault(unitId));
    }

    public void unregisterGameObject(GameObject gameObject) => Units.Remove(gameObject);

    public void showEngagementWindow(string unitId) => EngagementWindow = unitId;
}
