using UnityEngine;

public class Hero : MonoBehaviour
{
    private const float HIT_DISTANCE = 0.25f;
    private const float HIT_DOWN_DOT_FACTOR = -0.18f;
    private const float EPSILON = 0.1f;

	/// <summary>
	/// Every event starts with an empty handler, so raising it needs no null check.
	/// </summary>
	public event System.Action<Hero, int> onDie = (a,b) => { };
	public event System.Action<Hero> onDead = (a) => { };
	public event System.Action<Hero> onBorn = (a) => { };
	public event System.Action<Hero> onHit = (a) => { };
    public event System.Action<Hero, GameObject, int> onHitEx = (a, b, c) => { };
	public event System.Action<Hero> onRegen = (a) => { };
	public event System.Action<Hero> onSetInitialState = (a) => { };
	public event System.Action<Hero> onReset = (a) => { };

    public Movement movement;
	//Pawn view will the only become the child object of hero.
	public Transform view;

	public MovementState movementState;
	public bool alive = false;

	public Transform attractorTarget;

	[HideInInspector]
	public float damagedTime = 3f;

	public DamageController damageCtrl;

	//Hero pawn parameters
	public float hp = 1f;

	//Backing the hero to latest safezone
	public float backDistance = 10f;
	public float backTime = 1.0f;

    public SoundClipWrap frontHitSound;
    public SoundClipWrap sideHitSound;
    public SoundClipWrap fallToWater;
    public SoundClipWrap fallFromEdge;

    public LineCollider lineCollider;

    public bool shielded = false;

    private Timer damageCooldown;
    internal GameObject deathReason;

	public Road road
	{
		get
		{
			return movement.road;
		}
		set
		{
			movement.road = value;
		}
	}

    public static float pickDistance = 0.5f;
    public static readonly float defaultPickDistance = 0.5f;

	void Start()
	{
        // pickDistance is static, so it is restored each time a hero starts.
        pickDistance = defaultPickDistance;
    }

	public static Hero Find()
	{
		return Finder.Find<Hero>();
	}

	public void SetMovement(Movement newMovement)
	{
		movement = newMovement;
	}

	/// <summary>
	/// This comes back to blank state inited state, 
	/// where hero set on position and waits for tap.
	/// </summary>

	public void SetInitialState()
	{
		onSetInitialState(this);
	}

	/// <summary>
	/// Deals the damage.
	/// </summary>
	/// <param name="deathType">Death type.</param>
	/// <param name="damage">Damage.</param>
    public void DealDamage(int deathType, float damage, GameObject sender = null)
	{	
        // The call is ignored while a damage cooldown timer exists or when hp is already at or
        // below 0.
        if (damageCooldown || hp <= 0)
        {
            return;
        }

        //if we are shielded and taking any damage not from falling - using shield
        if (shielded && deathType != (int)HeroDeathState.Types.FallFromEdge)
        {
            onHit(this);
            onHitEx(this, sender, deathType);
            shielded = false;
            return;
        }

        HeroDeathState.type = deathType;

        // Off-centre by more than 0.1 between lines, any damage becomes 0.5, so from full hp such
        // a hit leaves 0.5.
        bool onedge = Mathf.Abs(movementState.line - movementState.currentOffset) > EPSILON;

        if (damage == 0.5f || onedge)
            damage = 0.5f;
        

        
		// Under invincibility hp is unchanged, but the death type is still recorded and the hit
		// events still fire.
		if (!damageCtrl.isInvinsible)
		{
			hp -= damage;
		}
		bool isDead = hp <= 0;
		if (isDead)
		{
            if (deathType == (int)HeroDeathState.Types.TouchObstacle && frontHitSound)
            {
                frontHitSound.Play();
            }

            if (deathType == (int)HeroDeathState.Types.FallToWater && fallToWater)
            {
                fallToWater.Play();
            }
       
            if (deathType == (int)HeroDeathState.Types.FallFromEdge && fallFromEdge)
            {
                fallFromEdge.Play();
            }

			alive = false;
            deathReason = sender;
            movement.Move(-Time.fixedDeltaTime); // HACK we need to rollback one frame, to rely to graphical collider

			// Prefs are saved before the onDie handlers run.
			PlayerPrefs.Save();
            onDie(this, deathType);
            onHitEx(this, sender, deathType);
		}
		else
		{
            if (sideHitSound && deathType != (int)HeroDeathState.Types.FallFromEdge)
            {
                sideHitSound.Play();
            }
            onHit(this);
            onHitEx(this, sender, deathType);

            // After damagedTime seconds, hp returns to 1 if the hero is still alive. onRegen fires
            // either way.
            Timer.Create(damagedTime, false).onTimeUp += (Timer self) => {
                self.Remove();
                if (hp > 0)
                    hp = 1f;
                onRegen(this);
            };


		}

        // Reached by every hit that is not absorbed by the shield or ignored.
        damageCtrl.enabled = false;
	}

	/// <summary>
	/// This brings hero back to blank start state
	/// </summary>

	public void Born()
	{
		// Time scale and hp are reset before the onBorn handlers run, so they see a live hero.
		Time.timeScale = 1f;
		hp = 1f;
		alive = true;
		onBorn(this);
	}
	
	/// <summary>
	/// Notify that hero is really, really dead.
    /// And after this resurrect.
	/// </summary>
	
	public void Dead()
	{
		onDead(this);
	}
	
	/// <summary>
	/// Removes obstacles around the hero before resurrection.
	/// </summary>
	
	public void Resurect()
	{
        // Needs an ObstacleRemover in the scene.
        Finder.Find<ObstacleRemover>().RemoveObstacles();
	}
	
	public void Reset()
	{
		PlayerStatistics stats = Finder.Find<PlayerStatistics>();
		stats.distanceInRun = 0;
		stats.coinsInRun = 0;
        SwipeControl.move = MoveTypes.All;
		onReset(this);
	}
	
	/// <summary>
	/// Applies hero position to view/mechanim.
	/// </summary>
	
	public void ApplyPosition()
	{
        // canMove is forced on for this one step and restored after it, so the caller's setting
        // survives.
        bool canMove = Movement.canMove;
        Movement.canMove = true;
        movement.Move(EPSILON);
        Movement.canMove = canMove;
    }
}
