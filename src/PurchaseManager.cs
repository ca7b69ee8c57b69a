using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// アプリ内課金（コイン5種類、消費型）．タイトルに置かれた最初の一つがシーンをまたいで残る．
/// </summary>
public class PurchaseManager : ManagerBase<PurchaseManager>, IStoreListener {

	/// <summary>
	/// This stays null until OnInitialized, and BuyConsumable does nothing before then.
	/// </summary>
	public static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider;

	/// <summary>BuyGoldManager.coinList の順（アイテム1が添字0）</summary>
	public static readonly string[] PRODUCT_ID_LIST = { "coin_1000", "coin_7000", "coin_20000", "coin_50000", "coin_150000" };

	void Awake() {
		// Any object that is not Instance destroys itself before Init, so the store is initialised
		// once.
		if(Instance != this) {
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		Init();
	}

	public override void Init() {
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		for(int i = 0; i < PRODUCT_ID_LIST.Length; i++) {
			builder.AddProduct(PRODUCT_ID_LIST[i], ProductType.Consumable);
		}
		UnityPurchasing.Initialize(this, builder);
	}

	public override void InitFinished() {
	}

	public void BuyConsumable(int index) {
		if(m_StoreController == null) {
			Debug.Log("BuyConsumable FAIL. Not initialized.");
			return;
		}
		// index is 0-based; a value outside PRODUCT_ID_LIST throws.
		Product product = m_StoreController.products.WithID(PRODUCT_ID_LIST[index]);
		if(product != null && product.availableToPurchase) {
			Debug.Log("Purchasing product: " + product.definition.id);
			m_StoreController.InitiatePurchase(product);
		} else {
			Debug.Log("BuyConsumable FAIL. Not purchasing product.");
		}
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
		InitFinished();
	}

	public void OnInitializeFailed(InitializationFailureReason error) {
		Debug.Log("OnInitializeFailed: " + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
		int index = Array.IndexOf(PRODUCT_ID_LIST, args.purchasedProduct.definition.id);
		if(index >= 0) {
			// AddCoin takes the 1-based item number, so coin_7000 (index 1) is item 2.
			ManagerBase<BuyGoldManager>.Instance.AddCoin(index + 1);
		}
		// Complete is returned even for an unknown product id, so the store treats it as
		// delivered.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
		Debug.Log("OnPurchaseFailed: " + product.definition.id + " " + failureReason);
	}
}
