/*
 * Holds the finish window's TextMesh for other scripts to fill.
 */
using UnityEngine;

public class MFinish : MonoBehaviour
{
	public TextMesh label;
}
