// Stand-in for the Prime31 Game Center plugin's event component (no Game Center): blank.
using UnityEngine;

public class GameCenterManager : MonoBehaviour
{
}
