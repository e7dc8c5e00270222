using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

/// <summary>
/// 인앱 매니저 클래스
/// 상품 : 구글 플레이, 애플 스토어
/// </summary>
public class InAppManager : Singleton<InAppManager>, IStoreListener
{

    #region [멤버 변수]

    /// <summary>이벤트, 구입 성공 이벤트</summary>
    public Action<PurchaseEventArgs> OnPurchased = null;

    /// <summary>이벤트, 결제 실패 이벤트</summary>
    public Action<Product, PurchaseFailureReason> purchaseFailedHandler = null;

    /// <summary>인앱 컨트롤러</summary>
    private IStoreController m_Controller = null;

    /// <summary>Apple 확장</summary>
    private IAppleExtensions m_AppleExtensions = null;

    public bool IsReady = false;
    #endregion

    #region [생성 함수]

    /// <summary>
    /// 생성자
    /// </summary>
    protected InAppManager()
    {
    }

    #endregion

    #region [MonoBehaviour 함수]

    /// <summary>
    /// 초기화
    /// </summary>
    public void Awake()
    {
        // Initialization starts here but finishes asynchronously. IsReady stays false until
        // OnInitialized runs.
        IniyIAP();
    }

    #endregion

    #region [IStoreListener 함수 (인앱 전용 이벤트 추상 함수)]

    /// <summary>
    /// 인앱 초기화
    /// 초기화 상태 변수, 스토어 컨트롤러, 인앱 아이템 등록
    /// </summary>
    public void IniyIAP()
    {
        // 인앱 모듈, Google Play용
        StandardPurchasingModule module = StandardPurchasingModule.Instance();
        // 인앱 빌더
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(module);
        builder.Configure<IGooglePlayConfiguration>().SetPublicKey("YOUR_GOOGLE_PLAY_PUBLIC_KEY");

        // 아이템 데이터
        builder.AddProduct("tpa_coin_60", ProductType.Consumable);
        // Every product, including the starter pack, is consumable, so the store lets each one be
        // bought again.
        builder.AddProduct("tpa_coin_110", ProductType.Consumable);
        builder.AddProduct("tpa_coin_230", ProductType.Consumable);
        builder.AddProduct("tpa_coin_500", ProductType.Consumable);
        builder.AddProduct("tpa_coin_1100", ProductType.Consumable);
        builder.AddProduct("tpa_stater_pack", ProductType.Consumable);

        // The result arrives through OnInitialized or OnInitializeFailed on this listener.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// 인앱 초기화 완료시 호출됨
    /// </summary>
    /// <param name="controller">스토어 컨트롤러</param>
    /// <param name="extensions">확장 기능</param>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.m_Controller = controller;
        // Deferred purchases, where the purchase waits for approval, are reported to OnDeferred
        // instead of succeeding or failing.
        this.m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
        this.m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);
                        
        // This is set only after the controller is stored, so IsReady being true means the
        // controller is non-null.
        this.IsReady = true;

        foreach (Product product in controller.products.all)
        {           
            if (product.availableToPurchase == true)
            {
            }
        }
    }

    /// <summary>
    /// 지정한 상품의 정보 얻기
    /// </summary>
    /// <param name="idString">문자열 ID</param>
    /// <returns>Product</returns>
    public Product GetProduct(string idString)
    {
        // A null controller means initialization has not completed or has failed.
        if (this.m_Controller == null)
        {
            return null;
        }

        // The lookup uses the store-specific ID, while PurchaseItem uses WithID. These match here
        // because no store overrides are configured.
        return this.m_Controller.products.WithStoreSpecificID(idString);
    }

    /// <summary>
    /// 지정한 상품 가격 문자열 얻기
    /// </summary>
    /// <param name="idString">문자열 ID</param>
    /// <returns>상품 가격 문자열</returns>
    public string GetProductMoneyString(string idString)
    {
        if (this.m_Controller == null)
        {
            // "none" is shown as the price text until the store is ready.
            return "none";
        }

        // idString must be a registered product, because the lookup result is dereferenced without
        // a check.
        return this.m_Controller.products.WithStoreSpecificID(idString).metadata.localizedPriceString;
    }

    /// <summary>
    /// 해당 상품의 가격 얻기
    /// </summary>
    public decimal GetProductPrice(string idString)
    {
        if (this.m_Controller == null)
        {
            // A price of zero is returned until the store is ready.
            return new decimal(0);
        }

        return this.m_Controller.products.WithStoreSpecificID(idString).metadata.localizedPrice;
    }

    /// <summary>
    /// 해당 상품의 통화 단위 얻기
    /// </summary>
    public string GetProductCurrencyCode(string idString)
    {
        if (this.m_Controller == null)
        {
            return string.Empty;
        }

        return this.m_Controller.products.WithStoreSpecificID(idString).metadata.isoCurrencyCode;
    }

    /// <summary>
    /// 구입 성공 (상품 아이템이 구입 성공 상태임)
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        if (this.OnPurchased != null)
        {
            this.OnPurchased(e);
        }

        // Complete ends the transaction as soon as the handler returns, so the store will not
        // deliver it again. The handler must grant the items synchronously.
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// 구입 실패
    /// </summary>
    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        Debug.Log("Purchase failed: " + item.definition.id);
        Debug.Log(r);

        if (this.purchaseFailedHandler != null)
        {
            // This is the handler from the most recent PurchaseItem call, which may be null.
            this.purchaseFailedHandler(item, r);
        }
    }

    /// <summary>
    /// 초기화 실패
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Billing failed to initialize!");

        switch (error)
        {
            case InitializationFailureReason.AppNotKnown:                        
                Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
                break;
            case InitializationFailureReason.PurchasingUnavailable:
                // Ask the user if billing is disabled in device settings.                            
                Debug.Log("Billing disabled!");
                break;
            case InitializationFailureReason.NoProductsAvailable:
                // Developer configuration error; check product metadata.                            
                Debug.Log("No products available for purchase!");
                break;
        }

        // Getters keep returning their not-ready defaults because the controller is never set.
        IsReady = false;
    }

    /// <summary>
    /// 결제 복원됨 (Apple 전용)
    /// </summary>
    private void OnTransactionsRestored(bool success)
    {
        Debug.Log("Transactions restored.");
    }

    /// <summary>
    /// 연기 (Apple 전용)
    /// </summary>
    private void OnDeferred(Product item)
    {
        Debug.Log("Purchase deferred: " + item.definition.id);
    }

    #endregion

    #region [멤버 함수]

    /// <summary>
    /// 지정한 상품 구입
    /// </summary>
    /// <param name="id">문자열 ID</param>
    /// <param name="_onPurchased">구입 성공 콜백</param>
    /// <param name="_onFailed">구입 실패 콜백</param>
    public void PurchaseItem(string id, Action<PurchaseEventArgs> _onPurchased, Action<Product, PurchaseFailureReason> _onFailed = null)
    {
        // The handlers are replaced on every call, so only the latest caller is notified.
        // ProcessPurchase also uses them for purchases that this call did not start.
        this.OnPurchased = _onPurchased;
        this.purchaseFailedHandler = _onFailed;

        // This requires IsReady, because m_Controller is null before initialization.
        this.m_Controller.InitiatePurchase(this.m_Controller.products.WithID(id));
    }

    #endregion

}
