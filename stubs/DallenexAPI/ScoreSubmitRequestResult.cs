// Stand-in for the Dallenex online service SDK's answer to a score submission (no server).
namespace DallenexAPI
{
	public class ScoreSubmitRequestResult
	{
	}
}
