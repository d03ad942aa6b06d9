/*
 * Moves the hand 200 units right over 1.5 s from its start, looping forever.
 */
using UnityEngine;
using DG.Tweening;

public class HowToPlayView : View<HowToPlayView> {
    public Transform hand;
	// Use this for initialization
	void Start () {
        base.Start();
        hand.DOLocalMoveX(hand.transform.localPosition.x + 200f, 1.5f).SetLoops(-1);
	}
}
