using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns the run's coins from CoinPrefab. Destroyed coins are hidden, parented back under the
/// manager and kept in a pool for the next spawn.
/// </summary>
public class GameCoinManager : MonoBehaviour
{
	private static GameCoinManager m_Instance;

	public GameObject CoinPrefab;

	private Stack<Coin> m_CoinPool = new Stack<Coin>();

	void Awake()
	{
		// The newest instance replaces any earlier one.
		m_Instance = this;
	}

	public static GameCoinManager GetInstance()
	{
		return m_Instance;
	}

	/// <summary>
	/// Takes a pooled coin, or makes a new one from CoinPrefab, and shows it at position.
	/// </summary>
	public Coin SpawnCoin(Vector3 position)
	{
		Coin coin;

		if (m_CoinPool.Count > 0)
		{
			coin = m_CoinPool.Pop();
		}
		else
		{
			coin = new Coin(Instantiate(CoinPrefab) as GameObject);
		}

		coin.transform.parent = transform;
		coin.transform.position = position;
		coin.gameObject.SetActive(true);
		coin.activeInScene = true;

		return coin;
	}

	/// <summary>
	/// Hides the coin and returns it to the pool. The reason is not used.
	/// </summary>
	public void DestroyCoin(Coin coin, CoinDestroyReason reason)
	{
		coin.gameObject.SetActive(false);
		coin.activeInScene = false;
		coin.transform.parent = transform;
		m_CoinPool.Push(coin);
	}
}
