using UnityEngine;

/// <summary>
/// Base window that registers itself with the shared WindowManager on Start and removes itself
/// through it on Close.
/// </summary>
public class Window : MonoBehaviour {

    public enum Type
    {
        normal,
        game,
        ui,
        message,
        none
    }
    
    public Type windowType = Type.none;

	public bool forceAssetUnloadOnClose = false;
	
	public WindowManager myManager
	{
		// Lazily creates a default manager if none exists, so windows work without one placed in
		// the scene.
		get
		{
			if(WindowManager.defaultManager == null){
				WindowManager.defaultManager = new GameObject("DefaultWindowManager").AddComponent<WindowManager>();
			}
			return WindowManager.defaultManager;
		}
	}
	
	protected virtual void Start(){
		Open();
	}

	/// <summary>
	/// Open another window.
	/// </summary>
	/// <returns>The window instance is passed as the only argument to the callback function.</returns>
	/// <param name="window">Window.</param>
	/// <param name="onloaded">Onloaded.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	protected void LoadWindow<T>(string window, WindowManager.onWindowLoadComplete<T> onloaded)
		where T : Window
	{
		myManager.LoadWindow <T>(window, onloaded);
	}

	public virtual void onWindowLoaded(Window window){
	}

	private void Open(){
		myManager.openWindow(this);
	}
	
	public void Close(){
		// Unity's overloaded null check: this returns early when the component has already been
		// destroyed.
		if(this == null){
			return;
		}
	
		myManager.closeWindow(this);
	}
	
	// Called when a window is closed
	public virtual void OnClose(){
		// Destroys the whole GameObject; when forceAssetUnloadOnClose is set, unused assets are
		// released afterwards.
		if (gameObject != null)
		{
			Destroy(gameObject);
			if (forceAssetUnloadOnClose)
			{
				Resources.UnloadUnusedAssets();
			}

		}
	}
	
	// Called when a window is opened
	public virtual void onOpen(){

	}
}
