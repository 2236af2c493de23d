/*
 * In-memory gameplay counters: touches, misses, yums, hits per food key, and extra keyed counts.
 * Every Add method sets a dirty flag, and SaveData encodes everything as JSON into
 * LocalDataManager only when that flag is set, then clears it. Load rebuilds the counters from
 * that JSON, or zeroes them when nothing is stored.
 */
using System.Collections.Generic;


public class Statistics {

    private int m_PlayerTouch ;
    private int m_PlayerMiss ;

    public int playerTouch {
        get { return m_PlayerTouch; }
    }
    
    public int playerMiss {
        get { return m_PlayerMiss; }
    }
    
    /// <summary>
    /// Derived, not stored: 10 touches and 3 misses give 7 hits.
    /// </summary>
    public int playerHit {
        get { return m_PlayerTouch - m_PlayerMiss; }
    }

    private int m_PlayerYum;
    public int playerYum {
        get { return m_PlayerYum; }
    }

    private Dictionary<string, int> m_FoodHit;
    
    //扩展数据
    //type/code
    private Dictionary<string, int> m_ExtData;

    /// <summary>
    /// Set by every Add method and cleared only by a successful SaveData; Load leaves it unchanged.
    /// </summary>
    private bool m_Dirty;

    public Statistics () {
        m_FoodHit = new Dictionary<string,int>();
        m_ExtData = new Dictionary<string, int>();
    }

    public void AddPlayerTouch() {
        m_PlayerTouch++;
        m_Dirty = true;
    }

    public void AddPlayerMiss() {
        m_PlayerMiss++;
        m_Dirty = true;
    }


    public void AddPlayerYum() {
        m_PlayerYum++;
        m_Dirty = true;
    }

    /// <summary>
    /// A missing key is seeded with 0 before incrementing, so the first call records 1.
    /// </summary>
    public void AddFoodHit(string foodKey) {
        if (!m_FoodHit.ContainsKey(foodKey)) {
            m_FoodHit[foodKey] = 0;
        }
        m_FoodHit[foodKey]++;
        m_Dirty = true;
    }

    /// <summary>
    /// Unknown keys read as 0 without being inserted.
    /// </summary>
    public int GetFoodHit(string foodKey) {
        return m_FoodHit.ContainsKey(foodKey) ? m_FoodHit[foodKey] : 0;
    }

    public void AddExt(string key) {
        if (!m_ExtData.ContainsKey(key)) {
            m_ExtData[key] = 0;
        }
        m_ExtData[key]++;
        m_Dirty = true;
    }

    public int GetExt(string key) {
        return m_ExtData.ContainsKey(key) ? m_ExtData[key] : 0;
    }

    /// <summary>
    /// The live dictionaries go straight into the encoded data under fixed keys that Load reads
    /// back.
    /// </summary>
    public void SaveData() {
        if (m_Dirty) {
            var data = new Dictionary<string, object>();
            data["PlayerTouch"] = m_PlayerTouch;
            data["PlayerMiss"] = m_PlayerMiss;
            data["PlayerYum"] = m_PlayerYum;
            data["FoodHit"] = m_FoodHit;
            data["Ext"] = m_ExtData;
            var dataEncoded = HEJson.Encode(data);
            LocalDataManager.Instance.SetStaticstics(dataEncoded);
            m_Dirty = false;
        }
    }

    /// <summary>
    /// PlayerTouch and PlayerMiss must be present, since the indexer throws otherwise. PlayerYum,
    /// FoodHit and Ext fall back to 0 or empty dictionaries when absent.
    /// </summary>
    public void Load() {

        var data = LocalDataManager.Instance.GetStaticstics();
        if (!string.IsNullOrEmpty(data)) {
            var dataDecoded = HEJson.Decode(data) as Dictionary<string, object>;
            m_PlayerTouch = System.Convert.ToInt32(dataDecoded["PlayerTouch"]);
            m_PlayerMiss = System.Convert.ToInt32(dataDecoded["PlayerMiss"]);
            m_PlayerYum = dataDecoded.ContainsKey("PlayerYum") ? System.Convert.ToInt32(dataDecoded["PlayerYum"]) : 0;
            if (dataDecoded.ContainsKey("FoodHit") && dataDecoded["FoodHit"] != null) {
                m_FoodHit = ConvertToInt(dataDecoded["FoodHit"] as Dictionary<string, object>);
            } else {
                m_FoodHit = new Dictionary<string, int>();
            }

            if (dataDecoded.ContainsKey("Ext") && dataDecoded["Ext"] != null) {
                m_ExtData = ConvertToInt(dataDecoded["Ext"] as Dictionary<string, object>);
            } else {
                m_ExtData = new Dictionary<string, int>();
            }
        } else {
            m_PlayerTouch = 0;
            m_PlayerMiss = 0;
            m_PlayerYum = 0;
            m_FoodHit = new Dictionary<string,int>();
            m_ExtData = new Dictionary<string, int>();
        }
    }

    /// <summary>
    /// Convert.ToInt32 accepts whatever numeric type the decoder produced for each value, building
    /// a fresh dictionary.
    /// </summary>
    private Dictionary<string, int> ConvertToInt(Dictionary<string, object> data) {
        Dictionary<string, int> buffer = new Dictionary<string, int>();
        foreach(var kvp in data) {
            buffer[kvp.Key] = System.Convert.ToInt32(kvp.Value);
        }
        return buffer;
    }
}
