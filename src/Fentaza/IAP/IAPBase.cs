/*
 * Shared shape of an in-app purchase provider plus the data it passes around. A subclass's Init
 * fills Catalog and sets IsInitialized; Purchase, Restore and GetLocalizedPrice report through
 * callbacks carrying an IAPResult. Item data is layered: IAPItem holds identity and text, IAPPrice
 * adds type and pricing, and IAPReceipt adds store and transaction details.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.Purchasing;

namespace Fentaza.IAP
{
	/// <summary>
	/// Base class for In App Purchase.
	/// </summary>
	public abstract class IAPBase : MonoBehaviour
	{
		#region Delegates

		public Action<IAPReceipt> OnPurchase;

		#endregion

		public bool IsInitialized { get; protected set; }

		/// <summary>
		/// SandboxIAP sets this while a purchase is in flight and uses it to refuse a second one.
		/// </summary>
		public bool IsProcessing { get; protected set; }

		public List<IAPPrice> Catalog{ get; protected set; }
		public Dictionary<string, IAPReceipt> PurchaseHistory{ get; protected set; }

		protected IIAPService _iapService;

		/// <summary>
		/// Init the service.
		/// </summary>
		public abstract void Init(Action<IAPResult, List<IAPPrice>> callback);

		/// <summary>
		/// Initialize purchase via appstore.
		/// </summary>
		public abstract void Purchase(string itemId, Action<IAPResult, IAPReceipt> callback);

		/// <summary>
		/// Restore TransactionReceipt
		/// </summary>
		public abstract void Restore(Action<IAPResult, Dictionary<string, IAPReceipt>> callback);

		/// <summary>
		/// Gets the localized price.
		/// </summary>
		public abstract void GetLocalizedPrice(string itemId, Action<IAPResult, IAPPrice> callback);
	}

	[Serializable]
	/// <summary>
	/// General form of IAP Item.
	/// </summary>
	public class IAPItem
	{
		/// <summary>
		/// All four values are read-only after construction; IsActive defaults to true.
		/// </summary>
		public IAPItem(
			string itemId,
			string itemTitle,
			string itemDescription,
			bool isActive = true)
		{
			this.ItemId = itemId;
			this.ItemTitle = itemTitle;
			this.ItemDescription = itemDescription;
			this.IsActive = isActive;
		}

		public string ItemId { get; }
		public string ItemTitle { get; }
		public string ItemDescription { get; }

		public bool IsActive { get; }
	}

	[Serializable]
	public class IAPPrice : IAPItem
	{
		public IAPPrice(
			string itemId,
			string itemTitle,
			string itemDescription,
			bool isActive,
			ItemType type,
			decimal price,
			string localPrice,
			string currencyCode) : base(
				itemId,
				itemTitle,
				itemDescription,
				isActive)
		{
			this.Type = type;
			this.Price = price;
			this.LocalPrice = localPrice;
			this.CurrencyCode = currencyCode;
		}

		/// <summary>
		/// Unlike the read-only base properties, these four pricing fields are public and can be
		/// changed after construction.
		/// </summary>
		public ItemType Type;

		/// <summary>
		/// Value of the transaction.
		/// </summary>
		/// <value>The price to pay.</value>
		public decimal Price;

		/// <summary>
		/// LocalPrice is a display string kept separately from the numeric Price, so the two are
		/// not checked against each other.
		/// </summary>
		public string LocalPrice;
		public string CurrencyCode;
	}

	/// <summary>
	/// IAP receipt.
	/// </summary>
	[Serializable]
	public class IAPReceipt : IAPPrice
	{
		/// <summary>
		/// Receipts always pass true as isActive; the last four values are optional and stay null
		/// when omitted.
		/// </summary>
		public IAPReceipt(
			string itemId,
			string itemTitle,
			string itemDescription,
			ItemType type,
			decimal price,
			string localPrice,
			string currencyCode,
			AppStoreType appStore,
			string transactionId = null,
			string rawReceipt = null,
			string receipt = null,
			string signature = null) : base(
				itemId,
				itemTitle,
				itemDescription,
				true,
				type,
				price,
				localPrice,
				currencyCode)
		{
			this.TransactionId = transactionId;
			this.RawReceipt = rawReceipt;
			this.Receipt = receipt;
			this.AppStore = appStore;
			this.Signature = signature;
		}

		/// <summary>
		/// May be null, the constructor's default.
		/// </summary>
		public string TransactionId{ get; }

		public string Receipt{ get; }
		public string RawReceipt{ get; }

		public AppStoreType AppStore{ get; }

		// This is used for Google IAP.
		public string Signature{ get; }
	}
}
