/*
 * Keeps one persistent object that asks the OUYA store for purchase receipts. The object registers
 * as a receipts listener and waits until in-app purchasing reports it is initialised before
 * requesting. Success stores the receipt list and sets Status to "Done". Failure or cancel updates
 * Status and asks again right away.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Purchase : MonoBehaviour, OuyaSDK.IRequestReceiptsListener {
	private static Purchase instance = null;
	private List<OuyaSDK.Receipt> receipts;
    public GUIStyle guiStyle;
    private string status = "Loading";

	public static Purchase Instance {
		get {
			return instance;
		}
	}
	
	public List<OuyaSDK.Receipt> Receipts {
		get { return receipts; }
	}

    public string Status {
		get { return status; }
	}

    IEnumerator Start () {
		
		// The static instance exists only after Start has run on some object.
		instance = this;
		// Keeps this component alive across scene loads so receipts and status persist.
		DontDestroyOnLoad(this);
		
		// Setup PurchaseManager listener
		OuyaSDK.registerRequestReceiptsListener(this);
		
		// PurchaseManager may not be initalized yet so 
		// wait until it is ready
		while (!OuyaSDK.isIAPInitComplete()) {
			yield return null;
		}
		
		// Once PurchaseManager is ready then call requestReceipts
		OuyaSDK.requestReceipts();
		yield return null;
	}
	
	public void OnDestroy () {
		// Remove PurchaseManager listeners
		OuyaSDK.unregisterRequestReceiptsListener(this);
	}

	public void RequestReceiptsOnSuccess(List<OuyaSDK.Receipt> receipts) {
		// Receipts stays null until this first success.
		this.receipts = receipts;
		status = "Done";
	}

	public void RequestReceiptsOnFailure(int errorCode, string errorMessage) {
		status = "Loading (Error)";
		// Retries without delay or a limit.
		OuyaSDK.requestReceipts();
	}

	public void RequestReceiptsOnCancel() {
        status = "Loading (Cancel)";
		OuyaSDK.requestReceipts();
	}
}
