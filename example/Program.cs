// The start: plays the Unity engine's part for GGCustomRenderer through the stand-ins in stubs/.
using System;
using GreedyGame.Runtime;
using UnityEngine;
using UnityEngine.SceneManagement;

// Drives GGCustomRenderer from a console program. It picks the scene from the first argument, or
// "Hra 8" when none is given, and can store a "Reklamy" value from the second argument. It builds
// a Billboard with a child Plane that carries a mesh renderer unit, and a separate Banner that
// carries an NGUI unit. It then plays five one-second frames, with the campaign arriving at second
// 2, and prints object activity, the textures shown, the tap result and the registrations left
// after leaving the scene.
SceneManager.LoadScene(args.Length > 0 ? args[0] : "Hra 8");
if (args.Length > 1)
{
    // float.Parse reads the text with the current culture and throws on text that is not a number.
    PlayerPrefs.SetFloat("Reklamy", float.Parse(args[1]));
}

var billboard = new GameObject("Billboard");
var plane = new GameObject("Plane");
plane.transform.parent = billboard.transform;
var planeRenderer = plane.AddComponent<MeshRenderer>();
var planeUnit = plane.AddComponent<GGCustomRenderer>();
planeUnit.unitId = "float";
planeUnit.parent = true;
planeUnit.defaultTexture = new Texture2D { name = "default" };
var banner = new GameObject("Banner");
var bannerTexture = banner.AddComponent<UITexture>();
var bannerUnit = banner.AddComponent<GGCustomRenderer>();
bannerUnit.unitId = "banner";
bannerUnit.ngui = true;
bannerUnit.defaultTexture = new Texture2D { name = "banner default" };

var agent = GreedyGameAgent.Instance;
for (var second = 0; second <= 4; second++)
{
    if (second == 2)
    {
        // The inclusive range gives six keys, "float-3320" through "float-3325".
        for (var slot = 3320; slot <= 3325; slot++)
        {
            agent.Campaign["float-" + slot] = new Texture2D { name = "branded float-" + slot };
        }
        GreedyCampaignLoader.GreedyOnAvailable = true;
        Console.WriteLine("Campaign in");
    }
    // Each call advances the shared clock by one second, so the loop spans seconds 0 to 4. Awake
    // and Start run in the first call.
    PlayerLoop.Frame(1);
    Console.WriteLine($"{second}s: Billboard {billboard.activeSelf}, Plane {plane.activeSelf}, Banner {banner.activeSelf}");
}
Console.WriteLine($"Plane {planeUnit.unitId}: {planeRenderer.material.mainTexture?.name ?? "none"}");
Console.WriteLine($"Banner {bannerUnit.unitId}: {bannerTexture.mainTexture?.name ?? "none"}");
planeUnit.akce();
Console.WriteLine("Window: " + agent.EngagementWindow);
// In the stub, loading a scene destroys every object at once and sends OnDestroy to awoken
// behaviours before the count below is read.
SceneManager.LoadScene("Menu");
Console.WriteLine("Registered: " + agent.Units.Count);
