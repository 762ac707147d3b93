using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GreedyGame.Runtime;

public class GGCustomRenderer : MonoBehaviour
{

    private MeshRenderer meshRenderer;
    public Texture defaultTexture;
    public string unitId;
    public bool ngui;
	private UITexture uiTexture;
    public bool parent;
	/// <summary>
	/// Scene slots wrap around: Hra 7 to Hra 12 reuse slots 0 to 5, and Hra 13 reuses slot 5.
	/// </summary>
	string[] slotUnitIds = {"float-3325","float-3324","float-3323","float-3322","float-3321","float-3320"};

    /// <summary>
    /// GetFloat returns 0 when the key is absent, so ads show unless the preference is exactly 1.
    /// </summary>
    void Awake()
    {
            //Ads are switched off in the player preferences, keep the unit hidden.
            if (PlayerPrefs.GetFloat ("Reklamy") == 1) {

                // Returning here skips the polling, and Start never runs on an inactive object, so
                // the unit is never registered.
                gameObject.SetActive (false);
                return;
            }
            else {

        // If campaign not started already, deactivate it and the parent (if any), it will be reactivated with campaign start.
        if (!GreedyCampaignLoader.GreedyOnAvailable)
        {
            gameObject.SetActive(false);
            // With parent set, the object must have a parent transform.
            if (parent) {
                transform.parent.gameObject.SetActive(false);
             }
        }

        // Running a check every second until the campaign is started
        InvokeRepeating("Check", 1.0f, 1.0f);

    }
    }

    // Waits until the campaign is started and reactivates the unit in case of positive response
    // If the unit was originally not initially enabled, enable the parent if needed and then the unit.
    IEnumerable GreedyOnAvailable()
    {
        while (!GreedyCampaignLoader.GreedyOnAvailable)
        {
            yield return null;
        }
        gameObject.SetActive(true);
        if (parent) {
            transform.parent.gameObject.SetActive(true);
        }
        yield break;
    }

    // Method for checking the campaign start
    // If the unit was originally not initially enabled, enable the parent if needed and then the unit. Also, cancel the repeating Check method.
    private void Check()
    {
        if (GreedyCampaignLoader.GreedyOnAvailable)
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
                if (parent)
                {
                    transform.parent.gameObject.SetActive(true);
                }
                // Polling stops only when this call reactivates the unit; a unit already active at
                // campaign start keeps polling every second.
                CancelInvoke("Check");

            }
        }
    }



    // Start is called before the first frame update
    void Start()
    {
        
        // If unit name starts with float, use dynamic ad switching
        if (unitId.StartsWith("float"))
        {
			// A scene outside this list keeps the unitId set in the inspector.
			if (SceneManager.GetActiveScene().name == "Hra") {
				unitId = slotUnitIds [0];
			} else if (SceneManager.GetActiveScene().name == "Hra 2") {
				unitId = slotUnitIds [1];
			}else if (SceneManager.GetActiveScene().name == "Hra 3") {
				unitId = slotUnitIds [2];
			}else if (SceneManager.GetActiveScene().name == "Hra 4") {
				unitId = slotUnitIds [3];
			}else if (SceneManager.GetActiveScene().name == "Hra 5") {
				unitId = slotUnitIds [4];
			}else if (SceneManager.GetActiveScene().name == "Hra 6") {
				unitId = slotUnitIds [5];
			}else if (SceneManager.GetActiveScene().name == "Hra 7") {
				unitId = slotUnitIds [0];
			}else if (SceneManager.GetActiveScene().name == "Hra 8") {
				unitId = slotUnitIds [1];
			}else if (SceneManager.GetActiveScene().name == "Hra 9") {
				unitId = slotUnitIds [2];
			}else if (SceneManager.GetActiveScene().name == "Hra 10") {
				unitId = slotUnitIds [3];
			}else if (SceneManager.GetActiveScene().name == "Hra 11") {
				unitId = slotUnitIds [4];
			}else if (SceneManager.GetActiveScene().name == "Hra 12") {
				unitId = slotUnitIds [5];
			}else if (SceneManager.GetActiveScene().name == "Hra 13") {
				unitId = slotUnitIds [5];
			}
        }

        // Registration runs after the scene slot is chosen, so GreedyGame receives the final
        // unitId.
        changeAd();
    }

    /// <summary>
    /// The `as` cast passes null when defaultTexture is not a Texture2D.
    /// </summary>
    private void changeAd()
    {
        //Registration or Updation of a unit with GreedyGame
        GreedyGameAgent.Instance.registerGameObject(gameObject, this.defaultTexture as Texture2D, this.unitId, (unitId, brandedTexture) =>
        {
            //Delegate function for asset loading for this unit
            if (brandedTexture != null)
            {
                // With ngui set the object needs a UITexture; otherwise it needs a MeshRenderer.
                if (ngui)
                {
                    uiTexture = GetComponent<UITexture>();
                    uiTexture.mainTexture = brandedTexture;
                }
                else
                {
                    meshRenderer = GetComponent<MeshRenderer>();
                    // Reading material gives this renderer its own material copy, so objects
                    // sharing the material keep their texture.
                    meshRenderer.material.mainTexture = brandedTexture;
                }
            }
            // In case of no ad available, the ad will be reverted to the default texture
            else
            {
                if (ngui)
                {
                    uiTexture = GetComponent<UITexture>();
                    uiTexture.mainTexture = defaultTexture;
                }
                else
                {
                    meshRenderer = GetComponent<MeshRenderer>();
                    meshRenderer.material.mainTexture = defaultTexture;
                }
            }

        });
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void akce()
    {
        //Opens the engagement window for this unit
        GreedyGameAgent.Instance.showEngagementWindow(unitId);
    }

    void OnDestroy()
    {
        //Unregistration of a unit with GreedyGame
        GreedyGameAgent.Instance.unregisterGameObject(gameObject);
    }
}
