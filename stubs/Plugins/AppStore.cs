// A plain stand-in for the app store's in-app purchase: no store is reached, and every purchase
// answers unpaid unless a test's own call sets answersPaid.
using UnityEngine;

namespace Purchasing
{
    public static class AppStore
    {
        /// <summary>
        /// For tests only.
        /// </summary>
        public static bool answersPaid;

        /// <summary>
        /// Asks the store to buy the product; true when it is paid.
        /// </summary>
        public static bool buy(string productId)
        {
            Debug.Log("App store: " + productId + (answersPaid ? " paid" : " unpaid"));
            return answersPaid;
        }
    }
}
