/*
 * Runs the shop panel and exposes the last awakened ShopManager as a static instance. Opening the
 * shop shows the saved coin count, and closing it refreshes the LevelManager's coin label if that
 * manager is in the scene. AddCoins updates the stored Coin total and the label, and LoadPrice
 * copies price strings into the text slots.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShopManager : MonoBehaviour {
    public GameObject shopMenu;
    public Text coinText;
    public Text[] listPriceText;

    private static bool ListnersAdded = false;
    private static bool _isInited = false;
    /// <summary>
    /// Awake overwrites this field, so with several ShopManagers the one that woke last is the one
    /// returned.
    /// </summary>
    public static ShopManager instance = null;

    public static ShopManager Instance {
        get { return instance; }
    }

    void Awake() {
        instance = this;
    }

    // Use this for initialization
    void Start () {
    }

    public void ShopClick() {
        shopMenu.SetActive(true);
        coinText.text = string.Empty + PlayerPrefs.GetInt("Coin", 0);
    }

    public void CancelClick() {
        shopMenu.SetActive(false);
        if (FindObjectOfType<LevelManager>()) {
            FindObjectOfType<LevelManager>().LoadCoin();
        }
    }

    /// <summary>
    /// A negative amount subtracts and is saved as is, so the total can go below zero.
    /// </summary>
    public void AddCoins(int coinAdd) {
        int coin = PlayerPrefs.GetInt("Coin", 0);
        coin += coinAdd;
        coinText.text = string.Empty + coin;
        PlayerPrefs.SetInt("Coin", coin);
    }

    public void LoadPrice(List<string> listPrice) {
        // Indexes listPriceText by the price list's position, so it needs at least as many slots
        // as there are prices.
        for (int i = 0; i < listPrice.Count; i++) {
            listPriceText[i].text = string.Empty + listPrice[i];
        }
    }

    public void RateGame() {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.adventuregame");
    }
}
