/*
 * Shows the saved coin and gem totals from PlayerPrefs and refreshes them whenever the menu or
 * game window reports a change, Tapjoy currency is earned or a purchase succeeds. Every handler
 * ignores its arguments and calls the parameterless UpdateText. The coins text is also moved and
 * rescaled by the size of the total.
 */
using UnityEngine;

public class CoinsAndGemsText : MonoBehaviour 
{
	public tk2dTextMesh coinsText;
	public tk2dTextMesh gemsText;
	public Transform posCoins1;
	public Transform posCoins2;
	public MainMenuWindowNew mainMenuWindowNew;
	public GameWindow gameWindow;
	
	
	void OnEnable()
	{
		// Only one window is subscribed: if both are set, the main menu wins, and OnDisable
		// follows the same order so the matching handler is removed.
		if (mainMenuWindowNew != null)
		{
			mainMenuWindowNew.coinsAndGemsChanged += UpdateText;
		}
		else if (gameWindow != null)
		{
			gameWindow.coinsAndGemsChanged += UpdateText;
		}
		
		TapjoyHandler.onCurrencyEarnedEvent += OnCurrencyEarned;
		PurchaseManager.OnProductPurchaseSuccess += HandlePurchaseManagerOnProductPurchaseSuccess;
		
		
	}
	
	void OnDisable()
	{
		if (mainMenuWindowNew != null)
		{
			mainMenuWindowNew.coinsAndGemsChanged -= UpdateText;
		}
		else if (gameWindow != null)
		{
			gameWindow.coinsAndGemsChanged -= UpdateText;
		}
		
		PurchaseManager.OnProductPurchaseSuccess -= HandlePurchaseManagerOnProductPurchaseSuccess;
		TapjoyHandler.onCurrencyEarnedEvent -= OnCurrencyEarned;
	}
	
	
	void Start () 
	{
		UpdateText();
	}
	
	/// <summary>
	/// Overload that matches the windows' coinsAndGemsChanged signature; the int is ignored.
	/// </summary>
	void UpdateText(int i)
	{
		UpdateText();
	}
	
	void OnCurrencyEarned(string currencyID,int amount)
	{	
		UpdateText();
	}
	
	void HandlePurchaseManagerOnProductPurchaseSuccess (Purchase obj)
	{
		UpdateText();
	}
	
	public void UpdateText()
	{
		coinsText.text = PlayerPrefs.GetInt("totalCoins", 0).ToString();
		gemsText.text = PlayerPrefs.GetInt("totalGems", 0).ToString();
	
		PositionTotalCoins();
		
		coinsText.Commit();
	    gemsText.Commit();
	}
	
	public void PositionTotalCoins()
	{
		// Totals from 100000 to 999999 move to posCoins2 at scale 3.5, and a million or more moves
		// there at scale 3; for example 250000 keeps 3.5 while 1500000 shrinks to 3. Below 100000
		// it returns to posCoins1.
		if (PlayerPrefs.GetInt("totalCoins") < 1000000 && PlayerPrefs.GetInt("totalCoins") >= 100000)
		{
			coinsText.transform.position = posCoins2.position;   // Lowering one line and increasing size a bit
			coinsText.scale = new Vector3(3.5f, 3.5f, 3.5f);
		}
		else if (PlayerPrefs.GetInt("totalCoins") >= 1000000)
		{
			coinsText.transform.position = posCoins2.position;   // Lowering one line and increasing size a bit
			coinsText.scale = new Vector3(3, 3, 3);
		}
		else
		{
			coinsText.transform.position = posCoins1.position;   // Back to the normal position
			coinsText.scale = new Vector3(3.5f, 3.5f, 3.5f);
		}
	}
}
