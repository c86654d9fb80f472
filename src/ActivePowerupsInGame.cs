using UnityEngine;

public class ActivePowerupsInGame : MonoBehaviour 
{
	public UpgradeType upgradeTypeE;
	
	private bool active;
	
	private tk2dSprite sprite;
	
	public PlayerMovement playerMovement;   // To check if initial upgrades are on and affect the value of active or disactive powerups on the initial shop ball screens
	
	// Use this for initialization
	void Start () 
	{
		sprite = gameObject.GetComponent<tk2dSprite>();
	}
	
	void OnEnable ()
	{
		// playerMovement must be assigned before enable, since the handler hooks its gameStarted
		// event.
		playerMovement.gameStarted += GameStart;
	}
	
	void OnDisable()
	{
		playerMovement.gameStarted -= GameStart;
	}
	
	/// <summary>
	/// active is worked out afresh on each game start, so an icon is only bright while its upgrade
	/// is on.
	/// </summary>
	void GameStart()
	{
		active = false;
		if (upgradeTypeE == UpgradeType.BIRD && playerMovement.birdUpgrade)
		{
			active = true;
		}
		if (upgradeTypeE == UpgradeType.HEART && playerMovement.heartUpgrade)
		{
			active = true;
		}
		if (upgradeTypeE == UpgradeType.PIG && playerMovement.pigUpgrade)
		{
			active = true;
		}
		if (upgradeTypeE == UpgradeType.VOODOO && playerMovement.voodooUpgrade)
		{
			active = true;
		}
		if (upgradeTypeE == UpgradeType.EXTRASPEAR && playerMovement.extraSpearUpgrade)
		{
			active = true;
		}
		if (upgradeTypeE == UpgradeType.LAVABOOTS && playerMovement.lavaBootsUpgrade)
		{
			active = true;
		}
		if (upgradeTypeE == UpgradeType.MAGICSPEAR && playerMovement.magicSpearUpgrade)
		{
			active = true;
		}
		
		ChangePowerupImage(active);
	}
	
	public void ChangePowerupImage(bool active)
	{
		if (active)
		{
			sprite.color = new Color(1, 1, 1, 1);	
		}
		else
		{
			// Inactive powerups are drawn at 30% opacity.
			sprite.color = new Color(1, 1, 1, 0.3f);	
		}
	}

}
