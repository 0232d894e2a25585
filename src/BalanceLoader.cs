/*
 * Provides one lazily found or created BalanceLoader and, when the cloud data event fires, passes
 * the shop_items and vars sheets to ShopManager and VariablesManager.
 */
using UnityEngine;
using Game.Shop;

public class BalanceLoader : MonoBehaviour
{
    static BalanceLoader instance;

    public static BalanceLoader Instance
    {
        get
        {
            // First looks for a loader already in the scene, and only if none exists builds a new
            // GameObject named after the type.
            if (instance == null)
            {
                instance = FindObjectOfType<BalanceLoader>();

                if (instance == null)
                {
                    GameObject go = new GameObject(typeof(BalanceLoader).Name);
                    instance = go.AddComponent<BalanceLoader>();
                }
            }
            return instance;
        }

    }

    void Start()
    {
        Debug.Log("Awake BL");
        // Loading waits for CLOUD_LOADED, and the lambda reads CloudBalanceId when the event
        // fires, not when Start runs.
        EventManager.AddEventListener(EventNames.CLOUD_LOADED, () => { OnBookLoaded(CloudSettings.CloudBalanceId); });
    }


    public void OnBookLoaded(string cloudAdsId)
    {
        // Each sheet is optional; a missing sheet leaves that manager's current data unchanged.
        if (CloudSheetReader.HasSheet(cloudAdsId, "shop_items"))
        {
            ShopManager.Instance.InitItemsBalance( CloudSheetReader.ReadSheet<ItemBalanceSerialized>(cloudAdsId, "shop_items"));
            Debug.Log("Shop items loaded: " + ShopManager.Instance.items.Count);
        }
     
        if (CloudSheetReader.HasSheet(cloudAdsId, "vars"))
        {
            VariablesManager.Instance.SetVariables(CloudSheetReader.ReadSheet<CustomVariables>(cloudAdsId, "vars"));
        }
     
    }
}
