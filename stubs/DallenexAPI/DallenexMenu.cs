// Stand-in for the Dallenex online service SDK's overlay menu (no overlay UI): its button kinds only.
public class DallenexMenu
{
	public enum ButtonType { ShowOnLogin, ShowOnLogout }
}
