/*
 * Spawns a coin popup over a target object, fades its sprites and floats it upward, then destroys
 * it.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinGenerator : HESingleton<CoinGenerator> {

    [SerializeField]
    private GameObject m_CoinPrefab;

    [SerializeField]
    private AudioSource m_CreateCoinSound;
    private Transform m_FoodContainer;

    // Use this for initialization
    void Start () {
        m_FoodContainer = GameObject.Find("FoodContainer").transform;
    }

    /// <summary>
    /// Must be run with StartCoroutine. The coin appears 0.5 units above the target and rises by
    /// speed units over 0.7 s. SetUpdate(true) keeps the rise independent of Time.timeScale, and
    /// the coin is destroyed when the move completes.
    /// </summary>
    public IEnumerator GenerateCoinAtPos(GameObject target, int coinCount, float speed=1.5f) {
        //利用时间销毁食物，为了和食物的销毁相匹配，这里需要等上0.1s
        yield return new WaitForSeconds(0.1f);
        GameObject coin = Instantiate(m_CoinPrefab, target.transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity) as GameObject;
        coin.transform.SetParent(m_FoodContainer);

        coin.GetComponent<CoinController>().SetCount(coinCount);
        SpriteRenderer[] coinSprites = coin.GetComponentsInChildren<SpriteRenderer>();
        foreach(SpriteRenderer sprite in coinSprites){
            // The fade lasts 1 s while the move lasts 0.7 s, so the coin is destroyed at about 70%
            // of the fade.
            sprite.material.DOFade(0, 1);
        }

        coin.transform.DOBlendableMoveBy(Vector3.up * speed, 0.7f).SetUpdate(true).OnComplete(delegate() {
            Destroy(coin);
        });

        PlayCreateCoinSound();
    }

    private void PlayCreateCoinSound() {
        AudioManager.Instance.PlayEffect(m_CreateCoinSound);
    }
}
