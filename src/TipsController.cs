/*
 * Shows a random localized pool tip in the attached Text, then cycles. After DelayTime it fades
 * out over 0.2 s, swaps in another random tip, fades back in and schedules the next change. Tweens
 * targeted at this component and at the Text are killed on destroy.
 */
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TipsController : StrangeBehaviour {

	[SerializeField] float DelayTime;

	[SerializeField] int SnookerMaxTipsIds;
	[SerializeField] int PoolMaxTipsIds;

	private Text Text;

	[Inject]
	public IVocabularyService Vocabulary { get; set; }

	protected override void Start()
	{
		base.Start ();

		Text = GetComponent<Text> ();

		SetRandomText ();
		WaitAndChangeText ();
	}

	protected override void OnDestroy(){
		base.OnDestroy ();

		this.DOKill ();
		Text.DOKill ();
	}

	void SetRandomText(){
		int id = GetID ();
		string text = Vocabulary.GetIDS(GetStringFor (id));

		Text.text = text;
	}

	int GetID(){
		// The integer Range excludes its max, so the +1 includes PoolMaxTipsIds: a value of 5
		// gives ids 0 to 5.
		return Random.Range (0, PoolMaxTipsIds +1);
	}

	string GetStringFor(int id){
		// An id of 3 gives the key "IDS_POOL_TIPS_3".
		return string.Format ("IDS_POOL_TIPS_{0}", id);
	}

	void WaitAndChangeText(){
		// SetTarget(this) lets DOKill on this component cancel a pending delayed call.
		DOVirtual.DelayedCall (DelayTime, () => {
			ChangeText();
		}).SetTarget(this);
	}

	void ChangeText(){
		Text.DOFade(0f, 0.2f).OnComplete(() => {
			SetRandomText();
			Text.DOFade(1f, 0.2f);
			WaitAndChangeText();
		});
	}
}
