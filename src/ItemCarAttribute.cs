/*
 * Shows one car stat as a name, its raw value and a two-layer bar. The main bar shows the value
 * and the second shows value plus addon, each as 0–100 between min and max. Each InitValue clears
 * the main bar and restarts an animation that Update runs from the previous percentage to the new
 * one over 0.2 seconds. Before the first InitValue the previous percentage is 0.
 */
using UnityEngine;
using UnityEngine.UI;
using cargame;

public class ItemCarAttribute : IScreen
{
	public class Data {
		public string name;
		public float value;
		public float addon;
		public float min;
		public float max;

		public Data(string name, float value, float addon, float min, float max) 
		{
			this.name = name;
			this.value = value;
			this.addon = addon;
			this.min = min;
			this.max = max;
		}
	}

	private Text textName;
	private Text textValue;
	private ItemProgressSlider progress;
	private int progressValue;
	private int progressMValue;

	private int progressAnimValue = 0;
	private int progressAnimStartValue = 0;
	private bool playProgressAnim = false;
	private float progressAnimTime = 0f;
	private float progressAnimDuration = 0f;

	public override void Init(GameObject item)
	{
		textName = UIUtils.getComponent<Text>(item, "Text_Name");
		textValue = UIUtils.getComponent<Text>(item, "Text_Value");
		progress = UIUtils.addComponent<ItemProgressSlider>(item, "ProgressSlider");
	}

	public override void InitValue (System.Object aData)
	{
		Data d = (Data)aData;

		playProgressAnim = false;

		textName.text = d.name;
		textValue.text = d.value.ToString ();

		progressAnimStartValue = progressValue;
		// InverseLerp clamps to 0..1, so a value outside min..max pins the bar at 0 or 100. For
		// example, min 0, max 200 and value 50 give 25 here, and with addon 30 the next bar gets
		// 40.
		progressValue = (int)(Mathf.InverseLerp (d.min, d.max, d.value) * 100);
		progress.setProgress (progressValue);

		progressMValue = (int)(Mathf.InverseLerp (d.min, d.max, d.value + d.addon) * 100);
		progress.setMProgress (progressMValue);

		startProgressAnim ();
	}

	public void startProgressAnim()
	{
		progressAnimValue = 0;
		playProgressAnim = true;
		progressAnimTime = 0;
		progressAnimDuration = 0.2f;

		progress.setProgress (progressAnimValue);
	}

	public void Update() {

		float dt = Time.deltaTime;

		if (playProgressAnim) {
			if (progressAnimTime < progressAnimDuration) {
				progressAnimTime += dt;
				// Lerp clamps its factor, so the frame that passes the 0.2 s duration lands
				// exactly on progressValue, and the following frame ends the animation.
				progressAnimValue = (int)Mathf.Lerp (progressAnimStartValue, progressValue, progressAnimTime / progressAnimDuration);
				progress.setProgress (progressAnimValue);
			} else {
				playProgressAnim = false;
			}
		}
	}

	public override void Show()
	{
	}

	public override void Hide()
	{
	}
}
