// Stand-in for the store billing (the app stores' in-app purchases, also called QuavilixBillingManager): not the real thing; no store is reached, the catalogue is read from Resources/Data/BillingProducts.json and every purchase answers unpaid unless a test approves it; an approved one grants the product's gems and boosters (kept in the player's data under the booster's name).
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class PengiBillingManager : Singleton<PengiBillingManager> {
	private const string CatalogPath = "Data/BillingProducts";

	public enum PurchaseStatus {
		Purchased,
		Ask,
		Canceled,
		Failed
	}

	public delegate void PurchaseHandler(PurchaseStatus status, string sku, bool isSuccess, bool isCanceled);

	private class Catalog {
		public PengiProduct[] iap_screen_products = new PengiProduct[0];
		public PengiInGameProduct[] in_game_products = new PengiInGameProduct[0];
	}

	private Dictionary<string, PengiProduct> iapScreenProducts;
	private Dictionary<string, PengiInGameProduct> iapInGameProducts;
	private bool approveNextPurchase;

	public Dictionary<string, PengiProduct> IAPScreenProducts {
		get {
			LoadCatalog();
			return iapScreenProducts;
		}
	}

	public Dictionary<string, PengiInGameProduct> IAPInGameProducts {
		get {
			LoadCatalog();
			return iapInGameProducts;
		}
	}

	public void ApproveNextPurchaseForTest() {
		approveNextPurchase = true;
	}

	public void Purchase(string sku, string source, PurchaseHandler handler) {
		PengiProduct product = FindProduct(sku);
		if (product == null || !approveNextPurchase) {
			Debug.Log("PengiBillingManager: no store behind this stand-in, " + sku + " (" + source + ") is not paid");
			if (handler != null) {
				handler(PurchaseStatus.Failed, sku, false, false);
			}
			return;
		}
		approveNextPurchase = false;
		UserData.Instance.IncrementGems(GemsOf(product));
		GrantBoosters(product as PengiInGameProduct);
		if (handler != null) {
			handler(PurchaseStatus.Purchased, sku, true, false);
		}
	}

	public void ShowSuccessfulPurchaseResponse(PurchaseStatus status, PengiProduct product, NativeNotification.DialogResult onClosed) {
		if (status == PurchaseStatus.Ask) {
			NativeNotification.Show("Purchase pending", "Your purchase is waiting for approval", onClosed);
		}
		else {
			NativeNotification.Show("Thank you!", "Your purchase was successful", onClosed);
		}
	}

	private PengiProduct FindProduct(string sku) {
		if (sku == null) {
			return null;
		}
		if (IAPScreenProducts.ContainsKey(sku)) {
			return IAPScreenProducts[sku];
		}
		if (IAPInGameProducts.ContainsKey(sku)) {
			return IAPInGameProducts[sku];
		}
		return null;
	}

	private static int GemsOf(PengiProduct product) {
		int gems = product.amount;
		PengiInGameProduct inGameProduct = product as PengiInGameProduct;
		if (inGameProduct != null) {
			foreach (PengiInGameProduct.RewardItem reward in inGameProduct.Rewards) {
				if (reward.type == PengiInGameProduct.RewardType.Gems || reward.type == PengiInGameProduct.RewardType.FreeGems) {
					gems += reward.amonut;
				}
			}
		}
		return gems;
	}

	private static void GrantBoosters(PengiInGameProduct product) {
		if (product == null) {
			return;
		}
		foreach (PengiInGameProduct.RewardItem reward in product.Rewards) {
			if (reward.type != PengiInGameProduct.RewardType.Gems && reward.type != PengiInGameProduct.RewardType.FreeGems) {
				string booster = reward.type.ToString();
				UserData.SetValue(booster, UserData.GetValueInt(booster, 0) + reward.amonut, true);
			}
		}
	}

	private void LoadCatalog() {
		if (iapScreenProducts != null) {
			return;
		}
		Catalog catalog = null;
		TextAsset asset = Resources.Load<TextAsset>(CatalogPath);
		if (asset != null) {
			catalog = JsonConvert.DeserializeObject<Catalog>(asset.text);
		}
		if (catalog == null) {
			Debug.LogError("PengiBillingManager - no catalogue at Resources/" + CatalogPath);
			catalog = new Catalog();
		}
		iapScreenProducts = new Dictionary<string, PengiProduct>();
		foreach (PengiProduct product in catalog.iap_screen_products) {
			iapScreenProducts[product.code] = product;
		}
		iapInGameProducts = new Dictionary<string, PengiInGameProduct>();
		foreach (PengiInGameProduct product in catalog.in_game_products) {
			iapInGameProducts[product.code] = product;
		}
	}
}
