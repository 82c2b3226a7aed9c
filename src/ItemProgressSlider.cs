/*
 * Draws two bars whose widths are percentages of FG's width captured in Init, so Init must run
 * before either setter.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using cargame;

public class ItemProgressSlider : IScreen
{
	private Image fg;
	private Image fgMax;
	private int defaultWidth;
	private int defaultHeight;

	public override void Init(GameObject item)
	{
		fg = UIUtils.getComponent<Image>(item, "FG");
		fgMax = UIUtils.getComponent<Image>(item, "FGMax");

		defaultWidth = (int)fg.rectTransform.sizeDelta.x;
		defaultHeight = (int)fg.rectTransform.sizeDelta.y;

	}

	public override void InitValue (System.Object data)
	{
	}

	public void setProgress(int p) {
		float progress = p / 100f;
		// Input is not clamped: with a captured width of 300, p = 25 gives 75 and p = 150 gives
		// 450.
		fg.rectTransform.sizeDelta = new Vector2(defaultWidth * progress, defaultHeight);
	}

	public void setMProgress(int mp) {
		float progress = mp / 100f;
		// FGMax is sized from FG's captured width, so both bars share one full length.
		fgMax.rectTransform.sizeDelta = new Vector2(defaultWidth * progress, defaultHeight);
	}

	public override void Show()
	{
	}

	public override void Hide()
	{
	}
}
