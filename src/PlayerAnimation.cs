/*
 * Drives the player's legacy Unity Animation component, and a hoverboard model's, from gameplay
 * events and a check that is meant to be called repeatedly. Event methods such as Jump, Slide,
 * ChangeLane or StartDeathRocket start a clip and record an AnimationState in
 * m_playerAnimationState. CheckRightAnimationPlaying takes the current PlayerState, compares that
 * recorded state with the clips now playing, and starts a follow-up loop once a one-shot has
 * ended. Clip names come from properties that switch between hoverboard and on-foot names on the
 * static onHoverboard flag. Most playback goes through PlayPlayerAnimation, which mirrors clips on
 * the hoverboard while it is active and, in helicopter states, drops every clip except the two
 * chopper ones.
 */
using UnityEngine;

public class PlayerAnimation
{
	public enum AnimationState
	{
		RUNNING = 0,
		RAMP_RUNNING,
		JUMPING,
		DOUBLE_JUMPING,
		FALLING,
		SLIDING,
		HIT_LARGE,
		HIT_MOVING,
		HIT_JUMP,
		HIT_DUCK,
		STUMBLE_LEFT,
		STUMBLE_RIGHT,
		HELMET_HIT,
		RAMP_JUMP,
		FLYING,
		HELICOPTER,
		HELICOPTER_START,
		RIDE_DEATH_ROCKET,
		GRINDING,
		END_HOVERBOARD
	}
	
	/// <summary>
	/// Records which one-shot or loop was last started. CheckRightAnimationPlaying, JumpDrop and
	/// CheckSlide branch on it, so a method that plays a clip without updating it leaves the
	/// per-frame follow-up keyed to the earlier state.
	/// </summary>
	public AnimationState m_playerAnimationState;
	
	// Kit general
	public const string RAMP_RUN = "Hb_Fast";
	public const string RAMP_START = "Hb_Ride2Fast";
	// Hit animations
	public const string HIT_MOVING = "Running_HitMoving";
	public const string HIT_JUMP = "Running_HitJump";
	public const string HIT_DUCK = "Running_HitDuck";
	private const string HELMET_HIT = "Running_Stumble";
	private const string HIT_BANANA = "Running_HitLarge";
	// Helicopter
	public const string CHOPPER_START = "Chopper_grab  0-69";
	public const string CHOPPER_FLY = "Chopper_idle  70-191";
	// Mega Ramps
	public const string MEGA_RAMP_LAUNCH = "Hb_Fast";
	public const string MEGA_RAMP_FLY = "Hb_Fast";
	public const string MEGA_RAMP_DROP = "Hb_Fast";
	public const string MEGA_RAMP_RIDE = "Hb_Fast";
	// Death Rocket
	public const string RIDE_DEATH_ROCKET = "Running_DeathRocketLoop";
	public const string START_DEATH_ROCKET = "Running_DeathRocketStart";
	public const string END_DEATH_ROCKET = "Running_DeathRocketEnd";
	// Hoverboard
	private const string END_HOVERBOARD = "Hb_Expire";
	
	// Used for Gliding
	private const string HOVER_CLOSE = "Hb_Fast_Ride_Close_Wings";

	private GameObject m_PlayerObject;
	private GameObject m_PlayerHoverBoard;
	private GameObject m_PlayerDeathRocketObject;
	private ParticleSystem GrindSparks;
	private Transform grindSparkTransform;
	private Transform playerTransform;
	
	/// <summary>
	/// Static, so it is shared by every instance; the static SLIDE property reads it too. The
	/// constructor resets it to false.
	/// </summary>
	private static bool onHoverboard = false;
	
	/// <summary>
	/// Overwritten by each CheckRightAnimationPlaying call. PlayRun, PlayPlayerAnimation and
	/// JumpDrop act on whichever state was passed in last; Running is the value used before the
	/// first call.
	/// </summary>
	private PlayerState currentPlayerState = PlayerState.Running;
	
	/// <summary>
	/// Set when PlayRun starts RAMP_START on a hill or mega ramp and cleared when it plays the
	/// normal run, so the start clip plays once per ramp stretch before RAMP_RUN takes over.
	/// </summary>
	bool rampStarted;
	
	bool playedStartRun;
	
	/// <summary>
	/// True once the grind start clip has been launched in the current grind. The GRINDING case
	/// uses it to choose the idle loop over the start clip, and every non-grinding branch clears
	/// it.
	/// </summary>
	bool startedGrind;
	
	/// <summary>
	/// Stops the grind sparks and hides the hoverboard so a new instance begins on foot. It caches
	/// both transforms because the grinding branch moves the sparks to the player on each call.
	/// </summary>
	public PlayerAnimation(GameObject m_PlayerObject, GameObject m_PlayerHoverBoard, GameObject m_PlayerDeathRocketObject, ParticleSystem GrindSparks)
    {
		playedStartRun = false;
		this.GrindSparks = GrindSparks;
		GrindSparks.Stop();
		grindSparkTransform = GrindSparks.transform;
		
        this.m_PlayerObject = m_PlayerObject;
		playerTransform = m_PlayerObject.transform;
		
		this.m_PlayerHoverBoard = m_PlayerHoverBoard;
		this.m_PlayerDeathRocketObject = m_PlayerDeathRocketObject;
		
		onHoverboard = false;
		m_PlayerHoverBoard.SetActive(false);
    }
	
	// Returns the correct run animation depending on the hoverboard
	public string RUN
	{
		get
		{
			if (onHoverboard) return "Hb_Ride";
			
			return "Running_Run";
		}
	}
	
	// Returns the correct move left animation depending on the hoverboard
	public string MOVE_LEFT
	{
		get
		{
			if (onHoverboard) return "Hb_Turn_left";
			
			return "Running_MoveLeft";
		}
	}
	
	// Returns the correct move right animation depending on the hoverboard
	public string MOVE_RIGHT
	{
		get
		{
			if (onHoverboard) return "Hb_Turn_Right";
			
			return "Running_MoveRight";
		}
	}
	
	// Returns the correct jump1 animation depending on the hoverboard
	public string JUMP1
	{
		get
		{
			if (onHoverboard) return "Hb_Jump_01";
			
			return "Running_Jump";
		}
	}
	
	// Returns the correct jump2 animation depending on the hoverboard
	public string JUMP2
	{
		get
		{
			if (onHoverboard) return "Hb_Jump_02";
			
			return "Running_Flip";
		}
	}
	
	// Returns the correct jump3 animation depending on the hoverboard
	public string JUMP3
	{
		get
		{
			if (onHoverboard) return "Hb_Jump_03";
			
			return "Running_Jump";
		}
	}
	
	// Returns the correct Double jump animation depending on the hoverboard
	public string DOUBLE_JUMP
	{
		get
		{
			if (onHoverboard) return "Hb_Double_Jump";
			
			return "Running_DoubleJump";
		}
	}
	
	// Returns the correct jump drop animation depending on the hoverboard
	public string JUMP_DROP
	{
		get
		{
			if (onHoverboard) return "Hb_Jump_Drop";
			
			return "Running_JumpDrop";
		}
	}
	
	// Returns the correct jump land animation depending on the hoverboard
	public string JUMP_LAND
	{
		get
		{
			if (onHoverboard) return "Hb_Jump_Land";
			
			return "Running_JumpLand";
		}
	}
	
	// Returns the correct slide animation depending on the hoverboard
	public static string SLIDE
	{
		get
		{
			if (onHoverboard) return "Hb_Duck";
			
			return "Running_Duck";
		}
	}
	
	// Returns the correct hit by large obstacle animation depending on the hoverboard
	public string HIT_LARGE
	{
		get
		{
			if (onHoverboard) return "Hb_Stumble";
			
			return HIT_BANANA;
		}
	}
	
	// Returns the correct stumble left animation depending on the hoverboard
	public string STUMBLE_LEFT
	{
		get
		{
			if (onHoverboard) return "Hb_Stumble";
			
			return HELMET_HIT;
		}
	}
	
	// Returns the correct stumble right animation depending on the hoverboard
	public string STUMBLE_RIGHT
	{
		get
		{
			if (onHoverboard) return "Hb_Stumble";
			
			return HELMET_HIT;
		}
	}
	
	// Returns the correct ramp jump animation depending on the hoverboard
	public string RAMP_JUMP
	{
		get
		{
			if (onHoverboard) return "Hb_Jump_03";
			
			return "Running_Flip";
		}
	}
	
	// Returns the correct swim animation depending on the hoverboard
	public string SWIM
	{
		get
		{
			if (onHoverboard) return "Hb_Swim";
			
			return "Running_Swim";
		}
	}
	
	/// <summary>
	/// Entry clip that plays when a grind begins; GRIND_RIGHT is the loop that follows it once it
	/// has ended.
	/// </summary>
	public string GRIND_RIGHT_START
	{
		get
		{
			if (onHoverboard) return "Hb_Grind_Start";
			
			return "Running_GrindStart";
		}
	}
	
	public string GRIND_RIGHT
	{
		get
		{
			if (onHoverboard) return "Hb_Grind_Idle";
			return "Running_GrindIdle";
		}
	}
	
	/// <summary>
	/// This is meant to be called repeatedly with the current player state. It restarts a fitting
	/// loop once the one-shot clip for the current animation state has finished. While Grinding it
	/// also starts, moves or stops the grind sparks; any other state stops them.
	/// </summary>
	public void CheckRightAnimationPlaying(bool IsOnGround, PlayerState currentState)
	{
		// Stored before anything else so that the PlayRun and PlayPlayerAnimation calls below see
		// this call's state.
		currentPlayerState = currentState;
		
		// Sparks stop as soon as the state leaves Grinding, whichever branch runs next.
		if(currentPlayerState != PlayerState.Grinding && GrindSparks.isPlaying)
		{
			GrindSparks.Stop();
		}
		
		// Ground states and the two helicopter states share one switch. In helicopter states
		// PlayPlayerAnimation ignores non-chopper clips, so a PlayRun from this switch then
		// changes only m_playerAnimationState and rampStarted.
		if (currentPlayerState == PlayerState.Running || currentPlayerState == PlayerState.OnHill
			|| currentPlayerState == PlayerState.MegaRamp || currentPlayerState == PlayerState.Halfpipe
			|| currentPlayerState == PlayerState.BoostHelicopter || currentPlayerState == PlayerState.BoostHelicopterStart)
		{
			startedGrind = false;
			switch(m_playerAnimationState)
			{
				case AnimationState.FLYING:
					// RAMP_RUN is restarted with Play, not a crossfade, whenever it is not
					// running.
					if(!m_PlayerObject.GetComponent<Animation>().IsPlaying(RAMP_RUN) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(RAMP_RUN))
					{
						PlayPlayerAnimation(RAMP_RUN, false);
					}
					break;
				// The grab clip is restarted if it ends while the recorded state is still
				// HELICOPTER_START.
				case AnimationState.HELICOPTER_START:
					if(!m_PlayerObject.GetComponent<Animation>().IsPlaying(CHOPPER_START))
					{
						PlayPlayerAnimation(CHOPPER_START);
					}
					break;
				case AnimationState.HELICOPTER:
					// Waits for the grab clip to finish before looping the fly clip, so calling
					// ContinueHelicopter early does not cut the grab short.
					if(!m_PlayerObject.GetComponent<Animation>().IsPlaying(CHOPPER_FLY) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(CHOPPER_START))
					{
						PlayPlayerAnimation(CHOPPER_FLY);
					}
					break;
				case AnimationState.STUMBLE_LEFT:
					// Hit and slide states return to the run only once the player is grounded and
					// the one-shot has finished, so a stumble in mid-air keeps playing until
					// landing.
					if(IsOnGround && !m_PlayerObject.GetComponent<Animation>().IsPlaying(STUMBLE_LEFT))
					{
						PlayRun();
					}
					break;
				case AnimationState.STUMBLE_RIGHT:
					if(IsOnGround && !m_PlayerObject.GetComponent<Animation>().IsPlaying(STUMBLE_RIGHT))
					{
						PlayRun();
					}
					break;
				case AnimationState.HELMET_HIT:
					if(IsOnGround && !m_PlayerObject.GetComponent<Animation>().IsPlaying(HELMET_HIT))
					{
						PlayRun();
					}
					break;
				case AnimationState.SLIDING:
					if(IsOnGround && !m_PlayerObject.GetComponent<Animation>().IsPlaying(SLIDE))
					{
						PlayRun();
					}
					break;
				case AnimationState.RUNNING:
					// The run restarts only when no run, landing, ramp-run, lane-change or
					// hoverboard-end clip is playing. Those one-shots therefore finish before the
					// run loop returns.
					if(!m_PlayerObject.GetComponent<Animation>().IsPlaying(RUN) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP_LAND) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(RAMP_RUN) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(MOVE_LEFT) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(MOVE_RIGHT) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(END_HOVERBOARD))
					{
						PlayRun();
					}
					break;
				case AnimationState.FALLING:
					// On landing the run resumes unless a run, lane-change or slide clip already
					// covers it.
					if(IsOnGround && !m_PlayerObject.GetComponent<Animation>().IsPlaying(RUN) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(MOVE_LEFT) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(MOVE_RIGHT) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(SLIDE))
					{
						PlayRun();
					}
					break;
			}
		}
		else if(currentPlayerState == PlayerState.Flying)
		{
			startedGrind = false;
			switch(m_playerAnimationState)
			{
				case AnimationState.FLYING:
					if(!m_PlayerObject.GetComponent<Animation>().IsPlaying(RAMP_RUN) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(RAMP_RUN))
					{
						PlayPlayerAnimation(RAMP_RUN, false);
					}
					break;
			}
		}
		else if(currentPlayerState == PlayerState.DeathRocket)
		{
			startedGrind = false;
			switch(m_playerAnimationState)
			{
				// Plays straight on both the player and the rocket, bypassing PlayPlayerAnimation,
				// so the hoverboard is not mirrored and the helicopter filter does not apply. The
				// start and end clips are left to finish before the loop restarts.
				case AnimationState.RIDE_DEATH_ROCKET:
					if(!m_PlayerObject.GetComponent<Animation>().IsPlaying(RIDE_DEATH_ROCKET) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(START_DEATH_ROCKET) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(END_DEATH_ROCKET))
					{
						m_PlayerObject.GetComponent<Animation>().Play(RIDE_DEATH_ROCKET);
						m_PlayerDeathRocketObject.GetComponent<Animation>().Play(RIDE_DEATH_ROCKET);
					}
					break;
			}
		}
		else if(currentPlayerState == PlayerState.Grinding)
		{
			// While grounded on a grind the sparks follow the player's position on each call; in
			// the air they are stopped.
			if(IsOnGround)
			{
				if(!GrindSparks.isPlaying)
				{
					GrindSparks.Play();
				}
				
				grindSparkTransform.position = playerTransform.position;
			}
			else if(GrindSparks.isPlaying)
			{
				GrindSparks.Stop();
			}
			
			switch(m_playerAnimationState)
			{
				// Entering a grind from falling, running or sliding plays the start clip, records
				// GRINDING and sets startedGrind.
				case AnimationState.FALLING:
					if(!m_PlayerObject.GetComponent<Animation>().IsPlaying(GRIND_RIGHT_START))
					{
						PlayPlayerAnimation(GRIND_RIGHT_START);
						m_playerAnimationState = AnimationState.GRINDING;
						startedGrind = true;
					}
					break;
				case AnimationState.GRINDING:
					
					// Acts once neither grind clip is playing. After a start clip it crossfades
					// into the idle loop, and each later end of the loop crossfades it again.
					// Without a start clip it plays the start clip first. Example: landing from
					// FALLING sets startedGrind, the start clip ends, and the next call crossfades
					// into GRIND_RIGHT.
					if(!m_PlayerObject.GetComponent<Animation>().IsPlaying(GRIND_RIGHT) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(GRIND_RIGHT_START))
					{
						if(startedGrind)
						{
							PlayPlayerAnimation(GRIND_RIGHT, true);
							m_playerAnimationState = AnimationState.GRINDING;
						}
						else
						{
							startedGrind = true;
							PlayPlayerAnimation(GRIND_RIGHT_START);
							m_playerAnimationState = AnimationState.GRINDING;
						}
					}
					break;
				case AnimationState.RUNNING:
					if(!m_PlayerObject.GetComponent<Animation>().IsPlaying(GRIND_RIGHT_START))
					{
						PlayPlayerAnimation(GRIND_RIGHT_START);
						m_playerAnimationState = AnimationState.GRINDING;
						startedGrind = true;
					}
					break;
				case AnimationState.SLIDING:
					if(!m_PlayerObject.GetComponent<Animation>().IsPlaying(GRIND_RIGHT_START))
					{
						PlayPlayerAnimation(GRIND_RIGHT_START);
						m_playerAnimationState = AnimationState.GRINDING;
						startedGrind = true;
					}
					break;
				case AnimationState.JUMPING:
					// A grind begins from a jump only after landing and once no jump or grind clip
					// is still playing; until then startedGrind stays false.
					if(IsOnGround && !m_PlayerObject.GetComponent<Animation>().IsPlaying(GRIND_RIGHT_START)
						&& !m_PlayerObject.GetComponent<Animation>().IsPlaying(GRIND_RIGHT)
						&& !m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP1)
						&& !m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP2)
						&& !m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP3)
						&& !m_PlayerObject.GetComponent<Animation>().IsPlaying(DOUBLE_JUMP))
					{
						PlayPlayerAnimation(GRIND_RIGHT_START);
						m_playerAnimationState = AnimationState.GRINDING;
						startedGrind = true;
					}
					else
					{
						startedGrind = false;
						int grindRand = Random.Range(0,1);
					}
					break;
			}
		}
	}
	
	public void ChangeLane(bool left, bool IsOnGround)
	{
		// The dodge sound plays on every call, whatever clip follows.
		GameAudioController.PlayDodge();
		if(left)
		{
			// A repeated swipe in the same direction rewinds both the player and the board to the
			// clip's start before crossfading, so the move restarts. The board is rewound even
			// when it is hidden.
			if(m_PlayerObject.GetComponent<Animation>().IsPlaying(MOVE_LEFT))
			{
				m_PlayerObject.GetComponent<Animation>().Rewind(MOVE_LEFT);
				m_PlayerHoverBoard.GetComponent<Animation>().Rewind(MOVE_LEFT);
				PlayPlayerAnimation(MOVE_LEFT, true);
			}
			else if(IsOnGround)
			{
				PlayPlayerAnimation(MOVE_LEFT);
			}
			else
			{
				PlayPlayerAnimation(MOVE_LEFT, true);
			}
		}
		else
		{
			if(m_PlayerObject.GetComponent<Animation>().IsPlaying(MOVE_RIGHT))
			{
				m_PlayerObject.GetComponent<Animation>().Rewind(MOVE_RIGHT);
				m_PlayerHoverBoard.GetComponent<Animation>().Rewind(MOVE_RIGHT);
				PlayPlayerAnimation(MOVE_RIGHT, true);
			}
			else if(IsOnGround)
			{
				PlayPlayerAnimation(MOVE_RIGHT);
			}
			else
			{
				PlayPlayerAnimation(MOVE_RIGHT, true);
			}
		}
	}
	
	public void Jump(bool doubleJump)
	{
		string anim = JUMP1;
		
		// If double jump, we only need one jump animation
		if(!doubleJump)
		{
			// The integer overload of Random.Range excludes its maximum, so 0, 1 or 2 each come up
			// one time in three. On foot both 0 and 2 resolve to Running_Jump and 1 to
			// Running_Flip. A double jump skips the roll.
			int jumpAnim = Random.Range(0,3);
			if(jumpAnim == 0)
			{
				anim = JUMP1;
			}
			else if(jumpAnim == 1)
			{
				anim = JUMP2;
			}
			else
			{
				anim = JUMP3;
			}
		}
		else
		{
			anim = DOUBLE_JUMP;
		}
		
		PlayPlayerAnimation(anim, true);
		
		// Recording JUMPING lets the grinding branch wait for landing, and JumpDrop checks the
		// jump clips before replacing them.
		m_playerAnimationState = AnimationState.JUMPING;
	}
	
	public void Slide()
	{
		// If anything is playing, both components are stopped before the slide crossfades in, so
		// it does not blend with the clip before it.
		if(m_PlayerObject.GetComponent<Animation>().IsPlaying(SLIDE) || m_PlayerObject.GetComponent<Animation>().isPlaying)
		{
			m_PlayerObject.GetComponent<Animation>().Stop();
			m_PlayerHoverBoard.GetComponent<Animation>().Stop();
		}
		
		PlayPlayerAnimation(SLIDE, true);
		m_playerAnimationState = AnimationState.SLIDING;
	}
	
	public void Stumble(bool left)
	{
		// On foot both directions resolve to the same private stumble clip; on the hoverboard both
		// resolve to Hb_Stumble.
		if(left)
		{
			m_playerAnimationState = AnimationState.STUMBLE_RIGHT;
			PlayPlayerAnimation(STUMBLE_LEFT, true);
		}
		else
		{
			m_playerAnimationState = AnimationState.STUMBLE_RIGHT;
			PlayPlayerAnimation(STUMBLE_RIGHT, true);
		}
	}
	
	public void HelmetHit()
	{
		m_playerAnimationState = AnimationState.HELMET_HIT;
		// Snaps in with Play; the per-frame check returns to the run once grounded and the clip
		// has ended.
		PlayPlayerAnimation(HELMET_HIT);
	}
	
	public void UpdateAnimationSpeeds(float PlayerUpdateTimeMultiplier)
	{
		// Run clips stay at speed 1. Jumps take the multiplier capped at 1, and the slide takes
		// 0.7 times that. Example: 0.5 gives jumps 0.5 and slide 0.35, while 1.5 gives jumps 1 and
		// slide 0.7. The properties resolve through onHoverboard, so only the current set of clips
		// is changed and the other set keeps its last speeds.
		m_PlayerObject.GetComponent<Animation>()[RUN].speed = 1.0f;
		m_PlayerObject.GetComponent<Animation>()[RAMP_RUN].speed = 1.0f;
		m_PlayerObject.GetComponent<Animation>()[JUMP1].speed = 1.0f * (PlayerUpdateTimeMultiplier < 1.0f ? PlayerUpdateTimeMultiplier : 1.0f);
		m_PlayerObject.GetComponent<Animation>()[JUMP2].speed = 1.0f * (PlayerUpdateTimeMultiplier < 1.0f ? PlayerUpdateTimeMultiplier : 1.0f);
		m_PlayerObject.GetComponent<Animation>()[JUMP3].speed = 1.0f * (PlayerUpdateTimeMultiplier < 1.0f ? PlayerUpdateTimeMultiplier : 1.0f);
		m_PlayerObject.GetComponent<Animation>()[DOUBLE_JUMP].speed = 1.0f * (PlayerUpdateTimeMultiplier < 1.0f ? PlayerUpdateTimeMultiplier : 1.0f);
		m_PlayerObject.GetComponent<Animation>()[SLIDE].speed = 0.7f * (PlayerUpdateTimeMultiplier < 1.0f ? PlayerUpdateTimeMultiplier : 1.0f);
	}
	
	public void JumpDrop(float m_PlayerJumpVelocity, bool IsDead, float distance)
	{
		// Nothing happens while dead or while any jump, slide, drop, ramp, helmet-hit, landing or
		// hoverboard-end clip plays. Flying, helicopter and death-rocket states also block it.
		if(!IsDead && !m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP_DROP)
			&& !m_PlayerObject.GetComponent<Animation>().IsPlaying(SLIDE)
			&& !m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP1)
			&& !m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP2)
			&& !m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP3)
			&& !m_PlayerObject.GetComponent<Animation>().IsPlaying(DOUBLE_JUMP)
			&& !m_PlayerObject.GetComponent<Animation>().IsPlaying(RAMP_JUMP)
			&& m_playerAnimationState != AnimationState.FLYING
			&& m_playerAnimationState != AnimationState.HELICOPTER
			&& m_playerAnimationState != AnimationState.RIDE_DEATH_ROCKET
			&& !m_PlayerObject.GetComponent<Animation>().IsPlaying(RAMP_RUN)
			&& !m_PlayerObject.GetComponent<Animation>().IsPlaying(HELMET_HIT)
			&& !m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP_LAND)
			&& !m_PlayerObject.GetComponent<Animation>().IsPlaying(END_HOVERBOARD))
		{
			// The drop clip needs a larger distance on hills and mega ramps than on flat ground.
			// Example: a distance of 0.4 plays it in Running but not in OnHill, and both record
			// FALLING. Other player states change nothing.
			if(currentPlayerState == PlayerState.Running || currentPlayerState == PlayerState.Halfpipe)
			{
				if(distance > 0.3f)
				{
					PlayPlayerAnimation(JUMP_DROP, true);
				}
				m_playerAnimationState = AnimationState.FALLING;
			}
			else if(currentPlayerState ==  PlayerState.OnHill || currentPlayerState == PlayerState.MegaRamp)
			{
				if(distance > 0.5f)
				{
					PlayPlayerAnimation(JUMP_DROP, true);
				}
				m_playerAnimationState = AnimationState.FALLING;
			}
		}
	}
	
	public void CheckSlide()
	{
		// After a slide ends, the run resumes unless the death rocket is being ridden.
		if(!m_PlayerObject.GetComponent<Animation>().IsPlaying(SLIDE) && m_playerAnimationState != AnimationState.RIDE_DEATH_ROCKET)
		{
			PlayRun();
		}
	}
	
	public void PlayDeathAnim(AGObstacleDefinition.AnimationType deathAnim)
	{
		// DEFAULT and unknown types fall back to the large hit. Banana and swim deaths record
		// HIT_MOVING. None of these recorded states has a case in CheckRightAnimationPlaying, so
		// no follow-up clip is started.
		switch(deathAnim)
		{
			case AGObstacleDefinition.AnimationType.DEFAULT:
				PlayPlayerAnimation(HIT_LARGE);
				m_playerAnimationState = AnimationState.HIT_LARGE;
				break;
			case AGObstacleDefinition.AnimationType.HIT_LARGE:
				PlayPlayerAnimation(HIT_LARGE);
				m_playerAnimationState = AnimationState.HIT_LARGE;
				break;
			case AGObstacleDefinition.AnimationType.HIT_DUCK:
				PlayPlayerAnimation(HIT_DUCK);
				m_playerAnimationState = AnimationState.HIT_DUCK;
				break;
			case AGObstacleDefinition.AnimationType.HIT_JUMP:
				PlayPlayerAnimation(HIT_JUMP);
				m_playerAnimationState = AnimationState.HIT_JUMP;
				break;
			case AGObstacleDefinition.AnimationType.HIT_MOVING:
				GameAudioController.PlayCarSkid();
				PlayPlayerAnimation(HIT_MOVING);
				m_playerAnimationState = AnimationState.HIT_MOVING;
				break;
			case AGObstacleDefinition.AnimationType.HIT_BANANA:
				PlayPlayerAnimation(HIT_BANANA);
				m_playerAnimationState = AnimationState.HIT_MOVING;
				break;
			case AGObstacleDefinition.AnimationType.SWIM:
				AudioManager.Manager.PlaySound(GameAudioController.Instance.WaterSplash);
				PlayPlayerAnimation(SWIM);
				m_playerAnimationState = AnimationState.HIT_MOVING;
				break;
			default:
				PlayPlayerAnimation(HIT_LARGE);
				m_playerAnimationState = AnimationState.HIT_LARGE;
				break;
		}
	}
	
	public void StartHoverboard()
	{
		// The flag is set before PlayRun so that RUN resolves to the hoverboard clip and is
		// mirrored on the board. forceReset stops the player's clips first, but only off ramps,
		// because on a hill or mega ramp PlayRun ignores it.
		m_PlayerHoverBoard.SetActive(true);
		onHoverboard = true;
		PlayRun(true);
	}
	
	public void StopHoverboard()
	{
		// The flag is cleared and the board hidden first, so END_HOVERBOARD plays on the player
		// alone.
		onHoverboard = false;
		m_PlayerHoverBoard.SetActive(false);
		PlayPlayerAnimation(END_HOVERBOARD);
		m_playerAnimationState = AnimationState.END_HOVERBOARD;
	}
	
	public void RampJump()
	{
		PlayPlayerAnimation(RAMP_JUMP);
		m_playerAnimationState = AnimationState.RAMP_JUMP;
	}
	
	public void JumpLand()
	{
		if(m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP_DROP))
		{
			PlayPlayerAnimation(JUMP_LAND);
			m_playerAnimationState = AnimationState.RUNNING;
		}
	}
	
	public void StartHelicopter()
	{
		m_playerAnimationState = AnimationState.HELICOPTER_START;
		// Setting the state first and starting the grab clip only when it is not already running
		// lets repeated calls leave it uninterrupted.
		if(!m_PlayerObject.GetComponent<Animation>().IsPlaying(CHOPPER_START))
		{
			PlayPlayerAnimation(CHOPPER_START);
		}
	}
	
	public void ContinueHelicopter()
	{
		// Only changes the recorded state; the next CheckRightAnimationPlaying switches the clip
		// once the grab clip has ended.
		m_playerAnimationState = AnimationState.HELICOPTER;
	}
	
	public void StopHelicopter()
	{
		m_playerAnimationState = AnimationState.RUNNING;
	}
	
	public void StopGlide()
	{
		// The board's wing-closing clip is played directly, even when onHoverboard is false.
		m_playerAnimationState = AnimationState.FALLING;
		PlayPlayerAnimation(RAMP_RUN);
		m_PlayerHoverBoard.GetComponent<Animation>().Play(HOVER_CLOSE);
	}
	
	public void StartDeathRocket()
	{
		// The rocket is activated before its clip plays. Recording RIDE_DEATH_ROCKET lets the
		// per-frame check start the loop once the start clip has ended.
		m_PlayerDeathRocketObject.SetActive(true);
		PlayPlayerAnimation(START_DEATH_ROCKET);
		m_PlayerDeathRocketObject.GetComponent<Animation>().Play(START_DEATH_ROCKET);
		
		m_playerAnimationState = AnimationState.RIDE_DEATH_ROCKET;
	}
	
	public void StopDeathRocket()
	{
		// Leaves the recorded state and the rocket's active flag unchanged; the per-frame check
		// does not restart the loop while the end clip plays.
		m_PlayerDeathRocketObject.GetComponent<Animation>().Play(END_DEATH_ROCKET);
		m_PlayerObject.GetComponent<Animation>().Play(END_DEATH_ROCKET);
	}
	
	private void PlayRun(bool forceReset = false)
	{
		if(currentPlayerState == PlayerState.OnHill || currentPlayerState == PlayerState.MegaRamp)
		{
			// On a hill, the first call plays RAMP_START and sets rampStarted. Calls made while it
			// is still playing do nothing, and after it ends RAMP_RUN plays. Both clips snap in
			// with Play.
			if(!rampStarted && !m_PlayerObject.GetComponent<Animation>().IsPlaying(RAMP_RUN) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(RAMP_START))
			{
				PlayPlayerAnimation(RAMP_START);
				rampStarted = true;
			}
			else if(!m_PlayerObject.GetComponent<Animation>().IsPlaying(RAMP_START))
			{
				PlayPlayerAnimation(RAMP_RUN);
			}
			m_playerAnimationState = AnimationState.RUNNING;
		}
		else
		{
			if(forceReset)
			{
				// Stops only the player's component; the board's clips are not stopped here.
				m_PlayerObject.GetComponent<Animation>().Stop();
			}
			PlayPlayerAnimation(RUN, true);
			m_playerAnimationState = AnimationState.RUNNING;
			rampStarted = false;
		}
	}
	
	private void PlayPlayerAnimation(string anim, bool crossfade = false)
	{
		// In helicopter states every clip except the two chopper clips is dropped silently,
		// including runs, jumps and hits.
		if(currentPlayerState == PlayerState.BoostHelicopter || currentPlayerState == PlayerState.BoostHelicopterStart)
		{
			if(anim != CHOPPER_FLY && anim != CHOPPER_START)
			{
				return;
			}
		}
		
		// Play snaps straight to the clip and CrossFade blends into it. The same call is mirrored
		// on the board while onHoverboard is true, which keeps rider and board in step.
		if(!crossfade)
		{
			m_PlayerObject.GetComponent<Animation>().Play(anim);
			if(onHoverboard)
				m_PlayerHoverBoard.GetComponent<Animation>().Play(anim);
		}
		else
		{
			m_PlayerObject.GetComponent<Animation>().CrossFade(anim);
			if(onHoverboard)
				m_PlayerHoverBoard.GetComponent<Animation>().CrossFade(anim);
		}
	}
}
