/*
 * Monthly reward hooks. Each of the four methods returns without doing anything.
 */
using UnityEngine;

public class HCMonthlyReward : MonoBehaviour
{
    void TestReward()
    {
    }

    internal void ConsumeMonthlyReward()
    {
    }

    public void Purchase(HCShopItemConfigData item)
    {
    }

    void RemoveMonthlyFromStore()
    {
    }
}
