/*
 * Spawns food into a ring around the pot without overlaps. Awake measures the ring from three
 * scene markers and a reference sprite. ProduceOneFood samples free spots with a coroutine, and
 * Produce chooses the food type from GameManager flags. AssembleFood sets up each instance and
 * records it in Foods, which HasAnyOneNearBy checks for spacing and Reset destroys.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FoodGenerator : HESingleton<FoodGenerator> {

    [SerializeField]
    private int m_InitCount = 4;

    [SerializeField]
    private RuntimeAnimatorController m_AnimatorController;

    [SerializeField]
    private GameObject m_YummyPrefab;

    [SerializeField]
    private SpriteRenderer m_MaxFoodSprite; 

    /// <summary>
    /// 80% of the reference sprite's larger side; it serves both as the minimum distance between
    /// foods and, halved, as the margin from each pot edge.
    /// </summary>
    private float m_FoodWidthMax;

    [SerializeField]
    private GameObject m_GoldenDumplingPrefab;
    
    [SerializeField]
    private GameObject m_RedPacketPrefab;

    [SerializeField]
    private GameObject m_AddLifeFoodPrefab;

    [HideInInspector]
    public List<GameObject> Foods = new List<GameObject>();

    [SerializeField]
    private List<AudioSource> m_CreateFoodSounds;

    private Transform m_FoodContainer;
    private float m_MinRadius;
    private float m_MaxRadius;


    #region 先留着
    //为了分离出不同的图片
    public List<Sprite> Faces;
    #endregion

    private Transform m_InnerEdgePoint;
    private Transform m_OutterEdgePoint;
    private Transform m_PotCenter;

    /// <summary>
    /// Pool that ProduceNormalFood draws from at random, so it must be non-empty before a normal
    /// food is made.
    /// </summary>
    public List<GameObject> m_FoodPrefabs = new List<GameObject>();
    /// <summary>
    /// Counts Produce calls since the last Reset; it names instances and delays special foods.
    /// </summary>
    private int count;


	// Use this for initialization
	void Awake () {
        m_FoodContainer = GameObject.Find("FoodContainer").transform;

        m_InnerEdgePoint = GameObject.Find("InnerEdgePoint").transform;
        m_OutterEdgePoint = GameObject.Find("OutterEdgePoint").transform;
        m_PotCenter = GameObject.Find("PotCenter").transform;


        // For example, a 1.0 by 1.25 sprite gives 1.25 × 0.8 = 1.0.
        m_FoodWidthMax = Mathf.Max(m_MaxFoodSprite.bounds.size.x, m_MaxFoodSprite.bounds.size.y) * 0.8f;


        // The ring is pulled inward by half a food width on each side so a whole food fits. With
        // edges 1 and 3 units from centre and a width of 0.5, radii run from 1.25 to 2.75.
        m_MinRadius = Vector3.Distance(m_PotCenter.position, m_InnerEdgePoint.position) + m_FoodWidthMax / 2;
        m_MaxRadius = Vector3.Distance(m_PotCenter.position, m_OutterEdgePoint.position) - m_FoodWidthMax / 2;
	}

    public void StartProduceFood() {
        // Started by name so Reset can stop it with StopCoroutine("ProduceFoodsOnInit").
        StartCoroutine("ProduceFoodsOnInit");
    }

    /// <summary>
    /// Reads Foods.Count once, so with 1 food present and m_InitCount 4 it schedules 3 more, 0.2 s
    /// apart, after a 0.4 s delay.
    /// </summary>
    public IEnumerator ProduceFoodsOnInit() {

        yield return new WaitForSeconds(0.4f);

        int currentCount = Foods.Count;

        for (int i = currentCount; i < m_InitCount; i++) {
            yield return new WaitForSeconds(0.2f);
            ProduceOneFood();
        }  
    }

    public void ProduceOneFood() {
        if (!GameContext.InGame) {
            return;
        }
        StartCoroutine(InnerPorduceOne());
    }

    /// <summary>
    /// Rejection sampling: draws a random angle and radius until HasAnyOneNearBy finds no food
    /// within m_FoodWidthMax. Every 150 tries it waits 0.2 s so a crowded pot does not stall a
    /// frame, and past 1500 tries it logs the count each time. There is no attempt limit.
    /// </summary>
    public IEnumerator InnerPorduceOne()
    {
        float angle = 0;
        float radius = 0;
        Vector3 position = Vector3.zero;
        int findPosCount = 0;
        do
        {
            findPosCount++;
            angle = Random.Range(0f, 2 * Mathf.PI);
            radius = Random.Range(m_MinRadius, m_MaxRadius);

            // Only x and y are set, so z is always 0.
            position.x = m_PotCenter.position.x + radius * Mathf.Cos(angle);
            position.y = m_PotCenter.position.y + radius * Mathf.Sin(angle);

            if (findPosCount % 150 == 0)
            {
                yield return new WaitForSeconds(0.2f);
                if (findPosCount > 1500)
                {
                    Debug.Log("findCount > 1500: current is : " + findPosCount);

                }
            }
        }while (HasAnyOneNearBy(position));

        // Produce re-checks GameContext.InGame because the game may have ended during the waits
        // above.
        Produce(position);
      
    }

    public void ClearGenerateFoods() {
        m_FoodPrefabs.Clear();
    }

    /// <summary>
    /// The replacement uses Invoke by name so Reset's CancelInvoke can drop it if it is still
    /// pending.
    /// </summary>
    public void DestroyOneAndProduceOne(GameObject go) {
        Invoke("ProduceOneFood", 0.7f);
        Destroy(go);
    }

    public void PlayFoodAppearSound() {
        AudioSource createFoodSound = m_CreateFoodSounds[Random.Range(0, m_CreateFoodSounds.Count)];
        AudioManager.Instance.PlayEffect(createFoodSound);
    }

    public void AddGeneratFood(GameObject food) {
        m_FoodPrefabs.Add(food);
    }

    public void GenerateYummy(Transform targetFood) {
        GameObject yummy = Instantiate(m_YummyPrefab, targetFood.position, Quaternion.identity) as GameObject;
        yummy.transform.SetParent(targetFood);
        yummy.name = "Yummy";
    }

    /// <summary>
    /// Cancels pending delayed spawns and the initial fill, then destroys tracked foods.
    /// InnerPorduceOne coroutines already running are not stopped; Produce skips them only when
    /// InGame is false.
    /// </summary>
    public void Reset() {
        count = 0;
        CancelInvoke("ProduceOneFood");
        StopCoroutine("ProduceFoodsOnInit");
        foreach (GameObject food in Foods) {
            Destroy(food);
        }
        Foods.Clear();
    }

    /// <summary>
    /// Priority order: add-life food (clearing its flag here), then red packet, then golden
    /// dumpling, else normal. count rises first, so the first food after Reset is numbered 1.
    /// </summary>
    private void Produce(Vector3 pos)
    {
        if (!GameContext.InGame)
        {
            return;
        }

        count++;

        if (GameManager.Instance.IsToProduceAddLifeFood)
        {
            ProduceAddLifeFood(pos);
            GameManager.Instance.IsToProduceAddLifeFood = false;
        }
        else if (GameManager.Instance.IsToProduceRedPacket())
        {
            ProduceRedPacket(pos);
        }
        else if (GameManager.Instance.IsToProduceGoldenDumpling())
        {
            ProduceGoldenDumpling(pos);
        }
        else
        {
            ProduceNormalFood(pos);
        }   
    }

    /// <summary>
    /// Like the golden dumpling and add-life food, it gets float.MaxValue as its float time and
    /// decrements GoldenDumplingRemainCount.
    /// </summary>
    void ProduceRedPacket(Vector3 pos) {
        var foodPrefab = m_RedPacketPrefab;
        var food = Instantiate(foodPrefab, pos, Quaternion.identity) as GameObject;
        AssembleFood(food, foodPrefab);
        food.GetComponent<FoodController>().FoodType = EFoodType.RedPacket;
        food.GetComponent<FoodController>().SetFloatTime( float.MaxValue );
                    
       
        GameContext.GoldenDumplingRemainCount--;

        Debug.Log("Produce Gold");
    }

    void ProduceGoldenDumpling(Vector3 pos) {
        var foodPrefab = m_GoldenDumplingPrefab;
        var food = Instantiate(foodPrefab, pos, Quaternion.identity) as GameObject;
        AssembleFood(food, foodPrefab);
        food.GetComponent<FoodController>().FoodType = EFoodType.GoldenDumpling;
        food.GetComponent<FoodController>().SetFloatTime( float.MaxValue );
        
       
        GameContext.GoldenDumplingRemainCount--;

        Debug.Log("Produce Gold");
    }

    void ProduceNormalFood(Vector3 pos) {
        var foodPrefab = m_FoodPrefabs[Random.Range(0, m_FoodPrefabs.Count)];
        var food = Instantiate(foodPrefab, pos, Quaternion.identity) as GameObject;
        AssembleFood(food, foodPrefab);
        food.GetComponent<FoodController>().FoodType = EFoodType.Normal;
        // Only normal food gets a random float time, drawn from 4.1 to 8.1, and may become
        // special.
        food.GetComponent<FoodController>().SetFloatTime(Random.Range(4.1f, 8.1f));
        SetFoodSpecialRandomly(food);

        Debug.Log("Produce Normal");
    }

    private void ProduceAddLifeFood (Vector3 pos) {
        var foodPrefab = m_AddLifeFoodPrefab;
        var food = Instantiate(foodPrefab, pos, Quaternion.identity) as GameObject;
        AssembleFood(food, foodPrefab);
        food.GetComponent<FoodController>().FoodType = EFoodType.AddLifeFood;
        food.GetComponent<FoodController>().SetFloatTime( float.MaxValue );
        
        GameContext.GoldenDumplingRemainCount--;
        Debug.Log("Produce AddLifeFood");
    }

    /// <summary>
    /// Uses distance ≤ m_FoodWidthMax, so foods exactly one width apart count as too close.
    /// </summary>
    private bool HasAnyOneNearBy(Vector3 position)
    {
        foreach (var food in Foods)
        {
            var distance = food.transform.position - position;
            if (distance.magnitude <= m_FoodWidthMax)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// With m_InitCount 4, foods 1 to 4 are never special. From the 5th on, Random.Range(0, 100)
    /// below 30 gives 30 of 100 outcomes, a 30% chance.
    /// </summary>
    private void SetFoodSpecialRandomly(GameObject food) {
        if (count <= m_InitCount) {
            return;
        }

        if (Random.Range(0, 100) < 30) {
            food.GetComponent<FoodController>().IsSpecial = true;
        }
    }

    /// <summary>
    /// The name is the prefab name plus count, e.g. count 7 gives a suffix of 7. The prefab needs
    /// child 0 with "reflection" and "down" SpriteRenderers, tinted from the current pot colors.
    /// </summary>
    private void AssembleFood(GameObject food, GameObject foodPrefab) {
        food.name = foodPrefab.name + count.ToString();
        food.transform.SetParent(m_FoodContainer);
        food.GetComponent<FoodController>().Init();
        food.GetComponent<FoodController>().foodKey = "hotpot_food_" + foodPrefab.name;
        Transform waterTF = food.transform.GetChild(0).transform;
        waterTF.Find("reflection").GetComponent<SpriteRenderer>().color = GameContext.CurrentFoodPotColor.waterWaveColor; 
        waterTF.Find("down").GetComponent<SpriteRenderer>().color = GameContext.CurrentFoodPotColor.underWaterColor;
        Foods.Add(food);
    }


   

    /// <summary>
    /// Integer Random.Range excludes its maximum: level 1 gives index 0–2, level 2 gives 4–7, level
    /// 3 gives 9–12, and any other level gives 0. Level 3 needs Faces to hold at least 13 sprites.
    /// </summary>
    public Sprite GetFaceSprite(int level) {
        int index = 0;
       
        switch (level) {
            case 1:
                index = Random.Range(0, 3);
                break;
            case 2:
                index = Random.Range(4, 8);
                break;
            case 3:
                index = Random.Range(9, 13);
                break;
        }
        
        return Faces[index];
    }
}
