/*
 * Applies a food's rewards when it is hit. FoodController.OnHit calls OnHit, which removes the
 * second child if there is one, then adds score, lives and gold. It reads the food type and shine
 * state from the sibling FoodController.
 */
using UnityEngine;
using DG.Tweening;

public class FoodFormation : MonoBehaviour
{
    public int Score = 1;
    public int LifeAdd = 0;
    public int GoldAdd = 0;
    private FoodController m_FoodController;
    private void Start()
    {
        m_FoodController = GetComponent<FoodController>();
    }
    public void OnHit()
    {
        if (transform.childCount > 1)
            Destroy(transform.GetChild(1).gameObject);
        AddScore();
        AddLife();
        // RedPacketEffect returns false, so AddGold runs on every hit.
        if (!RedPacketEffect())
            AddGold();
    }

    private void AddGold()
    {
        if (m_FoodController.FoodType == EFoodType.GoldenDumpling)
        {
            // The golden dumpling shows five coins but credits GoldAdd, so the shown and credited
            // amounts are set apart.
            StartCoroutine(HESingleton<CoinGenerator>.Instance.GenerateCoinAtPos(gameObject, 5, 1.5f));
            HESingleton<GameDataManager>.Instance.AddGold(GoldAdd);
        }
        else if (m_FoodController.FoodType == EFoodType.RedPacket)
        {
            // Integer range 6 to 10; the same number is both shown as coins and credited. Other
            // food types get no gold.
            var goldAdd = Random.Range(6, 11);
            StartCoroutine(HESingleton<CoinGenerator>.Instance.GenerateCoinAtPos(gameObject, goldAdd, 1.5f));
            HESingleton<GameDataManager>.Instance.AddGold(goldAdd);
        }
    }

    //根据食物类型决定加成
    private void AddLife()
    {
        // LifeController.AddLife caps at the maximum, so a large LifeAdd cannot go past full
        // lives.
        for (int i = 0; i < LifeAdd; i++)
        {
            HESingleton<LifeController>.Instance.AddLife();
        }
    }

    private void AddScore()
    {
        int score = Score;
        // A shining food's score is replaced by GameManager.ShineAddScore, not added to Score.
        if (GetComponent<FoodController>().IsShine)
            score = HESingleton<GameManager>.Instance.ShineAddScore;
        HESingleton<GameDataManager>.Instance.AddScore(score);
    }

    private bool RedPacketEffect()
    {
        return false;
    }

    private void GetSpecialFoodByRedPacket()
    {
        HESingleton<GameDataManager>.Instance.foodData.RandomUnlockSpecialFood();
    }
}
