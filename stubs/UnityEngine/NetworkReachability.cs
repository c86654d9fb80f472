// Stand-in for the Unity engine (not rebuilt): NetworkReachability – what Application.internetReachability answers.
namespace UnityEngine
{
	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}
}
