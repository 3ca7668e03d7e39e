using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Loads the house advert list and its images, and hands out each slot's adverts in turn.
/// </summary>
public class AVHouseAdManager : MonoBehaviour
{
	private static AVHouseAdManager m_Instance;
	/// <summary>
	/// The manager in the scene; when there is none, one is made on a new GameObject.
	/// </summary>
	public static AVHouseAdManager Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new GameObject().AddComponent<AVHouseAdManager>();
				m_Instance.gameObject.name = "AVHouseAdManager";
			}
			return m_Instance;
		}
	}

	// The adverts of each slot, filled only once every image has loaded.
	private Dictionary<string, List<AVHouseAd>> m_Slots = new Dictionary<string, List<AVHouseAd>>();
	// The index of the next advert to hand out, per slot.
	private Dictionary<string, int> m_NextAd = new Dictionary<string, int>();

	void Awake()
	{
		m_Instance = this;
	}

	void Start()
	{
		StartCoroutine(LoadAds());
	}

	/// <summary>
	/// The slot's next advert in turn, or null while the slot has none loaded.
	/// </summary>
	public AVHouseAd GetAdFromSlot(string slot)
	{
		List<AVHouseAd> ads;
		if (slot == null || !m_Slots.TryGetValue(slot, out ads) || ads.Count == 0)
		{
			return null;
		}
		int next;
		m_NextAd.TryGetValue(slot, out next);
		m_NextAd[slot] = (next + 1) % ads.Count;
		return ads[next % ads.Count];
	}

	/// <summary>
	/// Downloads the list, then each advert's image; on any error it logs and keeps no adverts.
	/// </summary>
	private IEnumerator LoadAds()
	{
		WWW listRequest = new WWW(AVAppConstants.AndroidHouseAdLink);
		yield return listRequest;
		if (!string.IsNullOrEmpty(listRequest.error))
		{
			Debug.LogError("House ad list failed: " + listRequest.error);
			yield break;
		}

		List<AVHouseAd> ads = new List<AVHouseAd>();
		List<string> imageURLs = new List<string>();
		if (!ParseAds(listRequest.text, ads, imageURLs))
		{
			yield break;
		}

		for (int i = 0; i < ads.Count; i++)
		{
			WWW imageRequest = new WWW(imageURLs[i]);
			yield return imageRequest;
			if (!string.IsNullOrEmpty(imageRequest.error))
			{
				Debug.LogError("House ad image failed: " + imageURLs[i] + " " + imageRequest.error);
				yield break;
			}
			ads[i].image = imageRequest.texture;
		}

		foreach (AVHouseAd ad in ads)
		{
			if (!m_Slots.ContainsKey(ad.slotId))
			{
				m_Slots[ad.slotId] = new List<AVHouseAd>();
			}
			m_Slots[ad.slotId].Add(ad);
		}
	}

	/// <summary>
	/// Reads {"ads":[{"slot":..,"package":..,"image":..}]} into adverts and their image URLs.
	/// </summary>
	private bool ParseAds(string json, List<AVHouseAd> ads, List<string> imageURLs)
	{
		try
		{
			foreach (JToken entry in (JArray)JObject.Parse(json)["ads"])
			{
				AVHouseAd ad = new AVHouseAd();
				ad.slotId = (string)entry["slot"];
				ad.adURL = (string)entry["package"];
				string imageURL = (string)entry["image"];
				if (ad.slotId == null || ad.adURL == null || imageURL == null)
				{
					throw new FormatException("an ad lacks slot, package or image");
				}
				ads.Add(ad);
				imageURLs.Add(imageURL);
			}
			return true;
		}
		catch (Exception e)
		{
			Debug.LogError("House ad list unreadable: " + e.Message);
			return false;
		}
	}
}
