/*
 * Achievement kinds; ScorePoints is pinned to 0 and each later member counts up by one, so
 * inserting or reordering shifts every following value.
 */
using UnityEngine;

public enum AchievementType
{
	ScorePoints = 0,
	Resurrect,
	RideAsCheetahOnCheetah,
	AirTime,
	SpendCoins,
	CollectCoins,
	CollectExactCoins,
	HaveCoins,
	Jump,
	Slide,
	Crash,
	UsePowerup,
	UseConsumable,
	BuyConsumable,
	BuyBike,
	BuyResourcePack,
	CompleteMission,
	PostFacebookScore,
	UpgradePowerup,
	RankUp,
	ReachMaxMult,
	ReachRank,
	HaveFriends,
	UseAllPowerups,
	UseAllConsumables,
	PurchaseASkin,
	UnlockJohnny,
	UnlockCorey,
	UnlockDiva,
	UnlockErica,
	UnlockGreySkull,
	UnlockChimpizza,
	UnlockBubbles
}
