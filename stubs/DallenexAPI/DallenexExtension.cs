// Stand-in for the Dallenex online service SDK's game hook base (no overlay UI): what a game fills in for the overlay.
using DallenexAPI;

public abstract class DallenexExtension
{
	public abstract string GetFacebookIntroText();
	public abstract string GetWelcomeIntroText();
	public abstract Advert GetAdvert();
	public abstract bool AllowGuests();
	public abstract bool FacebookEnabled();
	public abstract string GhostReward(Ghost ghost);
	public abstract string PvPReward(PvP pvp);
	public abstract void PlayPvP(PvP pvp);
	public abstract void PlayGhost(Ghost ghost);
	public abstract void GhostComplete(Ghost ghost, bool didWin);
	public abstract void PvPComplete(PvP pvp, bool didWin);
	public abstract int GetWorldChallengeRating();
}
