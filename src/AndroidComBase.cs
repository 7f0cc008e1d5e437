/*
 * A lazily created singleton that calls purchase methods on the current Android activity through
 * Unity's Java bridge and logs the stack trace of any exception.
 */
using UnityEngine;
using System;

public class AndroidComBase {
	private static AndroidComBase instance;

	public static AndroidComBase GetInstance(){
		if(instance == null) {
			instance = new AndroidComBase();
		}
		return instance;
	}

	public void buy(string flag) {
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					if(flag.Equals("item1")) {
						jo.Call("BuyItemToUnity1");
					} else if(flag.Equals("item2")) {
						jo.Call("BuyItemToUnity2");
					} else {
						jo.Call("BuyItemToUnity3");
					}
				}
			}
		}
		catch(Exception e)
		{
			Debug.Log (e.StackTrace);
		}
	}
	void ResultFromAndroid(string result) {
		Debug.Log ("==> ResultFromAndroid == : " + result);
	}
}
