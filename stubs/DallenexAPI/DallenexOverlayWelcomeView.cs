// Stand-in for a Dallenex online service SDK overlay view (no overlay UI): a type only.
public class DallenexOverlayWelcomeView
{
}
