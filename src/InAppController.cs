/*
 * Handles in-app purchases through the OpenIAB plugin for one ad-removal product and seven
 * building products on the Google store. Start maps each product id and initializes billing, and
 * the plugin then reports back through static events that this component listens to only while
 * enabled. Once billing is supported, the inventory is queried and owned products are restored; a
 * completed purchase unlocks the same things. Both paths end in NoAdsPurchase or UnlockBuilding,
 * which write flags to GamePreferences and refresh the UI. Status texts go to the main UI or to
 * the building selection screen.
 */
using UnityEngine;
using UnityEngine.UI;
using OnePF;

public class InAppController : MonoBehaviour
{
    /// <summary>
    /// Each product id is mapped in Start, queried in BillingSupportedEvent, restored in
    /// QueryInventorySucceededEvent and matched in PurchaseSucceededEvent, so a new product must be
    /// added in all four places.
    /// </summary>
    const string NO_ADS = "com.valtania.slovakiaup.noads";
    const string BUILD_BB = "com.valtania.slovakiaup.bb";
    const string BUILD_BA = "com.valtania.slovakiaup.ba";
    const string BUILD_TR = "com.valtania.slovakiaup.tr";
    const string BUILD_NR = "com.valtania.slovakiaup.nr";
    const string BUILD_PR = "com.valtania.slovakiaup.pr";
    const string BUILD_KE = "com.valtania.slovakiaup.ke";
    const string BUILD_OH = "com.valtania.slovakiaup.oh";

    const string GOOGLE_PLAY_PUBLIC_KEY = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

    public static InAppController Instance { set; get; }

    #region SUBSCRIBE_TO_IAB_EVENTS

    /// <summary>
    /// Handlers are added here and removed in OnDisable, so repeated enable and disable cycles do
    /// not stack duplicate handlers, and a disabled component gets no billing callbacks.
    /// </summary>
    private void OnEnable()
    {
        OpenIABEventManager.billingSupportedEvent += BillingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent += BillingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent += QueryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent += QueryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent += PurchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent += PurchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent += ConsumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent += ConsumePurchaseFailedEvent;
    }
    private void OnDisable()
    {
        OpenIABEventManager.billingSupportedEvent -= BillingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent -= BillingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent -= QueryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent -= QueryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent -= PurchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent -= PurchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent -= ConsumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent -= ConsumePurchaseFailedEvent;
    }
    #endregion

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // mapSku pairs the game's product id with the store's id; here both are the same string.
        OpenIAB.mapSku(NO_ADS, OpenIAB_Android.STORE_GOOGLE, NO_ADS);
        OpenIAB.mapSku(BUILD_BB, OpenIAB_Android.STORE_GOOGLE, BUILD_BB);
        OpenIAB.mapSku(BUILD_BA, OpenIAB_Android.STORE_GOOGLE, BUILD_BA);
        OpenIAB.mapSku(BUILD_TR, OpenIAB_Android.STORE_GOOGLE, BUILD_TR);
        OpenIAB.mapSku(BUILD_NR, OpenIAB_Android.STORE_GOOGLE, BUILD_NR);
        OpenIAB.mapSku(BUILD_PR, OpenIAB_Android.STORE_GOOGLE, BUILD_PR);
        OpenIAB.mapSku(BUILD_KE, OpenIAB_Android.STORE_GOOGLE, BUILD_KE);
        OpenIAB.mapSku(BUILD_OH, OpenIAB_Android.STORE_GOOGLE, BUILD_OH);

        Options options = new Options();
        options.checkInventory = true;
        options.prefferedStoreNames = new[] { OpenIAB_Android.STORE_GOOGLE };
        // VERIFY_ONLY_KNOWN limits purchase signature checks to stores listed in storeKeys, which
        // here is only the Google store.
        options.verifyMode = OptionsVerifyMode.VERIFY_ONLY_KNOWN;
        options.storeKeys.Add(OpenIAB_Android.STORE_GOOGLE, GOOGLE_PLAY_PUBLIC_KEY);
        // INSTALLER_THEN_BEST_FIT tries the store that installed the app first, then falls back to
        // the best available store.
        options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;
        // init must follow all mapSku calls; its result arrives later through
        // billingSupportedEvent or billingNotSupportedEvent.
        OpenIAB.init(options);
    }

    bool VerifyDeveloperPayload(string developerPayload)
    {
        return true;
    }

    public void BuyRemoveAds()
    {
        // The wait text appears at once, and the outcome later replaces it from
        // PurchaseSucceededEvent or PurchaseFailedEvent.
        UIController.Instance.purchaseStatusText.text = GamePreferences.Instance.Language == 0 ? "PLEASE WAIT.." : "PROSÍM ČAKAJTE";
        OpenIAB.purchaseProduct(NO_ADS, string.Empty);
    }

    public void BuyBuilding(int index)
    {
        SelectBuildController.Instance.purchaseStatusText.text = GamePreferences.Instance.Language == 0 ? "PLEASE WAIT.." : "PROSÍM ČAKAJTE";
        // Indexes 1 to 7 select a building product; 0 or any other value matches no case, so only
        // the wait text changes.
        switch (index)
        {
            case 1:
                OpenIAB.purchaseProduct(BUILD_BB, string.Empty);
                break;
            case 2:
                OpenIAB.purchaseProduct(BUILD_BA, string.Empty);
                break;
            case 3:
                OpenIAB.purchaseProduct(BUILD_TR, string.Empty);
                break;
            case 4:
                OpenIAB.purchaseProduct(BUILD_NR, string.Empty);
                break;
            case 5:
                OpenIAB.purchaseProduct(BUILD_PR, string.Empty);
                break;
            case 6:
                OpenIAB.purchaseProduct(BUILD_KE, string.Empty);
                break;
            case 7:
                OpenIAB.purchaseProduct(BUILD_OH, string.Empty);
                break;
        }
    }

    #region IAB_EVENT_CALLBACKS
    void BillingSupportedEvent()
    {
        // Queries all eight product ids; the answer arrives in QueryInventorySucceededEvent or
        // QueryInventoryFailedEvent.
        OpenIAB.queryInventory(new[] { NO_ADS, BUILD_BB, BUILD_BA, BUILD_TR, BUILD_NR, BUILD_PR, BUILD_KE, BUILD_OH });
    }

    void BillingNotSupportedEvent(string error)
    {
    }

    void QueryInventorySucceededEvent(Inventory inventory)
    {
        // GetPurchase returns null for a product the user does not own, so only owned products are
        // restored; restoring a flag that is already set just writes 1 again.
        Purchase removeAds = inventory.GetPurchase(NO_ADS);
        if (removeAds != null && VerifyDeveloperPayload(removeAds.DeveloperPayload))
        {
            NoAdsPurchase();
        }
        Purchase bb = inventory.GetPurchase(BUILD_BB);
        if (bb != null && VerifyDeveloperPayload(bb.DeveloperPayload))
        {
            // UnlockBuilding also plays its sound and refreshes both UIs for each owned building
            // found here.
            UnlockBuilding(1);
        }
        Purchase ba = inventory.GetPurchase(BUILD_BA);
        if (ba != null && VerifyDeveloperPayload(ba.DeveloperPayload))
        {
            UnlockBuilding(2);
        }
        Purchase tr = inventory.GetPurchase(BUILD_TR);
        if (tr != null && VerifyDeveloperPayload(tr.DeveloperPayload))
        {
            UnlockBuilding(3);
        }
        Purchase nr = inventory.GetPurchase(BUILD_NR);
        if (nr != null && VerifyDeveloperPayload(nr.DeveloperPayload))
        {
            UnlockBuilding(4);
        }
        Purchase pr = inventory.GetPurchase(BUILD_PR);
        if (pr != null && VerifyDeveloperPayload(pr.DeveloperPayload))
        {
            UnlockBuilding(5);
        }
        Purchase ke = inventory.GetPurchase(BUILD_KE);
        if (ke != null && VerifyDeveloperPayload(ke.DeveloperPayload))
        {
            UnlockBuilding(6);
        }
        Purchase oh = inventory.GetPurchase(BUILD_OH);
        if (oh != null && VerifyDeveloperPayload(oh.DeveloperPayload))
        {
            UnlockBuilding(7);
        }
    }
    void QueryInventoryFailedEvent(string error)
    {
    }

    void PurchaseSucceededEvent(Purchase purchase)
    {
        // A purchase whose payload is rejected is ignored: no flag is set and the wait text stays.
        if (!VerifyDeveloperPayload(purchase.DeveloperPayload))
        {
            return;
        }
        // Sku is compared with the product constants, and an unknown Sku falls through with no
        // effect.
        switch (purchase.Sku)
        {
            case NO_ADS:
                // The ad-removal result goes to the main UI text, while the building results go to
                // the building selection screen's text.
                UIController.Instance.purchaseStatusText.text = GamePreferences.Instance.Language == 0 ? "PURCHASE SUCCEEDED!" : "NÁKUP ÚSPEŠNÝ!";
                NoAdsPurchase();
                break;
            case BUILD_BB:
                SelectBuildController.Instance.purchaseStatusText.text = GamePreferences.Instance.Language == 0 ? "PURCHASE SUCCEEDED!" : "NÁKUP ÚSPEŠNÝ!";
                UnlockBuilding(1);
                break;
            case BUILD_BA:
                SelectBuildController.Instance.purchaseStatusText.text = GamePreferences.Instance.Language == 0 ? "PURCHASE SUCCEEDED!" : "NÁKUP ÚSPEŠNÝ!";
                UnlockBuilding(2);
                break;
            case BUILD_TR:
                SelectBuildController.Instance.purchaseStatusText.text = GamePreferences.Instance.Language == 0 ? "PURCHASE SUCCEEDED!" : "NÁKUP ÚSPEŠNÝ!";
                UnlockBuilding(3);
                break;
            case BUILD_NR:
                SelectBuildController.Instance.purchaseStatusText.text = GamePreferences.Instance.Language == 0 ? "PURCHASE SUCCEEDED!" : "NÁKUP ÚSPEŠNÝ!";
                UnlockBuilding(4);
                break;
            case BUILD_PR:
                SelectBuildController.Instance.purchaseStatusText.text = GamePreferences.Instance.Language == 0 ? "PURCHASE SUCCEEDED!" : "NÁKUP ÚSPEŠNÝ!";
                UnlockBuilding(5);
                break;
            case BUILD_KE:
                SelectBuildController.Instance.purchaseStatusText.text = GamePreferences.Instance.Language == 0 ? "PURCHASE SUCCEEDED!" : "NÁKUP ÚSPEŠNÝ!";
                UnlockBuilding(6);
                break;
            case BUILD_OH:
                SelectBuildController.Instance.purchaseStatusText.text = GamePreferences.Instance.Language == 0 ? "PURCHASE SUCCEEDED!" : "NÁKUP ÚSPEŠNÝ!";
                UnlockBuilding(7);
                break;
        }
    }

    void NoAdsPurchase()
    {
        // The flag is saved first, then the banner is hidden and the UI is redrawn so it can react
        // to the new NoAds value.
        GamePreferences.Instance.NoAds = 1;
        AdsController.Instance.ShowBanner(false);
        UIController.Instance.UpdateUI();
    }

    void UnlockBuilding(int index)
    {
        // Indexes follow BuyBuilding, so 1 to 7 set Build1 to Build7; any other index sets nothing
        // but still plays the sound and refreshes the UI.
        switch (index)
        {
            case 1:
                GamePreferences.Instance.Build1 = 1;
                break;
            case 2:
                GamePreferences.Instance.Build2 = 1;
                break;
            case 3:
                GamePreferences.Instance.Build3 = 1;
                break;
            case 4:
                GamePreferences.Instance.Build4 = 1;
                break;
            case 5:
                GamePreferences.Instance.Build5 = 1;
                break;
            case 6:
                GamePreferences.Instance.Build6 = 1;
                break;
            case 7:
                GamePreferences.Instance.Build7 = 1;
                break;
        }
        Music.Instance.PlaySound(7);
        UIController.Instance.UpdateUI();
        SelectBuildController.Instance.UpdateSelectBuildUI();
    }

    void PurchaseFailedEvent(int errorCode, string errorMessage)
    {
        // The current GameStatus decides where the cancel message goes: 6 writes to the main UI
        // text and 8 to the building selection text, and any other status shows nothing.
        if (GameController.Instance.GameStatus == 6)
        {
            UIController.Instance.purchaseStatusText.text = GamePreferences.Instance.Language == 0 ? "PURCHASE CANCELLED!" : "NÁKUP PRERUŠENÝ!";
        }
        if (GameController.Instance.GameStatus == 8)
        {
            SelectBuildController.Instance.purchaseStatusText.text = GamePreferences.Instance.Language == 0 ? "PURCHASE CANCELLED!" : "NÁKUP PRERUŠENÝ!";
        }
    }

    void ConsumePurchaseSucceededEvent(Purchase purchase)
    {
        // Uses the same GameStatus 6 or 8 routing as PurchaseFailedEvent.
        if (GameController.Instance.GameStatus == 6)
        {
            UIController.Instance.purchaseStatusText.text = GamePreferences.Instance.Language == 0 ? "PURCHASE SUCCEEDED!" : "NÁKUP ÚSPEŠNÝ!";
        }
        if (GameController.Instance.GameStatus == 8)
        {
            SelectBuildController.Instance.purchaseStatusText.text = GamePreferences.Instance.Language == 0 ? "PURCHASE SUCCEEDED!" : "NÁKUP ÚSPEŠNÝ!";
        }
    }

    void ConsumePurchaseFailedEvent(string error)
    {
        if (GameController.Instance.GameStatus == 6)
        {
            UIController.Instance.purchaseStatusText.text = GamePreferences.Instance.Language == 0 ? "PURCHASE CANCELLED!" : "NÁKUP PRERUŠENÝ!";
        }
        if (GameController.Instance.GameStatus == 8)
        {
            SelectBuildController.Instance.purchaseStatusText.text = GamePreferences.Instance.Language == 0 ? "PURCHASE CANCELLED!" : "NÁKUP PRERUŠENÝ!";
        }
    }
    #endregion

}
