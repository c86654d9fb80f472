// Stand-in for the Dallenex online service SDK's answer to saving a run (no server).
namespace DallenexAPI
{
	public class SaveGhostRequestResult
	{
	}
}
