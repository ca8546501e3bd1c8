/*
 * Tweens every star in starCellList toward a color over 0.4 seconds. Each star independently gets
 * the named color from AssetsKeep.colorDictionary two times in three, or "white" otherwise. The
 * named key must exist in the dictionary, or the lookup throws.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class StarAnimation : MonoBehaviour {

    public GameObject starPrefab;
    public List<StarCell> starCellList = new List<StarCell>();

	void Start () {
    
	}

    public void setColor(string colorText)
    {
        foreach (StarCell starCell in starCellList)
        {
            // The integer Range returns 0, 1 or 2, so only 0 picks white.
            if (Random.Range(0, 3) != 0)
            {
                starCell.spriteRenderer.DOColor(AssetsKeep.Instance.colorDictionary[colorText], 0.4f).SetEase(Ease.OutSine);
            }
            else
            {
                 starCell.spriteRenderer.DOColor(AssetsKeep.Instance.colorDictionary["white"], 0.4f).SetEase(Ease.OutSine);
            }
        }
    }
    
}
