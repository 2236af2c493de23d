/*
 * Shows a coin's count by setting the img_count child's sprite to the entry in the serialized
 * coinCountSprites list with that exact count; the first match wins, and no match logs an error
 * and clears the sprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinController : MonoBehaviour {
    [SerializeField]
    private List<CoinCountSprite> coinCountSprites;

    public void SetCount(int count)
    {
        transform.Find("img_count").GetComponent<SpriteRenderer>().sprite = GetSpriteByCount(count);
    }

    public Sprite GetSpriteByCount(int count)
    {
        foreach (CoinCountSprite item in coinCountSprites)
        {
            if (item.count == count)
            {
                return item.sprite;
            }
        }
        Debug.LogError("null pic found");
        return null;
    }


    


}
