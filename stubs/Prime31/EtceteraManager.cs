// Stand-in for the Prime31 Etcetera plugin's event component (no native dialogs): blank.
using UnityEngine;

public class EtceteraManager : MonoBehaviour
{
}
