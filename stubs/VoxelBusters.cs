// Stands in for VoxelBusters Native Plugins' billing: no store here; it answers on a later frame, unpaid unless a test sets paidForTest.
using System;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
	public class NPBinding : MonoBehaviour
	{
		public static Billing Billing = new Billing();

		void Awake ()
		{
			DontDestroyOnLoad(gameObject);
		}

		void Update ()
		{
			Billing.Answer();
		}
	}

	public class NPSettings
	{
		public static BillingSettings Billing = new BillingSettings();
	}

	public class BillingSettings
	{
		/// <summary>
		/// The product list here is fixed to this one identifier, whereas the plug-in reads its
		/// products from the billing settings configured for the project.
		/// </summary>
		public BillingProduct[] Products = { new BillingProduct { ProductIdentifier = "removeads" } };
	}

	public class BillingProduct
	{
		public string ProductIdentifier;

		public override string ToString ()
		{
			return "BillingProduct " + ProductIdentifier;
		}
	}

	public enum eBillingTransactionVerificationState
	{
		SUCCESS,
		FAILED
	}

	public enum eBillingTransactionState
	{
		PURCHASED,
		FAILED
	}

	public class BillingTransaction
	{
		public eBillingTransactionVerificationState VerificationState;
		public eBillingTransactionState TransactionState;
	}

	public class Billing
	{
		public static bool paidForTest;
		public static event Action<BillingProduct[], string> DidFinishRequestForBillingProductsEvent;
		public static event Action<BillingTransaction> DidFinishProductPurchaseEvent;
		public static event Action<BillingTransaction[], string> DidFinishRestoringPurchasesEvent;
		Action answer;

		public void RequestForBillingProducts (BillingProduct[] products)
		{
			answer += () => DidFinishRequestForBillingProductsEvent?.Invoke(products, null);
		}

		public void BuyProduct (BillingProduct product)
		{
			answer += () => DidFinishProductPurchaseEvent?.Invoke(Transaction());
		}

		public void RestorePurchases ()
		{
			answer += () => DidFinishRestoringPurchasesEvent?.Invoke(paidForTest ? new[] { Transaction() } : new BillingTransaction[0], null);
		}

		internal void Answer ()
		{
			Action now = answer;
			answer = null;
			now?.Invoke();
		}

		BillingTransaction Transaction ()
		{
			if (paidForTest)
				return new BillingTransaction { VerificationState = eBillingTransactionVerificationState.SUCCESS, TransactionState = eBillingTransactionState.PURCHASED };
			return new BillingTransaction { VerificationState = eBillingTransactionVerificationState.FAILED, TransactionState = eBillingTransactionState.FAILED };
		}
	}
}
