/*
 * Keeps the single pot shown in the scene's PotContainer in step with the saved selection. Awake
 * builds a key-to-prefab map from PotData. SetPot replaces the container's first child with a new
 * instance, saves the key and publishes the pot's food color through GameContext.
 */
using UnityEngine;
using System.Collections.Generic;

public class PotManager : HESingleton<PotManager>
{
    private Transform m_PotContainer;

    PotTheme[] potThemes;
    private Dictionary<string, GameObject> PotKeyPrefab = new Dictionary<string, GameObject>();

    /// <summary>
    /// This runs in Awake, so the map exists before GameManager.Start calls LoadPot.
    /// </summary>
    private void Awake()
    {
        m_PotContainer = GameObject.Find("PotContainer").transform;
        potThemes = HESingleton<PotData>.Instance.pots;

        InitPots();
    }

    public void SetPot(string potkey)
    {
        if (PotKeyPrefab.ContainsKey(potkey))
        {
            // Destroy takes effect at the end of the frame, so the old pot is still a child until
            // then.
            Destroy(m_PotContainer.GetChild(0).gameObject);

            GameObject pot = PotKeyPrefab[potkey];
            GameObject potInstance = Instantiate(pot, Vector3.zero, Quaternion.identity) as GameObject;
            potInstance.transform.SetParent(m_PotContainer);
            potInstance.transform.localScale = Vector3.one;

            HESingleton<GameDataManager>.Instance.SetSelectedPotKey(potkey);
            SetFoodToPotColor(potkey);
        }
        else
        {
            Debug.LogError("unkonwn pot key");
        }
    }

    private void InitPots()
    {
        foreach (PotTheme potTheme in potThemes)
        {
            // Dictionary.Add throws on a repeated key, so pot keys must be unique.
            PotKeyPrefab.Add(potTheme.key, potTheme.prefab);
        }
    }

    public void LoadPot()
    {
        string potkey = HESingleton<GameDataManager>.Instance.GetSelectedPotKey();
        SetPot(potkey);
    }

    public void RandomSetPot()
    {
        // Random.Range with int arguments excludes the upper bound, so any index from 0 to
        // Length-1 can be picked, including the current pot.
        string potKey = potThemes[Random.Range(0, potThemes.Length)].key;
        SetPot(potKey);
    }

    private void SetFoodToPotColor(string potKey)
    {
        foreach (PotTheme potTheme in potThemes)
        {
            if (potTheme.key == potKey)
            {
                GameContext.CurrentFoodPotColor = potTheme.foodColorToPot;
            }
        }
    }

}
