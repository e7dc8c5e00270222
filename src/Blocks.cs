/*
 * Holds a block entry's drop rate and color; a typed rate is taken only after ValueChanged flagged
 * an edit and only in a frame where Return or keypad Enter is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Blocks : MonoBehaviour
{
	private MaptoolManager manager;
	public int dropRate;
	public int blockColor;
	public InputField input;
	private bool disValueChanged;

	public Blocks()
	{
		blockColor = -1;
		dropRate = 0;
	}

	private void Start()
	{
		manager = MaptoolManager.Instance;
	}

	public void ValueChanged(string str)
	{
		disValueChanged = true;
	}

	//droprate
	public void ModDropRate(string str)
	{
		if (str == string.Empty)
			return;

		if (!disValueChanged)
			return;

		int stage = manager.FindIndex(manager.contents, transform);

		if (!Input.GetKeyDown(KeyCode.Return) && !Input.GetKeyDown(KeyCode.KeypadEnter))
			return;

		// The value is clamped to 0–100, so 150 becomes 100 and -5 becomes 0. The manager then
		// recomputes rates for this entry's index in its contents.
		dropRate = int.Parse(str);
		if (dropRate < 0)
			dropRate = 0;
		else if (dropRate > 100)
			dropRate = 100;
		
		manager.DropRateCalculator(stage);

		disValueChanged = false;
	}
}
