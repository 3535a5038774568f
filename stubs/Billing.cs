// Stand-in for the app store's billing service. No store here: every purchase is answered at
// once, unpaid, unless a test sets answerPaid (the host never does).
using UnityEngine;

namespace Billing
{
    public static class Store
    {
        public static bool answerPaid;

        public static void Purchase(string productId, System.Action<bool> onAnswer)
        {
            bool paid = answerPaid;
            Debug.Log("Billing: purchase of " + productId + " answered " + (paid ? "paid" : "unpaid"));
            if (onAnswer != null) onAnswer(paid);
        }
    }
}
