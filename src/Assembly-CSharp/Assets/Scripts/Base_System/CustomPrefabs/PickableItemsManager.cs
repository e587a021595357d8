using UnityEngine;

public class PickableItemsManager
{
    private const int count = 5;

    private PickUpBase illumiPrefab;
    private PickUpBase illumiBucket;
    private PickUpBase healthPickUpPrefab;
    private DroppableItemsPool illumiPool;
    private DroppableItemsPool illumiBucketPool;
    private DroppableItemsPool healthPool;
    private GamePlayManager gameplayManager;

    public GameObject dropablesPrefab;

    public DroppableItemsPool IllumiPool
    {
        get { return illumiPool; }
    }

    public DroppableItemsPool HealthPool
    {
        get { return healthPool; }
    }

    public DroppableItemsPool IllumiBucketPool
    {
        get { return illumiBucketPool; }
    }

    public void InstatiatePools(GamePlayManager gameplayManager)
    {
        this.gameplayManager = gameplayManager;
        dropablesPrefab = new GameObject("Dropabbles");
        dropablesPrefab.transform.SetParent(gameplayManager.transform);

        illumiPrefab = Resources.Load<PickUpBase>("Prefabs/Droppable Items/Illumi Token");
        illumiBucket = Resources.Load<PickUpBase>("Prefabs/Droppable Items/Illumi Bucket");
        healthPickUpPrefab = Resources.Load<PickUpBase>("Prefabs/Droppable Items/Health");
        illumiPool = SetUp(illumiPrefab, illumiPool, count, dropablesPrefab.transform);
        illumiBucketPool = SetUp(illumiBucket, illumiBucketPool, count, dropablesPrefab.transform);
        healthPool = SetUp(healthPickUpPrefab, healthPool, count, dropablesPrefab.transform);

        Initialize();
    }

    public void ConsumeIllumiesSpawned()
    {
        if (dropablesPrefab != null)
        {
            int score = 0;
            foreach (Transform child in dropablesPrefab.transform)
            {
                IllumiPickUp illumi = child.GetComponent<IllumiPickUp>();
                if (illumi != null && illumi.gameObject.activeSelf)
                {
                    score++;
                }
            }

            gameplayManager.GameManager.gameLoader.IllumiTopUp(score);
            Eve.TriggerEvent(new E_PlayerCollectedIllumi(score));
        }
    }

    private DroppableItemsPool SetUp(PickUpBase pickUp, DroppableItemsPool pool, int count, Transform parentObject = null)
    {
        if (pickUp != null)
        {
            pool = new DroppableItemsPool(gameplayManager, pickUp, count, parentObject);
        }

        return pool;
    }

    private void Initialize()
    {
        foreach (Transform child in dropablesPrefab.transform)
        {
            PickUpBase pickUp = child.GetComponent<PickUpBase>();

            if (pickUp != null)
            {
                pickUp.Init(gameplayManager);
            }
        }
    }
}
