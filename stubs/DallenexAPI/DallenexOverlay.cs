// Stand-in for the Dallenex online service SDK's overlay UI (nothing shown): keeps the extension, buttons and loader state, prints what it did.
using System.Collections.Generic;
using UnityEngine;

public class DallenexOverlay
{
	public delegate void VisibilityChanged(bool visible);

	public static DallenexOverlay instance;
	public static event VisibilityChanged onVisibilityChanged;

	public DallenexExtension extension;
	public List<DallenexOverlayButton> buttons = new List<DallenexOverlayButton>();
	public bool loaderShown;

	public static void Init(DallenexExtension extension)
	{
		EngineHost.Print("DallenexOverlay: Init " + extension.GetType().Name);
		instance = new DallenexOverlay();
		instance.extension = extension;
	}

	public static void AddButton<T>(GeekSpriteReference icon, DallenexMenu.ButtonType buttonType)
	{
		EngineHost.Print("DallenexOverlay: AddButton " + typeof(T).Name + " " + icon.spriteName + " " + buttonType);
		DallenexOverlayButton button = new DallenexOverlayButton();
		button.viewType = typeof(T);
		button.icon = icon;
		button.buttonType = buttonType;
		instance.buttons.Add(button);
	}

	public static void Open()
	{
		EngineHost.Print("DallenexOverlay: Open");
		if (onVisibilityChanged != null)
		{
			onVisibilityChanged(true);
		}
	}

	public static void Close()
	{
		EngineHost.Print("DallenexOverlay: Close");
		if (onVisibilityChanged != null)
		{
			onVisibilityChanged(false);
		}
	}

	public void ShowLoader(string text)
	{
		EngineHost.Print("DallenexOverlay: ShowLoader " + text);
		loaderShown = true;
	}

	public void HideLoader()
	{
		EngineHost.Print("DallenexOverlay: HideLoader");
		loaderShown = false;
	}
}
