/*
 * Keeps a group of bitmap font texts at one shared maximum font size, recomputed on Start and
 * after each text update. AfterUpdateText defers the recalculation through a zero-delay DOTween
 * call, so it runs on a later tween update rather than inside the caller.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Components;
using DG.Tweening;

public class BestFitForGroupText : MonoBehaviour, IAfterUpdateText {

	[SerializeField]
	List<GDBitmapFont> Texts;

	// Use this for initialization
	void Start () {
		UpdateSize();
	}

	public void AfterUpdateText() {
		DOVirtual.DelayedCall (0f, delegate {
			UpdateSize();			
		});
	}

	void UpdateSize(){
		int min = GetMinSize ();
		foreach (var item in Texts) {
			item.maximumFontSize = min;
		}
	}

	int GetMinSize(){
		int min = int.MaxValue;
		foreach (var item in Texts) {
			if (item.BestFit < min) {
				min = item.fontSize;
			}
		}
		return min;
	}

}
