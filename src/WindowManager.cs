using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Tracks open windows; at most one window of each type other than none is kept open at a time.
/// </summary>
public class WindowManager : StaticScript 
{
	public delegate void onWindowLoadComplete<T>(T newWindow) where T : Window;

	int loadingCount = 0;
	public bool isLoading {
		get {
			return loadingCount > 0;
		}
	}

	public static WindowManager defaultManager = null;

	public List<Window> windows = new List<Window>();

	/// <summary>
	/// The first manager to wake becomes the default; later ones do not replace it.
	/// </summary>
	protected override void Awake(){
		base.Awake();
		if(defaultManager == null){
			defaultManager = this;
 		}
	}
	
	// Update is called once per frame
	public void Update () {
	}

	public T getWindowOfType<T>() where T : Window 
	{
		// Returns the first open window whose type is T or a subclass of T, otherwise null.
		foreach(Window win in windows){
			if(win.GetType().Equals(typeof(T)) ||
			   typeof(T).IsAssignableFrom(win.GetType())){
				return win as T;
			}
		}

		return default(T);
	}

	public void openWindow(Window newWindow){
		// Opening a window that is already registered does nothing, so Start cannot add it twice.
		if(hasWindow(newWindow)){
			return;
		}
		
		if(newWindow.windowType != Window.Type.none){
			// Closes every open window sharing the new window's type, one per loop pass, until
			// none remain.
			while(safeCloseWindow(newWindow)){

			}
		}

		windows.Add(newWindow);
		// Every open window, including the new one, is told about the new window before its own
		// onOpen runs.
		foreach (Window win in windows){
			win.onWindowLoaded(newWindow);
		}
		newWindow.onOpen();
	}

	/// <summary>
	/// Loads another window and returns it to the caller via a delegate method call to onloaded.
	/// </summary>
	/// <param name="window">Window.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public void LoadWindow<T>(string window, onWindowLoadComplete<T> onloaded)
		where T : Window
	{
		// Raised here and lowered after the scene loads, so isLoading stays true across
		// overlapping loads.
		loadingCount++;
		StartCoroutine(LoadWindowAsync(window, onloaded));
	}

	IEnumerator LoadWindowAsync<T>(string window, onWindowLoadComplete<T> onloaded)
		where T : Window
	{
		// introduce a short delay to alleviate caller hangs.  This allows UGUI animations to play thru
		// on enable without being broken, despite no other clear reason this is needed.
		yield return new WaitForEndOfFrame();
		AsyncOperation async = Application.LoadLevelAdditiveAsync(window);
		yield return async;
		loadingCount--;
		if (onloaded != null)
		{
			T t = getWindowOfType<T>();
			// Polls every 0.02 s until a window of type T has registered; if none ever appears,
			// this waits forever and onloaded never runs.
			while (t == null)
			{
				t = getWindowOfType<T>();
				yield return new WaitForSeconds(0.02f);
			}
			onloaded(t);
		}
	}

	
	private bool safeCloseWindow(Window newWindow){
		foreach(Window oldWindow in windows){
			if(oldWindow.windowType == newWindow.windowType){
				closeWindow(oldWindow);
				return true;
			}
		}
		
		return false;
	}
	
	public void closeWindow(Window targetWindow){
		// Removed from the list before OnClose destroys the object, so the list never holds a
		// destroyed window.
		windows.Remove(targetWindow);
		targetWindow.OnClose();
	}
	
	private bool hasWindow(Window newWindow){
		foreach(Window oldWindow in windows){
			if(oldWindow == newWindow){
				return true;
			}
		}
		
		return false;
	}
}
