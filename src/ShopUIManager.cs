/*
 * Runs the shop panel, which hides the result UI while open, with closeShopUI swapping them back.
 * Each buy method plays the click sound and passes a product id from "item1" to "item3" to
 * AndroidComBase's buy.
 */
using UnityEngine;

public class ShopUIManager : MonoBehaviour {

	public GameObject resultUIObj;

	public AudioClip btnClip;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// OnEnable runs on every activation, so the result UI is hidden each time the shop opens.
	/// </summary>
	void OnEnable() {
		resultUIObj.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void buyItem1() {
		AudioSource.PlayClipAtPoint(btnClip,gameObject.transform.position);
		AndroidComBase.GetInstance().buy("item1");
		Debug.Log ("## 0.99 buy");
	}

	public void buyItem2() {
		AudioSource.PlayClipAtPoint(btnClip,gameObject.transform.position);
		AndroidComBase.GetInstance().buy("item2");
		Debug.Log ("## 1.99 buy");
	}

	public void buyItem3() {
		AudioSource.PlayClipAtPoint(btnClip,gameObject.transform.position);
		AndroidComBase.GetInstance().buy("item3");
		Debug.Log ("## 2.99 buy");
	}

	public void closeShopUI() {
		resultUIObj.SetActive(true);
		gameObject.SetActive(false);
	}
}
