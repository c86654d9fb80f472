// Stand-in for the Dallenex online service SDK's player-versus-player challenge (no server).
namespace DallenexAPI
{
	public class PvP
	{
		public Ghost theirGhost;
		public bool isFirstGame;
	}
}
