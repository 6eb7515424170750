/*
 * One serialized table row that pairs an item id with its price, exposed read-only.
 */
namespace Lemon {
[System.Serializable]
public class LemonItemRow {
    [UnityEngine.SerializeField]
    private LemonItemEnum itemId;
    [UnityEngine.SerializeField]
    private int itemPrice;
    public LemonItemEnum ItemId => itemId;
    public int ItemPrice => itemPrice;
}
}
