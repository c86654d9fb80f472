// Stand-in for the Dallenex online service SDK's leaderboard score submission (no server).
namespace DallenexAPI
{
	public class ScoreSubmitRequest
	{
		public int score;

		public ScoreSubmitRequest(int score)
		{
			this.score = score;
		}
	}
}
