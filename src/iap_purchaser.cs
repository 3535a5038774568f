/*
 * Sells in-app products. Each public P_ method hands one product id and a grant to purchase.
 * Purchase asks Billing.Store.Purchase to buy the product. Only when the callback reports paid
 * does it run the grant and then save PlayerPrefs. Grants add to the gems or cash keys, set the
 * LockCar7 key, or call LevelSelection.instance's unlock callbacks.
 */
using UnityEngine;

/// <summary>
/// Asks the store for each in-app product. Nothing is granted unless the store answers paid.
/// </summary>
public class iap_purchaser : MonoBehaviour
{
    public static iap_purchaser instance;

    void Awake()
    {
        instance = this;
    }

    void purchase(string productId, System.Action onPaid)
    {
        Billing.Store.Purchase(productId, paid =>
        {
            if (paid)
            {
                Debug.Log("Purchase done: " + productId);
                onPaid();
                // The grant runs first and the save follows, so the new value reaches disk as soon
                // as the store confirms.
                PlayerPrefs.Save();
            }
            else
            {
                Debug.Log("Purchase not done: " + productId);
            }
        });
    }

    public void P_removeads()
    {
        purchase("removeads", () => PlayerPrefs.SetInt("Removeads", 1));
    }

    public void P_gempackone()
    {
        // Read, add, write: a missing key reads as 0, so gems at 20 become 70, and a player with
        // none gets 50.
        purchase("gempackone", () => PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 50));
    }

    public void P_gempacktwo()
    {
        purchase("gempacktwo", () => PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 150));
    }

    public void P_coinpackone()
    {
        purchase("coinpackone", () => PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 5000));
    }

    public void P_coinpacktwo()
    {
        purchase("coinpacktwo", () => PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 15000));
    }

    public void P_coinsoffer()
    {
        purchase("coinsoffer", () => PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 25000));
    }

    public void P_madtruck()
    {
        purchase("madtruck", () => PlayerPrefs.SetInt("LockCar7", 0));
    }

    public void P_gemsoffer()
    {
        purchase("gemsoffer", () => PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 250));
    }

    public void P_unlockalllevels()
    {
        purchase("unlockalllevels", () => LevelSelection.instance.unlockAllLevels_Callback());
    }

    public void P_unlockallcars()
    {
        purchase("unlockallcars", () => LevelSelection.instance.unlocAllCars_Callback());
    }

    public void P_unlockallgame()
    {
        purchase("unlockallgame", () => LevelSelection.instance.unlockAllGame_Callback());
    }
}
