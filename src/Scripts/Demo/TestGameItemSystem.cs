/*
 * Demo component with two context-menu actions. One requests a localized Sprite from
 * AdressablePrefabDownloader and does nothing with the result. The other adds one Coin 100,000
 * times through InventoryDI, then reads the Coin total 100,000 times, as a rough performance
 * check.
 */
using UnityEngine;


namespace GameItemSystem.Demo
{
    public class TestGameItemSystem : MonoBehaviour
    {
        void Start()
        {

        }

        [ContextMenu("Add")]
        public void Add()
        {
            AdressablePrefabDownloader.Instance.LoadObjectLocalizedAsset<Sprite>("", (s) => { });
        }

        [ContextMenu("TestPerformance")]
        public void TestPerformance()
        {
            for (int i = 0; i < 100000; i++)
                InventoryDI.Add("Coin", 1);


            for (int i = 0; i < 100000; i++)
                InventoryDI.NonSingleton.GetTotalAmountLong("Coin");
        }
    }
}
