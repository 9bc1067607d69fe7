// Stand-in for the in-app billing plug-in (OnePF): nothing is ever paid here. Init reports billing
// supported, the inventory holds no purchase, and every purchase fails. As on a phone, the store
// answers on a later frame, through the OpenIABEventManager that the scene holds.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
    public class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "com.google.play";
    }

    public enum OptionsVerifyMode
    {
        VERIFY_ONLY_KNOWN
    }

    public enum SearchStrategy
    {
        INSTALLER_THEN_BEST_FIT
    }

    public class Options
    {
        public bool checkInventory;
        public string[] prefferedStoreNames;
        public OptionsVerifyMode verifyMode;
        public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
        public SearchStrategy storeSearchStrategy;
    }

    public class Purchase
    {
        public string Sku { get; set; }
        public string DeveloperPayload { get; set; }
    }

    public class Inventory
    {
        public Purchase GetPurchase(string sku)
        {
            return null;
        }
    }

    public static class OpenIAB
    {
        public static void mapSku(string sku, string storeName, string storeSku)
        {
        }

        public static void init(Options options)
        {
            OpenIABEventManager.Answer("billing supported", () => OpenIABEventManager.billingSupportedEvent?.Invoke());
        }

        public static void queryInventory(string[] skus)
        {
            OpenIABEventManager.Answer("the inventory holds no purchase", () => OpenIABEventManager.queryInventorySucceededEvent?.Invoke(new Inventory()));
        }

        public static void purchaseProduct(string sku, string developerPayload)
        {
            OpenIABEventManager.Answer("purchase of " + sku + " failed: not paid", () => OpenIABEventManager.purchaseFailedEvent?.Invoke(1, "not paid"));
        }
    }

    /// <summary>
    /// Delivers the store's answers on the next frame. The events are plain delegates, so a test
    /// can raise a paid answer itself.
    /// </summary>
    public class OpenIABEventManager : MonoBehaviour
    {
        private static readonly Queue<Action> answers = new Queue<Action>();

        public static Action billingSupportedEvent;
        public static Action<string> billingNotSupportedEvent;
        public static Action<Inventory> queryInventorySucceededEvent;
        public static Action<string> queryInventoryFailedEvent;
        public static Action<Purchase> purchaseSucceededEvent;
        public static Action<int, string> purchaseFailedEvent;
        public static Action<Purchase> consumePurchaseSucceededEvent;
        public static Action<string> consumePurchaseFailedEvent;

        internal static void Answer(string text, Action answer)
        {
            answers.Enqueue(() =>
            {
                Console.WriteLine("store: " + text);
                answer();
            });
        }

        private void Update()
        {
            while (answers.Count > 0)
                answers.Dequeue()();
        }
    }
}
