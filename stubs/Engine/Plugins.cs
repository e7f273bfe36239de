// Stand-in for the game's other plug-ins: iTween (animations run over the frame loop), tk2d (2D sprites and
// text meshes: they hold what they show), the fog-of-war plug-in (its settings only: nothing is drawn),
// Partytrack (analytics: it only logs) and the Google Play billing plug-in (GoogleIAB, GoogleIABManager's
// events, GooglePurchase, GoogleSkuInfo), which answers every purchase unpaid unless a test sets it to pay.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Game.Tests")]

/// <summary>
/// iTween: each call adds an iTween component to the target that runs over "time" seconds of the frame loop.
/// RotateTo turns to the given euler angles (linearly); ShakePosition shakes around the start position and
/// ends there. Stop removes running tweens (a stopped shake puts the object back where it started).
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutCirc }

	enum Kind { Rotate, Shake }

	Kind kind_;
	float duration_;
	float elapsed_;
	Vector3 from_;
	Vector3 to_;
	Vector3 amount_;
	bool stopped_;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	static float Get(Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	static iTween Launch(GameObject target, Kind kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind_ = kind;
		tween.duration_ = Math.Max(0f, Get(args, "time", 1f));
		return tween;
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, Kind.Rotate, args);
		Vector3 from = target.transform.eulerAngles;
		tween.from_ = from;
		tween.to_ = new Vector3(Get(args, "x", from.x), Get(args, "y", from.y), Get(args, "z", from.z));
		if (tween.duration_ <= 0f) tween.Finish();
	}

	public static void ShakePosition(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, Kind.Shake, args);
		tween.from_ = target.transform.localPosition;
		tween.amount_ = new Vector3(Get(args, "x", 0f), Get(args, "y", 0f), Get(args, "z", 0f));
		if (tween.duration_ <= 0f) tween.Finish();
	}

	/// <summary>Stops every running tween.</summary>
	public static void Stop()
	{
		foreach (GameObject go in Engine.Objects) Stop(go);
	}

	/// <summary>Stops the tweens running on the object.</summary>
	public static void Stop(GameObject target)
	{
		if (target == null) return;
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			if (tween.stopped_) continue;
			if (tween.kind_ == Kind.Shake) tween.transform.localPosition = tween.from_;
			tween.End();
		}
	}

	void Update()
	{
		if (stopped_) return;
		elapsed_ += Time.deltaTime;
		if (elapsed_ >= duration_) { Finish(); return; }
		float t = elapsed_ / duration_;
		if (kind_ == Kind.Rotate)
			transform.eulerAngles = new Vector3(Turn(from_.x, to_.x, t), Turn(from_.y, to_.y, t), Turn(from_.z, to_.z, t));
		else
		{
			float fade = 1f - t;
			transform.localPosition = from_ + new Vector3(
				UnityEngine.Random.Range(-1f, 1f) * amount_.x * fade,
				UnityEngine.Random.Range(-1f, 1f) * amount_.y * fade,
				UnityEngine.Random.Range(-1f, 1f) * amount_.z * fade);
		}
	}

	/// <summary>An angle part of the way from a to b, the short way round.</summary>
	static float Turn(float a, float b, float t)
	{
		float d = (b - a) % 360f;
		if (d > 180f) d -= 360f;
		else if (d <= -180f) d += 360f;
		return a + d * t;
	}

	void Finish()
	{
		if (kind_ == Kind.Rotate) transform.eulerAngles = to_;
		else transform.localPosition = from_;
		End();
	}

	void End()
	{
		stopped_ = true;
		Destroy(this);
	}
}

/// <summary>A tk2d sprite: holds the sprite it shows and its colour.</summary>
public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	/// <summary>The name last given to SetSprite.</summary>
	public string CurrentSpriteName { get; private set; } = "";

	public void SetSprite(string spriteName) { CurrentSpriteName = spriteName ?? ""; }
}

/// <summary>A tk2d text mesh: holds its text and colour.</summary>
public class tk2dTextMesh : MonoBehaviour
{
	string text_ = "";
	public Color color = Color.white;

	public string text
	{
		get { return text_; }
		set { text_ = value ?? ""; }
	}
}

/// <summary>The fog-of-war manager: its colours only, as nothing is drawn.</summary>
public class FOWEffect : MonoBehaviour
{
	public Color unexploredColor = new Color(0.05f, 0.05f, 0.05f, 1f);
	public Color exploredColor = new Color(0.2f, 0.2f, 0.2f, 1f);
}

/// <summary>A unit or building that clears the fog around it: its range only.</summary>
public class FOWRevealer : MonoBehaviour
{
	public Vector2 range = Vector2.zero;
}

/// <summary>Hides a unit (and its UI objects) inside the fog; here everything stays as the game sets it.</summary>
public class FOWRenderers : MonoBehaviour
{
	public GameObject[] uiObject_ = new GameObject[1];
}

/// <summary>The Partytrack analytics SDK: it only logs.</summary>
public static class Partytrack
{
	public static void start(int appId, string appKey)
	{
		Debug.Log("Partytrack start " + appId);
	}

	public static void sendPayment(string itemName, int itemNum, string currency, double price)
	{
		Debug.Log("Partytrack payment " + itemName + " x" + itemNum + " " + price + " " + currency);
	}
}

/// <summary>A purchase's state, as Google Play reports it.</summary>
public enum GooglePurchaseState { Purchased, Canceled, Refunded }

/// <summary>A purchase Google Play reports.</summary>
public class GooglePurchase
{
	public string packageName { get; set; } = "";
	public string orderId { get; set; } = "";
	public string productId { get; set; } = "";
	public string developerPayload { get; set; } = "";
	public string type { get; set; } = "inapp";
	public long purchaseTime { get; set; }
	public GooglePurchaseState purchaseState { get; set; }
	public string purchaseToken { get; set; } = "";
	public string signature { get; set; } = "";
	public string originalJson { get; set; } = "";

	public override string ToString() { return "GooglePurchase " + productId + " order " + orderId; }
}

/// <summary>A product's details, as Google Play reports them.</summary>
public class GoogleSkuInfo
{
	public string productId { get; set; } = "";
	public string title { get; set; } = "";
	public string description { get; set; } = "";
	public string price { get; set; } = "";
	public string type { get; set; } = "inapp";

	public override string ToString() { return "GoogleSkuInfo " + productId + " " + price; }
}

/// <summary>The billing plug-in's events (what the game's GoogleIABEventListener subscribes to).</summary>
public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	/// <summary>(error message, response code): 1 is "user canceled".</summary>
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
	internal static void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
	internal static void PurchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
	internal static void PurchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
	internal static void ConsumeSucceeded(GooglePurchase purchase) { consumePurchaseSucceededEvent?.Invoke(purchase); }
	internal static void ConsumeFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }
}

/// <summary>
/// Google Play billing. No payment is ever taken here: purchaseProduct answers with purchaseFailedEvent
/// ("user canceled"), and consumeProduct of a product not owned answers consumePurchaseFailedEvent. Only a
/// test may switch it to pay (SetPaidForTest, visible to the Game.Tests assembly only): then purchaseProduct
/// answers purchaseSucceededEvent and the product is owned until consumeProduct answers
/// consumePurchaseSucceededEvent with it. Events are raised at once, inside the call.
/// </summary>
public static class GoogleIAB
{
	const string PackageName = "com.standin.game";
	const int UserCanceled = 1;
	static bool paid_;
	static int orders_;
	static readonly Dictionary<string, GooglePurchase> owned_ = new Dictionary<string, GooglePurchase>();

	/// <summary>Test-only: whether purchases are paid. Also forgets what was owned.</summary>
	internal static void SetPaidForTest(bool paid)
	{
		paid_ = paid;
		owned_.Clear();
	}

	public static void init(string publicKey)
	{
		Debug.Log("GoogleIAB init");
		GoogleIABManager.BillingSupported();
	}

	public static void setAutoVerifySignatures(bool shouldVerify) { }

	public static void queryInventory(string[] skus)
	{
		var infos = (skus ?? new string[0]).Select(s => new GoogleSkuInfo { productId = s, title = s }).ToList();
		GoogleIABManager.QueryInventorySucceeded(owned_.Values.ToList(), infos);
	}

	public static void purchaseProduct(string sku, string developerPayload)
	{
		Debug.Log("GoogleIAB purchase " + sku + (paid_ ? " (paid, test)" : " (unpaid)"));
		if (!paid_)
		{
			GoogleIABManager.PurchaseFailed("User canceled. (response: 1:User Canceled)", UserCanceled);
			return;
		}
		orders_++;
		var purchase = new GooglePurchase
		{
			packageName = PackageName,
			orderId = "TEST." + orders_.ToString("D4"),
			productId = sku,
			developerPayload = developerPayload ?? "",
			purchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
			purchaseState = GooglePurchaseState.Purchased,
			purchaseToken = "token." + orders_,
		};
		owned_[sku] = purchase;
		GoogleIABManager.PurchaseSucceeded(purchase);
	}

	public static void consumeProduct(string sku)
	{
		if (owned_.TryGetValue(sku, out GooglePurchase purchase))
		{
			owned_.Remove(sku);
			Debug.Log("GoogleIAB consume " + sku);
			GoogleIABManager.ConsumeSucceeded(purchase);
		}
		else
		{
			Debug.Log("GoogleIAB consume " + sku + ": not owned");
			GoogleIABManager.ConsumeFailed("Item not owned: " + sku);
		}
	}
}
