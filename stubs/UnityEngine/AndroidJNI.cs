// Stand-in for Unity's AndroidJNI bridge and the game's Android activity
// (com/eltania/phisics/dino/Action_DinoActivity, reached as UnityPlayer.currentActivity). There is
// no Java VM here: handles are numbers, and the activity only records what it is asked. It shows
// no ad and opens no store; StartRateDlg answers false.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct jvalue
	{
		public int i;
	}

	public class Action_DinoActivity
	{
		public const string ClassName = "com/eltania/phisics/dino/Action_DinoActivity";
		/// <summary>Each call, as "StartAd(2)", in order.</summary>
		public readonly List<string> Calls = new List<string>();
		public bool AdShown;
		public int AdPosition;
		public bool Interstitial;
		public int GameAds;
		public int RateDialogs;

		internal bool Call(string method, jvalue[] args)
		{
			switch (method)
			{
				case "StartAd": AdShown = true; AdPosition = args[0].i; break;
				case "EndAd": AdShown = false; break;
				case "adInterstitialInit": Interstitial = true; break;
				case "adInterstitialFree": Interstitial = false; break;
				case "StartGameAd": GameAds++; break;
				case "StartRateDlg": RateDialogs++; break;
				default: throw new InvalidOperationException("no method " + method);
			}
			Calls.Add(method == "StartAd" || method == "StartRateDlg" ? method + "(" + args[0].i + ")" : method);
			return false;
		}

		public override string ToString()
		{
			return "ad " + (AdShown ? "shown at " + AdPosition : "closed") + ", interstitial " + (Interstitial ? "loaded" : "none")
				+ ", game ads " + GameAds + ", rate prompts " + RateDialogs;
		}
	}

	public static class UnityPlayer
	{
		public static Action_DinoActivity currentActivity = new Action_DinoActivity();
	}

	public static class AndroidJNI
	{
		const string PlayerClass = "com/unity3d/player/UnityPlayer";
		static readonly IntPtr ActivityObject = new IntPtr(1);
		static readonly List<string> names = new List<string> { "", "activity" };

		static IntPtr Handle(string name)
		{
			int i = names.IndexOf(name);
			if (i < 0) { names.Add(name); i = names.Count - 1; }
			return new IntPtr(i);
		}
		static string Name(IntPtr handle) { return names[handle.ToInt32()]; }

		public static int AttachCurrentThread() { return 0; }
		public static IntPtr FindClass(string name) { return Handle("class " + name); }
		public static IntPtr GetStaticFieldID(IntPtr cls, string name, string sig) { return Handle(Name(cls) + " field " + name); }
		/// <summary>
		/// Only UnityPlayer's currentActivity field gives a nonzero handle here; any other field
		/// gives zero, whereas Unity returns the Java field's value.
		/// </summary>
		public static IntPtr GetStaticObjectField(IntPtr cls, IntPtr field)
		{
			return Name(field) == "class " + PlayerClass + " field currentActivity" ? ActivityObject : IntPtr.Zero;
		}
		public static IntPtr GetMethodID(IntPtr cls, string name, string sig) { return Handle(name); }
		public static bool IsInstanceOf(IntPtr obj, IntPtr cls)
		{
			return obj == ActivityObject && Name(cls) == "class " + Action_DinoActivity.ClassName;
		}
		public static void CallVoidMethod(IntPtr obj, IntPtr method, jvalue[] args)
		{
			UnityPlayer.currentActivity.Call(Name(method), args);
		}
		/// <summary>
		/// The obj handle is ignored, and each call goes to the single recorded activity, unlike
		/// Unity, which invokes the method on the given Java object.
		/// </summary>
		public static bool CallBooleanMethod(IntPtr obj, IntPtr method, jvalue[] args)
		{
			return UnityPlayer.currentActivity.Call(Name(method), args);
		}
	}
}
