// Stand-in for the Dallenex online service SDK's playback driver (the SDK's client side, working): fires a run's due events each frame, then goes.
using UnityEngine;

namespace DallenexAPI
{
	public class TimedGhostPlayerRunner : MonoBehaviour
	{
		public System.Func<bool> fireDueEvents;

		void Update()
		{
			if (fireDueEvents())
			{
				Destroy(gameObject);
			}
		}
	}
}
