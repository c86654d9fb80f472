/*
 * Drives one upgrade button in the shop. Start maps the chosen UpgradeType to two PlayerPrefs
 * keys, one marking the upgrade as owned and one marking that its unlock animation has played.
 * SetBg then shows the stone unlimited background when that upgrade or all upgrades are unlocked,
 * or the wooden priced background otherwise. The first time an owned upgrade is shown, the unlock
 * animation plays once and its flag is saved, so SetBg needs Start to have run first.
 */
using UnityEngine;
using System.Collections;

public class IndividualUpgradeButton : MonoBehaviour 
{
	public tk2dSprite bgSprite;
	
	private string upgradeType;
	private string upgradeTypeAnimShown;
	public BalloonPop balloonPop;
	
	public UpgradeType upgradeTypeE;
	
	private string unlimitedBgImage = "rockUnlimUpgrades";
	private string woodBgImage = "WoodPowerup";
	
	public Renderer unlimitedText;
	public Renderer costText;
	public Renderer coinImage;
	
	public AudioSource unlockedUpgradeSoundEffect;
	
	// Use this for initialization
	void Start () 
	{
		if (upgradeTypeE == UpgradeType.BIRD)
		{
			upgradeType = "birdUpgrade";
			upgradeTypeAnimShown = "birdUnlimAnimShown";
		}
		else if (upgradeTypeE == UpgradeType.HEART)
		{
			upgradeType = "heartUpgrade";
			upgradeTypeAnimShown = "heartUnlimAnimShown";
		}
		else if (upgradeTypeE == UpgradeType.PIG)
		{
			upgradeType = "pigUpgrade";
			upgradeTypeAnimShown = "pigUnlimAnimShown";
		}
		else if (upgradeTypeE == UpgradeType.VOODOO)
		{
			upgradeType = "voodooUpgrade";
			upgradeTypeAnimShown = "voodooUnlimAnimShown";
		}
		else if (upgradeTypeE == UpgradeType.EXTRASPEAR)
		{
			upgradeType = "extraSpear";
			upgradeTypeAnimShown = "extraSpearUnlimAnimShown";
		}
		else if (upgradeTypeE == UpgradeType.LAVABOOTS)
		{
			upgradeType = "lavaBoots";
			upgradeTypeAnimShown = "lavaBootsUnlimAnimShown";
		}
		else if (upgradeTypeE == UpgradeType.MAGICSPEAR)
		{
			upgradeType = "magicSpear";
			upgradeTypeAnimShown = "magicSpearUnlimAnimShown";
		}
	}
	
	public void SetBg()
	{
		if (PlayerPrefs.GetInt(upgradeType, 0) == 1 || PlayerPrefs.GetInt("unlockedAllUpgrades", 0) == 1)
		{
			if (PlayerPrefs.GetInt(upgradeTypeAnimShown, 0) != 1)
			{
				// A coroutine can't start on an inactive object, so the flag is saved only when
				// the animation can actually play; otherwise nothing changes and it plays on a
				// later call.
				if (gameObject.active)
				{
					PlayerPrefs.SetInt(upgradeTypeAnimShown, 1);
					StartCoroutine("PlayAnim");
				}
			}
			else
			{
				ShowUnlimBg();
			}
		}
		else
		{
			ShowSingleBg();
		}
	}
	
	/// <summary>
	/// Shows the wooden background first, then after 0.2 seconds pops the balloons and plays the
	/// unlock sound, and 0.05 seconds later swaps to the unlimited background.
	/// </summary>
	IEnumerator PlayAnim()
	{
		ShowSingleBg();
		
		yield return new WaitForSeconds(0.2f);
		
		balloonPop.StartCoroutine("PopNow");   // Balloon pop animation on the left bottom side
		unlockedUpgradeSoundEffect.Play();
		
		yield return new WaitForSeconds(0.05f);  // Simulate the time balloons are floating
		
		ShowUnlimBg();
	}
	
	public void ShowUnlimBg()
	{
		bgSprite.spriteId = bgSprite.GetSpriteIdByName(unlimitedBgImage);
		unlimitedText.enabled = true;
		costText.enabled = false;
		coinImage.enabled = false;
	}
	
	public void ShowSingleBg()
	{
		bgSprite.spriteId = bgSprite.GetSpriteIdByName(woodBgImage);
		unlimitedText.enabled = false;
		costText.enabled = true;
		coinImage.enabled = true;
	}
}
