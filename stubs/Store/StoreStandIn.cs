// Stand-in for the app store's purchasing (no store here): answers unpaid, so every purchase fails unless a test's own call sets it to pay.
namespace AppStore
{
    /// <summary>
    /// Plain store: records the last product asked for and answers with the test's result (unpaid by default).
    /// </summary>
    public static class StoreStandIn
    {
        private static bool testPurchaseResult;

        public static string LastProductId { get; private set; }

        /// <summary>
        /// Only for tests: makes the next purchases pay (true) or fail (false).
        /// </summary>
        public static void SetTestPurchaseResult(bool paid)
        {
            testPurchaseResult = paid;
        }

        public static bool Purchase(string productId)
        {
            LastProductId = productId;
            return testPurchaseResult;
        }
    }
}
