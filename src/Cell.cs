/*
 * Exposes the cell's MeshRenderer, assigned in the inspector; Start does nothing.
 */
using UnityEngine;
using DG.Tweening;
using Debug = UnityEngine.Debug;

public class Cell : MonoBehaviour {
	public MeshRenderer cellMeshRenderer;

	void Start ()
	{
		
	}
}
