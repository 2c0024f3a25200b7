// Stand-in for the publisher's sign-in and payment SDK (sign-in and billing are not rebuilt): the
// host signs a player in; payment must be set up for that account first, and every payment is
// answered unpaid unless a test's own call sets approvesPayments.
using System;
using UnityEngine;

namespace Fentaza.MideNo
{
    /// <summary>
    /// The login message, as the SDK sends it in JSON.
    /// </summary>
    public class LoginSuccessMessageCallback
    {
        public string access_token;
        public int account_type;
        public string account_name;
        public string open_id;
    }

    public class PayResult
    {
        public bool isSuccess;
        public string orderId;
        public string message;
    }

    public class JKSDK
    {
        public static readonly JKSDK Instance = new JKSDK();

        public event Action<string> onloginSuccessAction;

        /// <summary>
        /// Set only by a test's own call: payments are then answered paid.
        /// </summary>
        public bool approvesPayments;

        LoginSuccessMessageCallback signedIn;
        string payAccount;

        /// <summary>
        /// Signs the player in and sends the login message to the listeners.
        /// </summary>
        public void login(string accountName)
        {
            signedIn = new LoginSuccessMessageCallback
            {
                access_token = Guid.NewGuid().ToString("N"),
                account_type = 1,
                account_name = accountName,
                open_id = Guid.NewGuid().ToString("N")
            };
            payAccount = null;
            Debug.Log("JKSDK: Signed in " + accountName);
            if (onloginSuccessAction != null)
                onloginSuccessAction(JsonUtility.ToJson(signedIn));
        }

        /// <summary>
        /// Sets up payment for the signed-in account.
        /// </summary>
        public void initPay(int appType, string accessToken, int accountType, string accountName, string openId)
        {
            if (signedIn == null || accessToken != signedIn.access_token || openId != signedIn.open_id)
            {
                Debug.LogError("JKSDK: initPay refused: no such signed-in account " + accountName);
                return;
            }
            payAccount = accountName;
            Debug.Log("JKSDK: Payment set up for " + accountName + " (type " + accountType + ", open id " + openId + ")");
        }

        /// <summary>
        /// Asks the player to pay the amount, in fen, for the product.
        /// </summary>
        public void pay(string productId, string productName, int amount, Action<PayResult> callback)
        {
            var result = new PayResult();
            if (payAccount == null)
                result.message = "Payment is not set up.";
            else if (!approvesPayments)
                result.message = "Payment not made.";
            else
            {
                result.isSuccess = true;
                result.orderId = Guid.NewGuid().ToString("N");
            }
            Debug.Log("JKSDK: Pay " + amount + " fen for " + productId + ": " + (result.isSuccess ? "paid, order " + result.orderId : result.message));
            callback(result);
        }
    }
}
