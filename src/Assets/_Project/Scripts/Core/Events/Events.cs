/*
 * Defines the game's event payload types. The E_ classes derive from BaseEvent and carry the
 * values passed to their constructors, and a few carry none. Most expose those values through
 * properties with private setters, so listeners can read them but not change them. BaseEvent also
 * keeps a pool of BaseResponse objects grouped by their exact runtime type, which can be added to
 * and read back as arrays. BaseResponse is an empty abstract base for those entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

#region Bases
public class BaseEvent
{
	/// <summary>
	/// The pool is keyed by each response's concrete type, so a subclass is stored under its own
	/// key and not under its base type.
	/// </summary>
	private Dictionary<Type, List<BaseResponse>> responsePool;

	public BaseEvent()
	{
		responsePool = new Dictionary<Type, List<BaseResponse>> ();
	}

	/// <summary>
	/// The list for a type is created on first use. Adding the same instance twice stores it twice.
	/// </summary>
	public void AddResponse(BaseResponse response)
	{
		Type responseType = response.GetType ();

		if (!responsePool.ContainsKey (responseType))
		{
			responsePool.Add (responseType, new List<BaseResponse> ());
		}

		responsePool [responseType].Add (response);
	}

	/// <summary>
	/// Returns a new array, so callers cannot change the pool through it. Returns null, not an
	/// empty array, when no response of exactly this type was added, so callers must check for
	/// null.
	/// </summary>
	public BaseResponse[] GetResponsesOfType(Type type)
	{
		if (responsePool.ContainsKey (type))
			return responsePool [type].ToArray ();
		else
			return null;
	}
}

/// <summary>
/// The class is abstract with an empty constructor, so only subclasses can be stored in a BaseEvent
/// pool.
/// </summary>
public abstract class BaseResponse
{
	public BaseResponse(){}
}
#endregion

#region Generic Events
//Event for when the player health is changed
public class E_PlayerHealth : BaseEvent
{
    public E_PlayerHealth(float health)
	{
		Health = health;
	}
	
	public float Health
	{
		get;
		private set;
	}
}

public class E_UpdateIllumi : BaseEvent
{
    public E_UpdateIllumi(int amount)
	{
		IllumiAmount = amount;
	}
	
	public int IllumiAmount
	{
		get;
		private set;
	}
}

public class E_PlayerCollectedIllumi : BaseEvent
{
	public E_PlayerCollectedIllumi(int amount)
    {
        IllumiAmount = amount;
    }

    public int IllumiAmount
    {
        get;
        private set;
    }
}

public class E_EnemyDied : BaseEvent
{
    public EnemyBase enemy;

    public E_EnemyDied(EnemyBase enemy)
    {
        this.enemy = enemy;
    }
}

public class E_EnemySpawned : BaseEvent
{
    /// <summary>
    /// This constructor leaves spawnedEnemy and enemies null, so listeners must handle that case.
    /// </summary>
    public E_EnemySpawned() { }
	
	public E_EnemySpawned(EnemyBase spawnedEnemy, EnemyBase[] enemies)
	{
        this.spawnedEnemy = spawnedEnemy;
        this.enemies = enemies;
	}
	
	public EnemyBase spawnedEnemy
	{
		get;
		private set;
	}
	
	public EnemyBase[] enemies
	{
		get;
		private set;
	}
}

//When the enemy wants to engage or disengage combat
//We need to let the game manager know when this happens
//so other enemies can be activated or deactivated
public class E_EnemyRequestsAgro : BaseEvent
{
	/// <summary>
	/// Enemy and Aggro are public fields, so a listener can change them after the event is built.
	/// </summary>
	public EnemyBase Enemy;
	public Aggro Aggro;

	public E_EnemyRequestsAgro(EnemyBase enemy, Aggro status)
	{
		Enemy = enemy;
		this.Aggro = status;
	}
}

public class E_GameplayActiveWeapon : BaseEvent
{
    public bool Equip;
	
	public E_GameplayActiveWeapon(string weapon, bool equip)
	{
		ActiveWeapon = weapon;
        Equip = equip;
	}
	
	public string ActiveWeapon
	{
		get;
		private set;
	}
}

public class E_GameplayInitWeapons : BaseEvent
{
	public E_GameplayInitWeapons(List<string> weapons)
	{
		// The list is stored by reference, so listeners see the sender's own list.
		Weapons = weapons;
	}

	public List<string> Weapons
	{
		get;
		private set;
	}
}

public class E_WeaponDurabilityChanged : BaseEvent
{
	/// <summary>
	/// restoreDurability defaults to false, so a two-argument call reports a plain durability
	/// change.
	/// </summary>
	public E_WeaponDurabilityChanged(string weaponName, int durability, bool restoreDurability = false)
    {
        Durability = durability;
        WeaponName = weaponName;
        RestoreDurability = restoreDurability;
    }

    public int Durability
    {
        get;
        private set;
    }

    public string WeaponName
    {
        get;
        private set;
    }

    public bool RestoreDurability
    {
        get;
        private set;
    }
}

public class E_SpecialWeaponDodgePause : BaseEvent
{
	public E_SpecialWeaponDodgePause(bool pause)
	{
		Pause = pause;
	}
	
	public bool Pause 
	{
		get;
		private set;
	}
}

public class E_StartSpecialWeaponCharge : BaseEvent
{
	/// <summary>
	/// initialCharges is exposed as MaxCharges, and charges is the current count. For example,
	/// (true, 2f, 1, 3) gives Charges 1 of MaxCharges 3.
	/// </summary>
	public E_StartSpecialWeaponCharge(bool hasCharges, float duration, int charges, int initialCharges)
	{
		HasCharges = hasCharges;
        Duration = duration;
		Charges = charges;
		MaxCharges = initialCharges;
	}
	
	public bool HasCharges
	{
		get;
		private set;
	}

    public float Duration
    {
        get;
        private set;
    }
	
	public int Charges
	{
		get;
		private set;
	}
	
	public int MaxCharges
	{
		get;
		private set;
	}
}

public class E_ResetHealthBar : BaseEvent
{
    public E_ResetHealthBar(bool resetHealth)
    {
        ResetHealth = resetHealth;
    }

    public bool ResetHealth
    {
        get;
        private set;
    }
}

public class E_UnEquipWeapons : BaseEvent
{
	public E_UnEquipWeapons() {}
}

public class E_ClearWeaponWheel : BaseEvent
{
    public E_ClearWeaponWheel() {}
}

public class E_TurnWeapon : BaseEvent
{
    public E_TurnWeapon() {}
}


public class E_WaveUIUpdate : BaseEvent
{
	public int CurrentWave;
	public int TotalWaves;

	public E_WaveUIUpdate(int currentWave, int totalWaves)
    {
        CurrentWave = currentWave;
        TotalWaves = totalWaves;
    }
}

public class E_UIWeaponSelected : BaseEvent
{
	public E_UIWeaponSelected(string weaponID)
    {
        WeaponID = weaponID;
    }

    public string WeaponID
    {
        get;
        private set;
    }
}

public class E_CameraOverlays : BaseEvent 
{
    public CameraOverlays Effect;

    public E_CameraOverlays(CameraOverlays effect)
    {
        Effect = effect;
    }
}

public class E_CameraShake : BaseEvent
{
    /// <summary>
    /// Leaves every value at zero and DefaultValues false, so a listener can tell it apart from the
    /// other two constructors.
    /// </summary>
    public E_CameraShake()
    {

    }
    /// <summary>
    /// Fills in DecreaseFactor 1 and Magnitude 0.7 around the given duration. For example,
    /// E_CameraShake(0.5f) gives Duration 0.5 with those two values.
    /// </summary>
    public E_CameraShake(float duration)
    {
        Duration = duration;
        DecreaseFactor = 1;
        Magnitude = 0.7f;
        DefaultValues = true;
    }

    /// <summary>
    /// DefaultValues is set true here as well as in the one-argument constructor. Only the
    /// parameterless constructor leaves it false.
    /// </summary>
    public E_CameraShake(float duration, float decreaseFactor, float magnitude)
    {
        Duration = duration;
        DecreaseFactor = decreaseFactor;
        Magnitude = magnitude;
        DefaultValues = true;
    }


    public bool DefaultValues
    {
        get;
        private set;
    }

    public float Duration
    {
        get;
        private set;
    }

    public float DecreaseFactor
    {
        get;
        private set;
    }

    public float Magnitude
    {
        get;
        private set;
    }
}

public class E_GameIsPaused : BaseEvent
{
    public bool PauseGame;
    public bool PausePlayer;

    public E_GameIsPaused(bool pauseGame, bool pausePlayer)
    {
        PauseGame = pauseGame;
        PausePlayer = pausePlayer;
    }

    /// <summary>
    /// Chains to the two-argument constructor with pausePlayer false.
    /// </summary>
    public E_GameIsPaused(bool pauseGame) : this(pauseGame, false) { }
}

public class E_ChangeControls : BaseEvent
{
    public E_ChangeControls(Controls controls)
	{
		Controls = controls;
	}
	
	public Controls Controls
	{
		get;
		private set;
	}
}

public class E_TransformToBeastMode : BaseEvent
{
    public E_TransformToBeastMode(OBROTRAState value)
	{
        State = value;
	}
	
    public OBROTRAState State
	{
		get;
		private set;
	}
}

public class E_SlotUnlock : BaseEvent
{
    public E_SlotUnlock(bool permamentUnlock)
    {
        PermamentUnlock = permamentUnlock;
    }

    public bool PermamentUnlock
    {
        get;
        private set;
    }
}

public class E_RoundState : BaseEvent
{
	public E_RoundState(RoundState state)
	{
		State = state;
	}
	
	public RoundState State
	{
		get;
		private set;
	}
}

public class E_LoadLevel : BaseEvent
{
    /// <summary>
    /// Round stays null with this constructor.
    /// </summary>
    public E_LoadLevel(string selectedLevel)
    {
        Level = selectedLevel;
    }

    public E_LoadLevel(string selectedLevel, string selectedRound)
    {
        Level = selectedLevel;
        Round = selectedRound;
    }

    public string Level
    {
        get;
        private set;
    }

    public string Round
    {
        get;
        private set;
    }
}

public class E_Lottery : BaseEvent
{
    public E_Lottery(bool state)
    {
        Purchased = state;
    }

    public bool Purchased
    {
        get;
        private set;
    }
}

public class E_OnAdzoneRetrieved : BaseEvent
{
    /// <summary>
    /// The dictionary maps zone names to one flag per zone. It is passed by reference, so later
    /// changes by the sender are visible to listeners.
    /// </summary>
    public Dictionary<string, bool> Zones;

    public E_OnAdzoneRetrieved(Dictionary<string, bool> zones)
    {
        Zones = zones;
    }
}

public class E_OnAchievementCheck : BaseEvent
{
    /// <summary>
    /// _steps defaults to 1, so a plain call counts one step toward the achievement.
    /// </summary>
    public E_OnAchievementCheck(AchiementsObserver.OBROTRAAchievements _id, int _steps = 1)
    {
        stepsCount = _steps;
        id = _id;
    }
    public AchiementsObserver.OBROTRAAchievements id;
    public int stepsCount;
}

public class E_OnTutorialComplete : BaseEvent
{
    public E_OnTutorialComplete() { }
}
#endregion
