// Stand-in for the OUYA SDK: the console's pads (raw axis and button codes per player, as the
// host holds them), the store's ready flag, and the receipts and purchase listeners. There is no
// store here: a purchase answers unpaid, unless a test's own call has set the store to sell.
using System.Collections.Generic;

public class OuyaSDK {

	public interface IRequestPurchaseListener {
		void RequestPurchaseOnSuccess(Product product);
		void RequestPurchaseOnFailure(int errorCode, string errorMessage);
		void RequestPurchaseOnCancel();
	}

	public interface IRequestReceiptsListener {
		void RequestReceiptsOnSuccess(List<Receipt> receipts);
		void RequestReceiptsOnFailure(int errorCode, string errorMessage);
		void RequestReceiptsOnCancel();
	}

	public class Purchasable {
		public string productId;
	}

	public class Product {
		public string identifier;
	}

	public class Receipt {
		public string identifier;
	}

	static bool iapReady;
	static bool selling;
	static readonly List<Receipt> receipts = new List<Receipt>();
	static readonly List<IRequestPurchaseListener> purchaseListeners = new List<IRequestPurchaseListener>();
	static readonly List<IRequestReceiptsListener> receiptsListeners = new List<IRequestReceiptsListener>();

	/// <summary>The host says when the console's store is ready.</summary>
	public static void SetIAPInitComplete(bool ready) { iapReady = ready; }

	/// <summary>For a test's own call only: the store sells instead of answering unpaid.</summary>
	public static void SellForTest(bool sell) { selling = sell; }

	internal static void Reset() {
		iapReady = false;
		selling = false;
		receipts.Clear();
		purchaseListeners.Clear();
		receiptsListeners.Clear();
		OuyaInput.Reset();
	}

	public static bool isIAPInitComplete() { return iapReady; }

	public static void registerRequestPurchaseListener(IRequestPurchaseListener listener) { purchaseListeners.Add(listener); }
	public static void unregisterRequestPurchaseListener(IRequestPurchaseListener listener) { purchaseListeners.Remove(listener); }
	public static void registerRequestReceiptsListener(IRequestReceiptsListener listener) { receiptsListeners.Add(listener); }
	public static void unregisterRequestReceiptsListener(IRequestReceiptsListener listener) { receiptsListeners.Remove(listener); }

	public static void requestReceipts() {
		foreach (IRequestReceiptsListener l in receiptsListeners.ToArray())
			l.RequestReceiptsOnSuccess(new List<Receipt>(receipts));
	}

	public static void requestPurchase(Purchasable purchasable) {
		foreach (IRequestPurchaseListener l in purchaseListeners.ToArray()) {
			if (selling) {
				receipts.Add(new Receipt { identifier = purchasable.productId });
				l.RequestPurchaseOnSuccess(new Product { identifier = purchasable.productId });
			} else {
				l.RequestPurchaseOnFailure(-1, "No store is reachable");
			}
		}
	}

	public static class OuyaInput {
		static readonly Dictionary<int, Dictionary<int, float>> axes = new Dictionary<int, Dictionary<int, float>>();
		static readonly Dictionary<int, HashSet<int>> held = new Dictionary<int, HashSet<int>>();
		static readonly Dictionary<int, HashSet<int>> before = new Dictionary<int, HashSet<int>>();

		/// <summary>The host holds these on the player's pad from now on; buttons count as newly pressed.</summary>
		public static void Hold(int player, IDictionary<int, float> axisValues, IEnumerable<int> buttons) {
			axes[player] = axisValues == null ? new Dictionary<int, float>() : new Dictionary<int, float>(axisValues);
			held[player] = buttons == null ? new HashSet<int>() : new HashSet<int>(buttons);
			before[player] = new HashSet<int>();
		}

		internal static void Reset() {
			axes.Clear();
			held.Clear();
			before.Clear();
		}

		internal static void EndFrame() {
			foreach (var p in held)
				before[p.Key] = new HashSet<int>(p.Value);
		}

		public static float GetAxis(int player, int axis) {
			return axes.TryGetValue(player, out var a) && a.TryGetValue(axis, out float v) ? v : 0f;
		}

		public static bool GetButton(int player, int button) {
			return held.TryGetValue(player, out var h) && h.Contains(button);
		}

		public static bool GetButtonDown(int player, int button) {
			return GetButton(player, button) && !(before.TryGetValue(player, out var b) && b.Contains(button));
		}
	}
}
