/*
 * Drives the helmet, jetpack, rider animation, coin ring and animation-speed components through
 * their public calls. Each test runs inside a TestGame opened in a using block, so shared game
 * state is set up and torn down per test. Components come from Add, which fills their serialized
 * fields before any call. LastSound reads back the clip on the audio manager's source. Mission
 * progress is read straight from PlayerPrefs, so the tests check saved counts. Coin ring tests
 * step the engine frame by frame with Frames, which calls the ring's OnUpdate after each engine
 * frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The run's parts driven from their public calls, on objects built as the engine builds them.
/// </summary>
public class GameplayTests
{
	/// <summary>
	/// A new object with the component, its serialized fields filled as the scene would.
	/// </summary>
	internal static T Add<T>() where T : Component
	{
		// The object takes the component type's name, and the fields are filled only after
		// AddComponent has returned the component.
		T component = new GameObject(typeof(T).Name).AddComponent<T>();
		SerializedFields.Fill(component);
		return component;
	}

	/// <summary>
	/// The tests treat the clip last assigned to the audio manager's AudioSource as the sound most
	/// recently played.
	/// </summary>
	internal static AudioClip LastSound()
	{
		return AudioManager.Manager.GetComponent<AudioSource>().clip;
	}

	private static int Progress(MissionType type)
	{
		// The key is MissionProgress followed by the enum's name, e.g. MissionProgressUseHelmet
		// for MissionType.UseHelmet. GetInt gives 0 while the key is absent.
		return PlayerPrefs.GetInt("MissionProgress" + type);
	}

	/// <summary>
	/// Setup reparents both helmets under HelmetBone at a zero local position and hides them and
	/// the optional item. Showing a helmet spends one, starts a 30-second timer shown on the play
	/// screen, counts one mission step and plays the equip sound.
	/// </summary>
	[Fact]
	public void HelmetSetupHidesBothAndShowRunsThirtySeconds()
	{
		using (TestGame game = new TestGame())
		{
			HelmetControllerFootballer helmet = Add<HelmetControllerFootballer>();
			GameObject plain = new GameObject("Helmet"), magnet = new GameObject("MagnetHelmet");
			plain.transform.position = Vector3.one;
			helmet.Setup(plain, magnet, null);
			Assert.Same(helmet.HelmetBone, plain.transform.parent);
			Assert.Same(helmet.HelmetBone, magnet.transform.parent);
			Assert.Equal(Vector3.zero, plain.transform.localPosition);
			Assert.False(plain.activeSelf || magnet.activeSelf || helmet.OptionalItemToDisable.activeSelf);

			// Two in stock, so the show that returns true leaves one.
			GameData.HelmetQuantity = 2;
			Assert.True(helmet.ShowHelmet());
			Assert.Equal(1, GameData.HelmetQuantity);
			Assert.Equal("Helmet 30", game.Menus.GetMenuPlay().PowerupText.text);
			Assert.Equal(1, Progress(MissionType.UseHelmet));
			Assert.Same(GameAudioController.Instance.HelmetEquip, LastSound());

			// UpdateHelmet counts the 30 seconds down and returns true only on the call that runs
			// them out. 29 seconds leave 1 and return false, the next second reaches 0 and returns
			// true, and a further call returns false with the text cleared.
			Assert.False(helmet.UpdateHelmet(29f));
			Assert.True(helmet.UpdateHelmet(1f));
			Assert.False(helmet.UpdateHelmet(1f));
			Assert.Equal("", game.Menus.GetMenuPlay().PowerupText.text);

			// The magnet helmet hides the hat hair. Hiding the plain helmet keeps the hair hidden,
			// and only hiding the magnet helmet brings it back.
			helmet.ShowMagnetHelmet();
			Assert.True(magnet.activeSelf);
			Assert.False(helmet.HatHair.activeSelf);
			helmet.HideHelmet();
			Assert.False(helmet.HatHair.activeSelf);
			helmet.HideMagnetHelmet();
			Assert.False(magnet.activeSelf);
			Assert.True(helmet.HatHair.activeSelf);
		}
	}

	[Fact]
	public void HelmetIsSpentOnlyWhenOneIsLeftAndNoneIsOn()
	{
		using (TestGame game = new TestGame())
		{
			HelmetController helmet = Add<HelmetController>();
			helmet.Setup(new GameObject(), new GameObject(), null);
			// Two in stock, one shown, then 10 of its 30 seconds run, which leaves the 20 checked
			// below.
			GameData.HelmetQuantity = 2;
			Assert.True(helmet.ShowHelmet());
			helmet.UpdateHelmet(10f);

			// Already on: nothing is spent and the timer runs on; the mega ramp restarts it for free.
			Assert.False(helmet.ShowHelmet());
			Assert.Equal(1, GameData.HelmetQuantity);
			Assert.Equal(20f, GameData.HelmetTimeRemaining);
			helmet.ShowHelmetForMegaRamp();
			Assert.Equal(30f, GameData.HelmetTimeRemaining);
			Assert.Equal(1, GameData.HelmetQuantity);
			Assert.Equal(1, Progress(MissionType.UseHelmet));

			// None left: shown and taken off the play screen at once.
			helmet.HideHelmet();
			GameData.HelmetQuantity = 0;
			Assert.False(helmet.ShowHelmet());
			Assert.Equal("", game.Menus.GetMenuPlay().PowerupText.text);
			Assert.False(helmet.IsActive());

			// With CanUseHelmet false, nothing is spent even with one in stock, and progress stays
			// at the single use counted earlier.
			GameData.HelmetQuantity = 1;
			GameData.CanUseHelmet = false;
			Assert.False(helmet.ShowHelmet());
			Assert.Equal(1, GameData.HelmetQuantity);
			Assert.Equal(1, Progress(MissionType.UseHelmet));
		}
	}

	/// <summary>
	/// Setup puts one jetpack under JetpackBone at a fixed local offset, hidden, with both flames
	/// parented to it. Show and hide swap it with the cape.
	/// </summary>
	[Fact]
	public void JetpackHangsUnderItsBoneAndSwapsWithTheCape()
	{
		using (new TestGame(false))
		{
			JetpackController jetpack = Add<JetpackController>();
			jetpack.Setup(null);
			// Single throws unless the bone has exactly one child, so this also checks how many
			// packs Setup added.
			Transform pack = jetpack.JetpackBone.Cast<Transform>().Single();
			JetpackParticles flames = pack.GetComponent<JetpackParticles>();
			Assert.Equal(new Vector3(-0.037f, 0.149f, 0f), pack.localPosition);
			Assert.False(pack.gameObject.activeSelf);
			Assert.Same(pack, flames.LeftFlame.transform.parent);
			Assert.Same(pack, flames.RightFlame.transform.parent);

			jetpack.ShowJetpack();
			Assert.True(pack.gameObject.activeSelf);
			Assert.False(jetpack.Cape.activeSelf);
			jetpack.Jump();
			Assert.True(flames.LeftFlame.isPlaying && flames.RightFlame.isPlaying);
			jetpack.HideJetpack();
			Assert.False(pack.gameObject.activeSelf);
			Assert.True(jetpack.Cape.activeSelf);

			// Cleaned up while shown, the next round has one jetpack again, and shows it.
			jetpack.ShowJetpack();
			jetpack.Cleanup();
			// The cape is visible again straight after Cleanup, with no HideJetpack call in
			// between.
			Assert.True(jetpack.Cape.activeSelf);
			jetpack.Setup(null);
			pack = jetpack.JetpackBone.Cast<Transform>().Single();
			jetpack.ShowJetpack();
			Assert.True(pack.gameObject.activeSelf);
		}
	}

	/// <summary>
	/// Builds the body, board and rocket animations and a spark system, with the rocket already
	/// inactive, and hands them to PlayerAnimation. The out parameters let a test inspect what the
	/// constructor and later calls do to each object.
	/// </summary>
	private static PlayerAnimation Rider(out Animation body, out Animation board, out Animation rocket, out ParticleSystem sparks)
	{
		body = new GameObject("Body").AddComponent<Animation>();
		board = new GameObject("Board").AddComponent<Animation>();
		rocket = new GameObject("Rocket").AddComponent<Animation>();
		rocket.gameObject.SetActive(false);
		sparks = new GameObject("Sparks").AddComponent<ParticleSystem>();
		// The sparks are started here so the first test can see them stopped once the constructor
		// has run, as it asserts.
		sparks.Play();
		return new PlayerAnimation(body.gameObject, board.gameObject, rocket.gameObject, sparks);
	}

	[Fact]
	public void PlayerAnimationPlaysEachMoveOnTheBody()
	{
		using (TestGame game = new TestGame())
		{
			PlayerAnimation player = Rider(out Animation body, out Animation board, out Animation rocket, out ParticleSystem sparks);
			Assert.False(board.gameObject.activeSelf);
			Assert.False(sparks.isPlaying);

			// ChangeLane(true, true) plays the left dodge with its sound, and Jump(true) the
			// double jump. Jump(false) may play either the plain jump or the flip, so the assert
			// accepts both clips.
			player.ChangeLane(true, true);
			Assert.True(body.IsPlaying("Running_MoveLeft"));
			Assert.Same(GameAudioController.Instance.Dodge, LastSound());
			player.Jump(true);
			Assert.True(body.IsPlaying("Running_DoubleJump"));
			player.Jump(false);
			Assert.Contains(new[] { "Running_Jump", "Running_Flip" }, clip => body.IsPlaying(clip));
			player.Stumble(true);
			Assert.True(body.IsPlaying("Running_Stumble"));
			player.Slide();
			Assert.True(body.IsPlaying("Running_Duck"));

			// The run loop comes back once the slide has ended.
			game.Wait(1.1f);
			player.CheckRightAnimationPlaying(true, PlayerState.Running);
			Assert.True(body.IsPlaying("Running_Run"));

			// A slowdown slows the slide; back at full speed it plays at its own speed again.
			player.UpdateAnimationSpeeds(0.5f);
			// The duck clip's speed follows the factor: 0.7 × 0.5 gives 0.35, and at 1 it is back
			// to 0.7. The factor is therefore applied to the clip's own speed, not to its current
			// one, which would have stayed at 0.35.
			Assert.Equal(0.35f, body["Running_Duck"].speed, 3);
			player.UpdateAnimationSpeeds(1f);
			Assert.Equal(0.7f, body["Running_Duck"].speed, 3);

			// Each death type has its own clip and sound: SWIM plays the swim clip with a splash,
			// and HIT_MOVING plays the clip named by that constant with a skid.
			player.PlayDeathAnim(AGObstacleDefinition.AnimationType.SWIM);
			Assert.True(body.IsPlaying("Running_Swim"));
			Assert.Same(GameAudioController.Instance.WaterSplash, LastSound());
			player.PlayDeathAnim(AGObstacleDefinition.AnimationType.HIT_MOVING);
			Assert.True(body.IsPlaying(PlayerAnimation.HIT_MOVING));
			Assert.Same(GameAudioController.Instance.CarSkid, LastSound());
		}
	}

	[Fact]
	public void PlayerAnimationRidesTheBoardAndTheHelicopter()
	{
		using (new TestGame())
		{
			PlayerAnimation player = Rider(out Animation body, out Animation board, out Animation rocket, out ParticleSystem sparks);
			// The hoverboard object is shown and Hb_Ride plays on both body and board. A lane
			// change turns the board, and stopping hides it and plays the expire clip on the body.
			player.StartHoverboard();
			Assert.True(board.gameObject.activeSelf);
			Assert.True(body.IsPlaying("Hb_Ride") && board.IsPlaying("Hb_Ride"));
			player.ChangeLane(false, true);
			Assert.True(board.IsPlaying("Hb_Turn_Right"));
			player.StopHoverboard();
			Assert.False(board.gameObject.activeSelf);
			Assert.True(body.IsPlaying("Hb_Expire"));

			// During a helicopter boost every clip but the chopper's is dropped.
			player.StartHelicopter();
			player.CheckRightAnimationPlaying(true, PlayerState.BoostHelicopterStart);
			player.Jump(true);
			Assert.True(body.IsPlaying(PlayerAnimation.CHOPPER_START));
		}
	}

	[Fact]
	public void PlayerAnimationRidesTheRocketAndGrindsTheRail()
	{
		using (TestGame game = new TestGame())
		{
			PlayerAnimation player = Rider(out Animation body, out Animation board, out Animation rocket, out ParticleSystem sparks);
			// The state check runs here before StartDeathRocket, and the start clip is still
			// expected on body and rocket afterwards.
			player.CheckRightAnimationPlaying(true, PlayerState.DeathRocket);
			player.StartDeathRocket();
			Assert.True(rocket.gameObject.activeSelf);
			Assert.True(body.IsPlaying(PlayerAnimation.START_DEATH_ROCKET) && rocket.IsPlaying(PlayerAnimation.START_DEATH_ROCKET));
			// After 1.1 seconds the start clip is over, and the next check moves body and rocket
			// to the ride clip. Stopping plays the end clip on both.
			game.Wait(1.1f);
			player.CheckRightAnimationPlaying(true, PlayerState.DeathRocket);
			Assert.True(body.IsPlaying(PlayerAnimation.RIDE_DEATH_ROCKET) && rocket.IsPlaying(PlayerAnimation.RIDE_DEATH_ROCKET));
			player.StopDeathRocket();
			Assert.True(body.IsPlaying(PlayerAnimation.END_DEATH_ROCKET) && rocket.IsPlaying(PlayerAnimation.END_DEATH_ROCKET));

			// StopHelicopter runs with no helicopter started. The grind check then starts the
			// sparks at the body's position with the grind start clip, and moves to the idle clip
			// once that clip has played out.
			player.StopHelicopter();
			body.transform.position = new Vector3(1f, 2f, 3f);
			player.CheckRightAnimationPlaying(true, PlayerState.Grinding);
			Assert.True(sparks.isPlaying);
			Assert.Equal(body.transform.position, sparks.transform.position);
			Assert.True(body.IsPlaying("Running_GrindStart"));
			game.Wait(1.1f);
			player.CheckRightAnimationPlaying(true, PlayerState.Grinding);
			Assert.True(body.IsPlaying("Running_GrindIdle"));
			// The same Grinding state with false stops the sparks.
			player.CheckRightAnimationPlaying(false, PlayerState.Grinding);
			Assert.False(sparks.isPlaying);

			// Leaving the rail for the run stops the sparks as well.
			player.CheckRightAnimationPlaying(true, PlayerState.Grinding);
			player.CheckRightAnimationPlaying(true, PlayerState.Running);
			Assert.False(sparks.isPlaying);
		}
	}

	/// <summary>
	/// Puts a fresh cell in GameData.PlayerCurrentCell and starts a ring of amount coins at centre
	/// on it. The cell's coin list is copied now because collecting empties it, as the first ring
	/// test asserts.
	/// </summary>
	private static CoinCircleGenerator Ring(int amount, Vector3 centre, out GameCoinManager manager, out Coin[] coins)
	{
		manager = Add<GameCoinManager>();
		GameData.PlayerCurrentCell = new stCell();
		CoinCircleGenerator ring = new CoinCircleGenerator();
		ring.OnStart(GameData.PlayerCurrentCell, manager, amount, centre);
		coins = GameData.PlayerCurrentCell.m_Coins.ToArray();
		return ring;
	}

	/// <summary>
	/// Each frame runs the engine loop for one Program.FrameTime step first and then the ring's own
	/// OnUpdate, so the ring sees the time that frame advanced.
	/// </summary>
	private static void Frames(CoinCircleGenerator ring, int frames)
	{
		for (; frames > 0; frames--)
		{
			PlayerLoop.RunFrame(Program.FrameTime);
			ring.OnUpdate();
		}
	}

	[Fact]
	public void CoinRingSpinsItsCoinsAndBanksThemWhenCollected()
	{
		using (TestGame game = new TestGame())
		{
			Vector3 centre = new Vector3(1f, 2f, 0f);
			CoinCircleGenerator ring = Ring(4, centre, out GameCoinManager manager, out Coin[] coins);
			Assert.Equal(4, coins.Length);
			// Every coin starts exactly on the centre.
			Assert.All(coins, c => Assert.Equal(centre, c.transform.position));

			// Thirty frames: opened out, a quarter turn apart, the ring turned by 30 degrees.
			Frames(ring, 30);
			Vector3 first = coins[0].transform.localPosition;
			// After 30 frames the first coin has moved out more than 0.4 along x.
			Assert.True(first.x > 0.4f);
			// With four coins the spacing is 360 / 4 = 90 degrees, so coin 1 is coin 0 turned by
			// 90 about z. The ring's 30-degree turn shows only in the world position, as the
			// turned offset added to centre.
			Assert.Equal(Quaternion.Euler(0f, 0f, 90f) * first, coins[1].transform.localPosition);
			Assert.Equal(centre + Quaternion.Euler(0f, 0f, 30f) * first, coins[0].transform.position);

			// Flying is set and the multiplier is 2 before collecting. Four coins bank 4, score 80
			// (20 a coin) and advance the glider mission by one per coin.
			GamePlayer.GamePlayerPlayerState = PlayerState.Flying;
			GameData.ScoreMultiplier = 2;
			ring.CollectAllCoins(manager);
			// Twenty frames finish the collection: the cell holds no coins, every coin is
			// inactive, the last sound is the pickup and the ring reports inactive.
			Frames(ring, 20);
			Assert.Equal(4, GameData.CoinsCollectedOnRun);
			Assert.Equal(4, GameData.CoinsToSpend);
			Assert.Equal(80, GameData.ScoreOnRun);
			Assert.Equal(4, Progress(MissionType.CollectCoinsWithGlider));
			Assert.Empty(GameData.PlayerCurrentCell.m_Coins);
			Assert.All(coins, c => Assert.False(c.IsActive || c.gameObject.activeSelf));
			Assert.Same(GameAudioController.Instance.CoinPickup, LastSound());
			Assert.False(ring.active);

			// Release hands the coins back under the coin manager and parks the ring 1000 units
			// up, and the next SpawnCoin reuses one of them.
			ring.Release();
			Assert.All(coins, c => Assert.Same(manager.transform, c.transform.parent));
			Assert.Equal(Vector3.up * 1000, ring.GetRingPos());
			Assert.Contains(manager.SpawnCoin(Vector3.zero), coins);
		}
	}

	[Fact]
	public void CoinRingReleasedBeforeItsCollectOpensOutWhenStartedAgain()
	{
		using (new TestGame())
		{
			CoinCircleGenerator ring = Ring(4, Vector3.zero, out GameCoinManager manager, out Coin[] coins);
			Frames(ring, 30);
			// Released mid-spin and started on a new cell with the same manager, the coins are off
			// the centre again after 30 frames.
			ring.Release();
			stCell cell = new stCell();
			ring.OnStart(cell, manager, 4, Vector3.zero);
			Frames(ring, 30);
			Assert.All(cell.m_Coins, c => Assert.NotEqual(Vector3.zero, c.transform.localPosition));
		}
	}

	[Fact]
	public void CoinRingShowsTheRunsCoinsOnThePlayScreen()
	{
		using (TestGame game = new TestGame())
		{
			CoinCircleGenerator ring = Ring(4, Vector3.zero, out GameCoinManager manager, out Coin[] coins);
			// Once the collection has run its 20 frames, the play screen's coin label shows the
			// run's total.
			ring.CollectAllCoins(manager);
			Frames(ring, 20);
			Assert.Equal("4", game.Menus.GetMenuPlay().CoinText.text);
		}
	}

	[Fact]
	public void CoinRingBanksEachCoinOnce()
	{
		using (new TestGame())
		{
			CoinCircleGenerator ring = Ring(3, Vector3.zero, out GameCoinManager manager, out Coin[] coins);
			// One coin is picked up by the player before the collect, so only two of the three are
			// left for the ring.
			manager.DestroyCoin(coins[0], CoinDestroyReason.PLAYER_PICKUP);
			ring.CollectAllCoins(manager);
			// Nothing is banked after 10 frames. After 20 the two remaining coins are banked, and
			// the coin picked up directly adds nothing to the count.
			Frames(ring, 10);
			Assert.Equal(0, GameData.CoinsCollectedOnRun);
			Frames(ring, 10);
			Assert.Equal(2, GameData.CoinsCollectedOnRun);
			// A second CollectAllCoins after the first has finished banks nothing more.
			ring.CollectAllCoins(manager);
			Frames(ring, 20);
			Assert.Equal(2, GameData.CoinsCollectedOnRun);
		}
	}

	[Fact]
	public void AnimationSpeedPausesResumesAndFollowsTheGameSpeed()
	{
		using (new TestGame(false))
		{
			// The controller object must exist for AnimationSpeed to register with, and its pause
			// list is checked empty at the end.
			new GameObject("AnimationSpeedController").AddComponent<AnimationSpeedController>();
			Animation animation = new GameObject("Runner").AddComponent<Animation>();
			AnimationSpeed speed = animation.gameObject.AddComponent<AnimationSpeed>();
			// With the tutorial done, the tutorial speed is left out.
			PlayerData.CompletedTutorial = true;
			animation["Run"].speed = 0.8f;
			animation["Jump"].speed = 1f;

			// Pause sets every clip's speed to 0, and Playing puts back the speeds the clips had
			// before: 0.8 and 1.
			GameData.GameState = GameState.Pause;
			PlayerLoop.RunFrame(0.1f);
			Assert.Equal(0f, animation["Run"].speed);
			Assert.Equal(0f, animation["Jump"].speed);
			GameData.GameState = GameState.Playing;
			PlayerLoop.RunFrame(0.1f);
			Assert.Equal(0.8f, animation["Run"].speed);
			Assert.Equal(1f, animation["Jump"].speed);

			GameData.UpdateTimeMultiplier = 0.5f;
			PlayerLoop.RunFrame(0.1f);
			// Run's 0.8 becomes 0.5, not 0.4, so the game speed replaces the clip's own speed
			// rather than scaling it. With the tutorial unfinished, the tutorial speed multiplies
			// in as well: 0.5 × 0.5 = 0.25 for Jump.
			Assert.Equal(0.5f, animation["Run"].speed);
			PlayerData.CompletedTutorial = false;
			GameData.TutorialSpeed = 0.5f;
			PlayerLoop.RunFrame(0.1f);
			Assert.Equal(0.25f, animation["Jump"].speed);

			// Disabling the component takes its animation off the controller's pause list.
			speed.enabled = false;
			Assert.Empty(AnimationSpeedController.AnimationPauseList);
		}
	}
}
