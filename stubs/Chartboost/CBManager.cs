// Stand-in for the Chartboost ad network plugin's event component (no ad network): blank.
using UnityEngine;

namespace Chartboost
{
	public class CBManager : MonoBehaviour
	{
	}
}
