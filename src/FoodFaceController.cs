/*
 * Activates one random face child under child 0's "upper/face", choosing the range by the food
 * level looked up from foodKey.
 */
using UnityEngine;

public class FoodFaceController : MonoBehaviour
{
    private Transform m_FaceTransform;

    // Use this for initialization  
    void Start()
    {
        m_FaceTransform = transform.GetChild(0).Find("upper").Find("face");
        ChooseRandFaces();
    }

    public void ChooseRandFaces()
    {
        // Integer ranges exclude the maximum. Level 1 gives faces 0 to 3, level 2 gives 4 to 8,
        // level 3 gives 9 to 13, and any other level falls back to 0 to 3.
        int curFoodLevel = GetFoodLevel();
        int faceIndex = 0;
        switch (curFoodLevel)
        {
            case 1:
                faceIndex = Random.Range(0, 4);
                break;
            case 2:
                faceIndex = Random.Range(4, 9);
                break;
            case 3:
                faceIndex = Random.Range(9, 14);
                break;
            default:
                faceIndex = Random.Range(0, 4);
                break;

        }
        // Exactly one face child stays active; if faceIndex is past childCount, none are active.
        for (int i = 0; i < m_FaceTransform.childCount; i++)
        {
            if (i == faceIndex)
            {
                m_FaceTransform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                m_FaceTransform.GetChild(i).gameObject.SetActive(false);
            }  
        }
    }

    private int GetFoodLevel()
    {
        // foodKey must already be set when Start runs, since the level lookup depends on it.
        var key = GetComponent<FoodController>().foodKey;
        return HESingleton<GameDataManager>.Instance.foodData.GetFoodLevel(key);
    }
}
