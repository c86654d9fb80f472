/*
 * Boots global services once per run. The first Startup instance initializes session, store,
 * settings, tracking, notifications, purchases and alerts, registers a [coins] text provider, and
 * creates persistent manager objects. The static hasStarted flag makes any later instance destroy
 * itself.
 */
using UnityEngine;
using Chartboost;
using Debug = UnityEngine.Debug;

public class Startup : StaticScript
{
	
	private GameObject go;

	public string[] iTunesProductIds; // Product IDs for in-app purchases on iTunes
	
	
	public MainMenuWindowNew mainMenuWindowNew
	{
		get { return WindowManager.defaultManager.getWindowOfType<MainMenuWindowNew>(); }
	}
	public GameWindow gameWindow
	{
		get { return WindowManager.defaultManager.getWindowOfType<GameWindow>(); }
	}


	/// <summary>
	/// Static, so it outlives scene loads; a second Startup destroys its own GameObject in Awake.
	/// </summary>
	private static bool hasStarted = false;

	
	protected override void Awake()
	{
		// base.Awake runs before the duplicate check, so a duplicate still runs it before being
		// destroyed.
		base.Awake();


		if (hasStarted)
		{
			Destroy(this.gameObject);
			return;
		}

		hasStarted = true;



		

		// Init order matters: Tracking needs GameSettings.instance and Ixvero ready before any
		// event is tracked.
		SessionHandler.Init();
		StoreHandler.Init();
		GameSettings.Init();
		Ixvero.Init();
		Notifications.Init();

		// One product id per IAP enum member, taken from IAPManager.GetIAPList.
		PurchaseManager.Init(IAPManager.GetIAPList(), false);//Last false = no encryption

		Alerts.Init();
		
		// The delegate reads totalCoins each time [coins] is resolved, so the text follows later
		// changes such as TapjoyCoinsManager's additions.
		ReflectiveStrings.Add("[coins]", delegate() {
			return PlayerPrefs.GetInt("totalCoins", 0).ToString();
		});


		 
		GameObject handler = new GameObject("URLHandler");
		handler.AddComponent<DefaultURLRemoteActionHandler>();
		
		//Test toast
		new GameObject().AddComponent<EtceteraManager>().gameObject.AddComponent<StaticScript>();


		//GameCenter
		new GameObject().AddComponent<GameCenterManager>().gameObject.AddComponent<StaticScript>();

		//Tapjoy

		new GameObject().AddComponent<TapjoyCoinsManager>().gameObject.AddComponent<StaticScript>();


		// Like the objects above, each manager gets its own new GameObject with a StaticScript
		// added alongside it.
		new GameObject().AddComponent<CBManager>().gameObject.AddComponent<StaticScript>();
		new GameObject().AddComponent<ChartboostHandleBackBtn>().gameObject.AddComponent<StaticScript>();


		TapjoyHandler.Init();


		//CHARTBOOST INITIALISATION

		string appId = "YOUR_CHARTBOOST_APP_ID";
		string appSignature = "YOUR_CHARTBOOST_APP_SIGNATURE";

		// Runs after the Chartboost manager objects have been created.
		CBBinding.init(appId, appSignature);
		
	}

	private void OnEnable()
	{
		// Listens for new sessions only while this component is enabled.
		SessionHandler.onNewSession += OnNewSession;
	}

	private void OnDisable()
	{
		SessionHandler.onNewSession -= OnNewSession;
	}

	void OnNewSession()
	{

	}

	void SetAchievements()
	{
	}

	
}
