// Stand-in for the 2D Toolkit renderer's font asset (renderer not rebuilt): a type only.
using UnityEngine;

public class tk2dFontData : MonoBehaviour
{
}
