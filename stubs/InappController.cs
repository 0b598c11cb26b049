// Stand-in for the in-app store: no store is reached and every answer is unpaid, so no coins,
// no item and nothing restored. It remembers the product last asked for.
public static class InappController
{
    public static string asked;

    public static void Buy(string productId) => asked = productId;

    public static void RestorePurchases() { }
}
