using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds one cell's Text label; this script adds no behaviour.
/// </summary>
public class CellCanvas : MonoBehaviour
{
	public Text text;

	// Use this for initialization
	void Start ()
	{
		
	}
}
