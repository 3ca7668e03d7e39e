using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class AVUtility
{
	/// <summary>
	/// Tweens the object to pos with ease in and out, and returns the tween.
	/// </summary>
	public static TweenPosition TweenPositionEaseInOut(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = TweenPosition.Begin(go, duration, pos);
		tween.method = UITweener.Method.EaseInOut;
		return tween;
	}

	/// <summary>
	/// Lower-case hex MD5 of the UTF-8 text.
	/// </summary>
	public static string Md5Sum(string text)
	{
		return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));
	}
}
