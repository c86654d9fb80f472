// Stand-in for a Dallenex online service SDK overlay menu button (no overlay UI): what AddButton was given.
public class DallenexOverlayButton
{
	public System.Type viewType;
	public GeekSpriteReference icon;
	public DallenexMenu.ButtonType buttonType;
}
