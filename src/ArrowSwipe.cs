/*
 * Slides the assigned rect to local X -500 over 0.9 seconds with an out-sine ease, restarting from
 * its start position forever.
 */
using UnityEngine;
using DG.Tweening;

public class ArrowSwipe : MonoBehaviour {

    public RectTransform parentTransformRect;

	void Start () {
        parentTransformRect.DOLocalMoveX(-500,0.9f).SetLoops(-1, LoopType.Restart).SetEase(Ease.OutSine);
	}
}
