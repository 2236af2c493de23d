/*
 * Holds the pot themes and derives whether each is unlocked: a pot is unlocked when every food it
 * lists is unlocked in FoodData. A pot is new while unlocked but absent from the visited list in
 * LocalDataManager. m_NewPots is an in-memory pending list, filled by CheckNewPot or AddNewPot,
 * that ClearNewPots writes into the visited list.
 */
using UnityEngine;
using System.Collections.Generic;

public class PotData : HESingleton<PotData> {
	[SerializeField]
    private PotTheme[] m_Pots;

    //当前新加的锅
    List<string> m_NewPots = null;

    public PotTheme[] pots {
    	get { return m_Pots; }
    	set { m_Pots = value; }
    }

    /// <summary>
    /// A null theme is locked. A theme with an empty food list has nothing to fail and counts as
    /// unlocked.
    /// </summary>
    public bool IsUnlock(PotTheme potTheme) {
        if (potTheme == null) {
            return false;
        }

    	FoodData foodData = GameDataManager.Instance.foodData;
        foreach (string foodKey in potTheme.foods) {
    		if (foodData.IsUnlock(foodKey) == false) {
				return false;
        	}
        }
        return true;
    }
	
	public bool IsUnlock(string potKey) {
        PotTheme potTheme = GetPot(potKey);
        return IsUnlock(potTheme);
	}
	
	public int GetUnlockCout() {
        int count = 0;
        foreach (PotTheme pot in pots) {
            if (IsUnlock(pot)) {
                count++;
            }
        }
        return count;
	}

	/// <summary>
	/// Linear search returning the first key match, or null, which the string IsUnlock overload
	/// turns into false.
	/// </summary>
	public PotTheme GetPot(string potKey) {
		foreach (PotTheme pt in m_Pots) {
			if (pt.key == potKey) {
				return pt;
			}
		}
		return null;
	}

	/// <summary>
	/// Read-modify-write of the stored list, saved only when the key was actually added.
	/// </summary>
	public void AddVisitedPot(string potKey) {
		List<string> potList = LocalDataManager.Instance.GetVisitedPotList();
		if (potList.Contains(potKey) == false) {
			potList.Add(potKey);
			LocalDataManager.Instance.SetVisitedPotList(potList);
		}
	}

	public bool IsNew(string potKey) {
		List<string> potList = LocalDataManager.Instance.GetVisitedPotList();
		return (potList.Contains(potKey) == false);
    }

    /// <summary>
    /// Allows duplicates; ClearNewPots skips keys already visited, so they are stored once.
    /// </summary>
    public void AddNewPot(string potKey) {
        if (m_NewPots == null) {
            m_NewPots = new List<string>();
        }
        m_NewPots.Add(potKey);
    }

    /// <summary>
    /// Moves pending keys into the visited list, writes storage only if something changed, and
    /// empties the pending list.
    /// </summary>
    public void ClearNewPots() {
        if (m_NewPots != null && m_NewPots.Count > 0) {
            List<string> visitedPotList = LocalDataManager.Instance.GetVisitedPotList();
            bool bListChanged = false;
            foreach (var potKey in m_NewPots) {
                if (visitedPotList.Contains(potKey) == false) {
                    visitedPotList.Add(potKey);
                    bListChanged = true;
                }
            }
            if (bListChanged) {
                LocalDataManager.Instance.SetVisitedPotList(visitedPotList);
            }
            m_NewPots.Clear();
        }
    }

    /// <summary>
    /// Replaces the pending list, discarding any keys added earlier by AddNewPot.
    /// </summary>
    public bool CheckNewPot() {
        m_NewPots = new List<string>();
        var bHaveNew = false;
        foreach (PotTheme pot in pots) {
            if (IsUnlock(pot) && IsNew(pot.key)) {
                bHaveNew = true;
                m_NewPots.Add(pot.key);
            }
        }
        return bHaveNew;
    }

    public bool HaveNewPot() {
        return (m_NewPots != null && m_NewPots.Count > 0);
    }
}
