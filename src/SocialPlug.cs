/*
 * Backs share, tweet and rate UI buttons with a fixed promotional text and a store link built from
 * the bundle id. ShareButton starts a coroutine that, outside the editor, builds an Android
 * ACTION_SEND intent carrying that text and passes it to the current Unity activity. Sharetweet
 * opens a tweet-intent web URL with the same text, and RateButton opens the store page through a
 * market URL.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SocialPlug : MonoBehaviour
{
	private string AndroidBundleID = "com.elsatra.gangstaauto";
	private string iTunesIDNumber = "12345678";
	private string AppName = "Gangsta Story";
	/// <summary>
	/// True while ShareScreenshot runs, so ShareButton ignores further presses until the coroutine
	/// finishes.
	/// </summary>
	bool isProcessing = false;
	const string Address = "http://twitter.com/intent/tweet";

	public void ShareButton ()
	{
		Debug.Log ("Share");
		if (!isProcessing)
			StartCoroutine (ShareScreenshot ());
	}

	public IEnumerator ShareScreenshot ()
	{
		isProcessing = true;
		yield return new WaitForEndOfFrame ();

		// In the editor the Android Java classes are not available, so the coroutine only clears
		// the flag.
		if (!Application.isEditor) {
			AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
			intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string>
			("EXTRA_TEXT"), "Become the Gangsta! Play '" + AppName + 
				"' on Google Play https://play.google.com/store/apps/details?id=" + AndroidBundleID);
			// Only the text extra is attached, so the type is plain text.
			intentObject.Call<AndroidJavaObject> ("setType", "text/plain");
			// The intent has to be started from the running activity, which UnityPlayer exposes as
			// a static field.
			AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
			currentActivity.Call ("startActivity", intentObject);
		}

		isProcessing = false;
	}

	public void Sharetweet ()
	{
		Application.OpenURL (Address + "?text=" + WWW.EscapeURL ("Become the Gangsta! Play '" + AppName + 
			"' on Google Play https://play.google.com/store/apps/details?id=" + AndroidBundleID) + "&amp;url=" +
		WWW.EscapeURL ("\t") + "&amp;related=" + WWW.EscapeURL ("\t") + "&amp;lang=" + WWW.EscapeURL ("en"));
	}

	public void RateButton ()
	{
		Application.OpenURL ("market://details?id=" + AndroidBundleID);
	}
}
