/*
 * Lists the gem store. Each time it is enabled it creates one HCShopItemRenderer under parent for
 * every config HCSystem returns, and on disable it destroys those children, so reopening rebuilds
 * the list without duplicates.
 */
using UnityEngine;

public class HCStore : MonoBehaviour
{
	public HCShopItemRenderer gemsPrefab;
	public Transform parent;

	void Start ()
	{
		// Logs the overlay shop event only when this store is not under an object named Gems Tab.
		if (transform.parent.name != "Gems Tab")
		{
			EventBuilder.Build(AnalyticsHelper.GetOverlayShopScreen());
		}
	}

	void OnEnable()
	{
		Init();
	}

	void OnDisable()
	{
		foreach(Transform child in parent.transform)
		{
			Destroy(child.gameObject);
		}
	}

	public void CloseStore()
	{
		HCSystem.CloseStore();
	}

	void Init()
	{
		HCShopItemConfigData[] configs = HCSystem.GetAllShopItemConfigs();
		for (int i = 0; i < configs.Length; i++)
		{
			CreateShopItem(configs[i]);
		}
	}

	void CreateShopItem(HCShopItemConfigData item)
	{
		HCShopItemRenderer gems = Instantiate(gemsPrefab);
		gems.transform.SetParent(parent, false);
		gems.Init(item);
	}
}
