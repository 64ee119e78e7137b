/*
 * Wraps Unity IAP around a single remove-ads purchase. Awake restores the no-ads flag from
 * PlayerPrefs, Start registers every product in the default catalog and starts initialisation, and
 * OnInitialized keeps the controller and extension provider that IsInitialized checks before any
 * buy or restore. ProcessPurchase does not branch on product ID: every completed purchase hides
 * the banner, sets isNoAds and saves it. Restores are only sent on Apple platforms, and their
 * outcome comes back through HandleRestored.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class PurchaseManager : MonoBehaviour, IStoreListener
{

    string[] kProducts = {"No_Ads"};

    IStoreController controller;
    IExtensionProvider extension;
    //Bool
    public static bool isNoAds = false;

    void Awake()
    {
        //for remove ads 
        string _isNoads = PlayerPrefs.GetString("noads");
        // Only the exact value "true", as written by ProcessPurchase, turns the static flag on, so
        // other classes can read it from Awake onwards.
        if (_isNoads != null && _isNoads == "true")
        {
            isNoAds = true;
        }
    }
    // Use this for initialization
    void Start()
    {
        InitializePurchasing();
    }

    private bool IsInitialized()
    {
        //用户无法严重是不是已经出服化
        return controller != null && extension != null;
    }

    private void InitializePurchasing()
    {
        // Returns early once both store objects exist, so products are not registered a second
        // time.
        if (IsInitialized())
        {
            Debug.Log("初始化失败");
            return; //已经初始化
        }
       
        //对商品/产品进行注册
        StandardPurchasingModule module = StandardPurchasingModule.Instance();
        // Only affects the fake store used when no real store is present, where it shows a
        // standard buy dialog.
        module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;

        //通过模式构造生成intry谷歌和苹果应用商店，加载策划（products.xml）配置文件
        var builder = ConfigurationBuilder.Instance(module);

        //遍历策划（product.xml）配置文件
        foreach (var item in ProductCatalog.LoadDefaultCatalog().allProducts)
        {
            // Products with store-specific IDs are registered with that mapping per store; the
            // rest are registered under their catalog ID alone.
            if (item.allStoreIDs.Count > 0)
            {
                var ids = new IDs();
                foreach (var storeID in item.allStoreIDs)
                {
                    ids.Add(storeID.id, storeID.store);
                }
                builder.AddProduct(item.id, item.type, ids);
            }
            else
            {
                builder.AddProduct(item.id, item.type);
            }
            Debug.Log("product:" + item.id);
        }

        //构造的intry丢给内购功能
        UnityPurchasing.Initialize(this, builder);

    }

    #region iStoreListionlistionl
    /// <summary>
    /// After these assignments IsInitialized returns true, which enables buying and restoring.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("初始化成功");
        this.controller = controller;
        this.extension = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("初始化失败");
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // The loading overlay opened in OnPurchaseClicked or RestorePurchases is closed first,
        // then success is shown.
        UIManager.Instance.ToggleLoading(false);
        UIManager.Instance.ShowHud(HUDCategory.HUDCategorySuccess);
        Debug.Log("购买成功！");

        string id = e.purchasedProduct.definition.id;
        AdsManager.Instance.SwitchBanner(false);
        isNoAds = true;
        PlayerPrefs.SetString("noads", "true");


        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues.Add("af_revenue", "1");
        eventValues.Add("af_currency", "USD");
        AppsFlyer.trackRichEvent("af_purchase", eventValues);

        StatServer.Instance.PaySucc(299, 1);
        // Complete tells Unity IAP the purchase is fully handled and does not need to be delivered
        // again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // The overlay closes and the failure HUD is shown for every reason; the branches below
        // only log which reason it was.
        UIManager.Instance.ToggleLoading(false);
        UIManager.Instance.ShowHud(HUDCategory.HUDCategoryFail);
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

        //判断失败原因
        if (failureReason == PurchaseFailureReason.UserCancelled)
        {
            Debug.Log("用户取消交易");
        }
        else if (failureReason == PurchaseFailureReason.ExistingPurchasePending)
        {
            Debug.Log("上一笔交易还未完成");
        }
        else if (failureReason == PurchaseFailureReason.PaymentDeclined)
        {
            Debug.Log("拒绝付款");
        }
        else if (failureReason == PurchaseFailureReason.ProductUnavailable)
        {
            Debug.Log("商品不可用");
        }
        else if (failureReason == PurchaseFailureReason.PurchasingUnavailable)
        {
            Debug.Log("支付不可用");
        }
        else
        {
            Debug.Log("位置错误");
        }
    }
    #endregion

    /// <summary>
    /// Not an IStoreListener callback; it only shows the success UI and does not set isNoAds.
    /// </summary>
    public void OnPurchaseComplete(Product product)
    {
        UIManager.Instance.ToggleLoading(false);
        UIManager.Instance.ShowHud(HUDCategory.HUDCategorySuccess);
        Debug.Log("购买成功！手动回调");
    }

    #region 响应玩家操作

    /// <summary>
    /// 玩家点击了购买
    /// </summary>
    /// <param name="productId">商品数据库中的id</param>
    public void OnPurchaseClicked(string productId)
    {
        // The overlay is shown only when a purchase actually starts; an unknown or unavailable
        // product, or an uninitialised store, just logs.
        Debug.Log("OnPurchaseClicked:::::" + productId);
        //判断内购系统是否已经出服画加载，失败了就禁用内购功能，防止报错
        if (IsInitialized())
        {
            Debug.Log("Buy ProductID: " + productId);

            //productId是我们自己定义的商品ID，根据此ID去找 intry的对应id
            Product pt = this.controller.products.WithID(productId);
            //根据自定义商品ID，去查找商品信息
            if (pt != null && pt.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", pt.definition.id));

                UIManager.Instance.ToggleLoading(true);

                //购买的入口
                this.controller.InitiatePurchase(pt);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("没出初始化");
        }
    }
    /// <summary>
    /// 当前游戏是不是需要恢复购买
    /// </summary>
    public void OnRestore()
    {
        // In the editor a restore is reported as successful without contacting any store.
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            UIManager.Instance.ToggleLoading(false);
            UIManager.Instance.ShowHud(HUDCategory.HUDCategorySuccess);
            Debug.Log("Restore success!");
        }
        else
        {
            RestorePurchases();
        }
    }

    /// <summary>
    /// 恢复购买 ，只有在 ios平台才有
    /// </summary>
    public void RestorePurchases()
    {
        //判断内购系统是否已经出服画加载，失败了就禁用内购功能，防止报错
        if (!IsInitialized())
        {
            Debug.Log("没出初始化");
            return;
        }

        // Only Apple platforms send a restore request; Android returns without a call or a log.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {

            //事物用来做支付的，保证钱到账
            IAppleExtensions apple = extension.GetExtension<IAppleExtensions>();
            // The overlay stays on until HandleRestored closes it, whatever the result.
            UIManager.Instance.ToggleLoading(true);
            apple.RestoreTransactions(HandleRestored);
        }
        else if (Application.platform != RuntimePlatform.Android)
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    void HandleRestored(bool result)
    {
        UIManager.Instance.ToggleLoading(false);
        if (result)
        {
            Debug.Log("Restore success!");
            UIManager.Instance.ShowHud(HUDCategory.HUDCategorySuccess);
        }
        else
        {
            Debug.Log("Restore Failed!");
            UIManager.Instance.ShowHud(HUDCategory.HUDCategoryFail);
        }
    }

    public void ClosePanel_Shop()
    {
        // Deactivates the whole GameObject this component is on, then clears the loading overlay.
        this.gameObject.SetActive(false);
        UIManager.Instance.ToggleLoading(false);
    }

    #endregion




}
