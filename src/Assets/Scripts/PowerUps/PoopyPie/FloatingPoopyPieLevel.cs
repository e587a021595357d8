/*
 * A floating hazard that drifts between random points around an anchor and damages a player who
 * stays inside its trigger. Target points lie within offsetValue of the anchor on both axes, and a
 * new one is drawn once the current one is reached to within 0.001 units. ActivateRedArea turns
 * the damaging collider and red area on or off; when turning them on, it moves the anchor to the
 * current spot. Damage repeats every delay seconds of stay, and the pause listener shifts the
 * timer so paused time does not count.
 */
using UnityEngine;

public class FloatingPoopyPieLevel : MonoBehaviour,ICanDamage,EventListener,IAddGameplayManager
{

	public CanDamageID.ID _ownerId;
	public DamageType _damageType;
	public float moveSpeed = 1;
	public float offsetValue=1;
	public Collider2D collider2d;
	public GameObject redArea;

	private Vector3 _cachedPosition;
	public DamageType DamageType {get{return _damageType;}}
	public CanDamageID.ID ownerId {get{return _ownerId;}}

	public float delay=3;

	private Animator animator;
	private float startTime;
	private float pauseTime;
	public float _damageValue = 5;
	public float DamageValue
	{
		get{return _damageValue;}
	}
	public GamePlayManager gameplayManager;

	void Awake()
	{
		Eve.Listen<E_GameIsPaused>(GameIsPaused,this);
		animator = GetComponentInChildren<Animator>();
	}

	void Start()
	{
		_cachedPosition = this.transform.position;
		_targetPosition = GenerateNewMovingPoint();
		isActive = true;
	}

	private bool isActive=true;
	Vector2 _targetPosition = Vector2.zero;

	void Update ()
	{

		if(!GamePlayManager.GameIsPaused && isActive)
		{
			float distance = AIHelper.GetDistance(this.transform.position,_targetPosition);
			
			if(distance>.001f)
			{
				AIHelper.MoveTowards(this.transform,_targetPosition,Time.deltaTime,moveSpeed);
			}
			else
			{
				_targetPosition = GenerateNewMovingPoint();
			}
		}
		
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player") 
		{
			// Entering resets the timer, so the first hit comes delay seconds after entry. With
			// delay 3 and entry at 10 s, hits land at 13 s, 16 s and so on while the player's
			// circle collider stays inside.
			startTime = Time.time;
		}
	}

	void OnTriggerStay2D(Collider2D other)
	{
		if (!GamePlayManager.GameIsPaused && other.tag == "Player" && other is CircleCollider2D) 
		{
			if (Time.time - startTime >= delay) 
			{
				IDamageable damageable =  other.GetComponent(typeof(IDamageable)) as IDamageable;
				if(damageable != null)
				{
					damageable.OnHit(_ownerId,_damageValue,_damageType,0,null);
					startTime = Time.time;
				}
			}
		}
	}


	public void Init(GamePlayManager gameplayManager)
	{
		this.gameplayManager = gameplayManager;
	}

	public void ActivateRedArea(bool state)
	{
		collider2d.enabled = state;
		redArea.SetActive(state);
		if(state)
			_cachedPosition = this.transform.position;
	}

	private void GameIsPaused(BaseEvent bEvent)
	{
		E_GameIsPaused e_Event = bEvent as E_GameIsPaused;

		
		if(e_Event.PauseGame)
		{
			if(animator != null)
			{
				animator.speed = 0;
			}
			
			pauseTime = Time.time;
		}
		else
		{
			if(animator != null)
			{
				animator.speed = 1;
			}
			
			// Pausing at 11 s and resuming at 15 s moves startTime from 10 to 14, so the next hit
			// waits until 17 s.
			startTime += Time.time - pauseTime;
		}
	}

	Vector2 GenerateNewMovingPoint()
	{
		float x = Random.Range(_cachedPosition.x - offsetValue,_cachedPosition.x + offsetValue);
		float y = Random.Range(_cachedPosition.y - offsetValue,_cachedPosition.y + offsetValue);
		return new Vector2(x,y);
	}
}
