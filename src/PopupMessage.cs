/*
 * Shows toast messages using six reusable labels. AddNotify takes the first free slot, plays a
 * fade-in, hold and fade-up tween, and frees the slot when the tween ends. textUsed is the slot
 * state shared by AddNotify, Hide and HasNotify; Hide kills running tweens and frees their slots
 * at once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using cargame;

public class PopupMessage : IScreen
{
	public const int TEXT_COUNT = 6;
	
	private Text[] lbTexts;
	private RectTransform[] textTransforms;
	private Sequence[] tweens;
	private bool[] textUsed;
	private Vector2 textPos;
	
	public override void Init(GameObject item)
	{
		tweens = new Sequence[TEXT_COUNT];
		textTransforms = new RectTransform[TEXT_COUNT];
		textUsed = new bool[TEXT_COUNT];
		lbTexts = new Text[TEXT_COUNT];

		for (int i = 0; i < TEXT_COUNT; ++i)
		{
			textTransforms[i] = UIUtils.getComponent<RectTransform>(item, "" + i);
			lbTexts[i] = UIUtils.getComponent<Text>(item, "" + i);
			lbTexts[i].enabled = false;
		}
		
		// Every message starts from slot 0's laid-out position, whichever slot it uses.
		textPos = textTransforms[0].anchoredPosition;

		InitStrs();
		InitEvents();
	}
	
	public override void InitValue(object data)
	{
		
	}
	
	private void InitStrs()
	{

	}
	
	private void InitEvents()
	{

	}
	
	public override void Hide()
	{
		for (int i = 0; i < TEXT_COUNT; ++i)
		{
			if (textUsed[i])
			{
				// Kill(false) does not complete the sequence, so its ending callback never runs;
				// that is why the slot is freed here instead.
				tweens[i].Kill(false);
				lbTexts[i].enabled = false;
				textUsed[i] = false;
			}
		}
	}
	
	public override void Show()
	{
		
	}
	
	public void AddNotify(string text)
	{
		Text textLabel = null;
		int index = 0;
		for (int i = 0; i < TEXT_COUNT; ++i)
		{
			if (!textUsed[i])
			{
				textLabel = lbTexts[i];
				textUsed[i] = true;
				index = i;
				break;
			}
		}

		// When all six slots are busy, the message is dropped.
		if (textLabel != null)
		{
			AddNotify(index, text);
		}
	}
	
	private void AddNotify(int index, string text)
	{
		Text label = lbTexts[index];
		label.text = text;
		label.enabled = true;
		RectTransform trans = textTransforms[index];
		label.color = new Color(label.color.r, label.color.g, label.color.b, 0f);
		trans.localScale = new Vector3(0.3f, 0.3f, 1f);
		trans.anchoredPosition = textPos;
		
		Sequence seq = DOTween.Sequence();
		seq.Append(label.DOFade(1f, 0.3f));
		seq.Join(trans.DOScale(1f, 0.3f));
		// The timeline is a 0.3 s fade-in with scale 0.3 to 1, a 1 s hold, then a 0.5 s step where
		// the text fades over 0.3 s and rises 50 units, about 1.8 s in all.
		seq.AppendInterval(1f);
		seq.Append(label.DOFade(0f, 0.3f));
		seq.Join(trans.DOLocalMoveY(textPos.y + 50f, 0.5f));
		seq.AppendCallback(delegate
			{
				label.enabled = false;
				textUsed[index] = false;
			});
		tweens[index] = seq;
		seq.Play();
	}

	public bool HasNotify()
	{
		for (int i = 0; i < TEXT_COUNT; ++i)
		{
			if (textUsed[i])
			{
				return true;
			}
		}

		return false;
	}
}
