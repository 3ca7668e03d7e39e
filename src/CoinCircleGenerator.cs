/*
 * Spawns a ring of coins around a point, then spins and expands it each time the owner calls
 * OnUpdate after OnStart. The public CollectAllCoins shrinks the ring, and after a short delay the
 * private overload credits each still-active coin and clears active. Release detaches the coins
 * and destroys the holder.
 */
using UnityEngine;

public class CoinCircleGenerator
{
	public GameObject coin;
    private Coin[] coins;
	
	private int coinsInCircle = 30;
	private float ringSpeed = 5;
	private float radius = 0.55f;

	private float currentMoveAmount;
	private float moveTarget;
	private float timeTillCollect = 0.5f;
	
	private GameObject coinHolder;
	private Transform coinHolderTran;

	private bool collected = false;
	public  bool active;

	private GameCoinManager m_CoinManager;
	private float collectTime = 0;
		
	/// <summary>
	/// The m_CoinManager parameter shadows the field, so the field is only set by the public
	/// CollectAllCoins.
	/// </summary>
	public void OnStart(stCell cell, GameCoinManager m_CoinManager, int amount, Vector3 startPos)
	{
		coinsInCircle = amount;
		
		coinHolder = new GameObject();
		coinHolderTran = coinHolder.transform;
		coinHolderTran.position = startPos;
		
		coins = new Coin[coinsInCircle];
		
		for (int i = 0; i < coins.Length; i++)
		{
			coins[i] = m_CoinManager.SpawnCoin((new Vector3(0, 0, 0)) + startPos);
            cell.m_Coins.Add(coins[i]);
			coins[i].transform.parent = coinHolderTran;
		}

		active = true;
		moveTarget = radius;
		currentMoveAmount = 0;
		collectTime = 0;
		collected = false;
		ringSpeed = 3;
	}

	public Vector3 GetRingPos()
	{
		// Need check to make sure it has not been destroyed - fix for mobile crash reporting
		if (coinHolderTran != null)
		{
			return coinHolderTran.position;
		}

		// So it is out of the way of the TopHUD GetClosestItemWithinDistance check
		return Vector3.up * 1000;
	}
	
	public void CollectAllCoins(GameCoinManager CoinManager)
	{
		if (!collected)
		{
			moveTarget = 0;
			collected = true;
			m_CoinManager = CoinManager;
			// Moving the target to 0 at a faster speed (5 versus 3 at start) makes the ring
			// contract quickly toward its centre.
			ringSpeed = 5;
		}
	}

	private void CollectAllCoins()
	{
		for (int i = 0; i < coins.Length; i++)
        {
			if (coins[i].IsActive)
			{
				GameData.AddCoinsToRun(coins[i].MonetaryValue);

				// Check if you collected coins with a glider
				if (GamePlayer.GamePlayerPlayerState == PlayerState.Flying)
				{
					// We are updating the mission progress
					Mission.AddProgressToMissions(MissionType.CollectCoinsWithGlider, coins[i].MonetaryValue);
				}

				NMenuManager.Manager.UpdateCoinDisplay();

				GameData.CoinHUDString = GameData.CoinsCollectedOnRun.ToString();
				GameData.AddScoreToRun(10 * GameData.ScoreMultiplier);

				GameData.PlayerCurrentCell.m_Coins.Remove(coins[i]);

                m_CoinManager.DestroyCoin(coins[i], CoinDestroyReason.PLAYER_PICKUP);
            
				// The sound plays once, and only if the last coin in the array is still active.
				if (i == coins.Length - 1)
					GameAudioController.PlayCoin(false);
			}
        }

		active = false;

	}
	
	public void OnUpdate()
	{
		// Eases toward the target by deltaTime times speed; at 60 fps with speed 3, about 5% of
		// the remaining gap closes each frame.
		currentMoveAmount = Mathf.Lerp(currentMoveAmount, moveTarget, Time.deltaTime* ringSpeed);
		
		coinHolderTran.RotateAround(coinHolderTran.position, Vector3.forward, 1);

		
		if (collected)
		{
			if (collectTime > timeTillCollect)
			{
				CollectAllCoins();
			}
			else
			{
				collectTime += Time.deltaTime;
			}
		}
		
		for (int i = 0; i < coins.Length; i++)
        {
            // Coins are spaced evenly, so 30 coins sit 12 degrees apart.
            MoveAtAngle(coins[i], (360f/coins.Length) * i);
        }
	}
	
	public void Release()
	{
		for (int i = 0; i < coins.Length; i++)
        {
			if (coins[i].transform != null)
			{
				// Reparenting first keeps the coins alive when the holder, along with its
				// children, is destroyed.
				coins[i].transform.parent = GameCoinManager.GetInstance().transform;
			}
        }
		
		GameObject.Destroy(coinHolder);
		coinHolderTran = null;
		
		active = false;
	}
	
	private void MoveAtAngle(Coin objectToMove, float angle)
    {
        if (objectToMove.IsActive)
        {
            angle *= Mathf.PI / 180.0f;

            float dx = (currentMoveAmount) * Mathf.Cos(angle);
            float dy = (currentMoveAmount) * Mathf.Sin(angle);

            // Positions are only rewritten while more than 0.1 from the target; with radius 0.55,
            // expansion stops once the spread passes 0.45, and after that only the holder's
            // rotation moves them.
            if (Mathf.Abs(currentMoveAmount - moveTarget) > 0.1f)
            {
                objectToMove.transform.localPosition = new Vector3(dx, dy, 0);
            }

            objectToMove.UpdatePosition(objectToMove.transform.position);
        }
    }
}
