/*
 * Stores a goal object's required count from its input field, with negatives clamped to 0, only
 * after ValueChanged flagged an edit; the flag clears after each accepted value.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoalObject : MonoBehaviour
{
	private MaptoolManager manager;
	public int objectType;
	public int numOfObject;
	public InputField input;
	private bool disValueChanged;

	private void Start()
	{
		manager = MaptoolManager.Instance;
	}

	public void ValueChanged(string str)
	{
		disValueChanged = true;
	}

	public void ModNumOfGoal(string str)
	{
		if (str == string.Empty)
			return;

		if (!disValueChanged)
			return;

		int panel = manager.FindIndex(manager.panel, transform);

		numOfObject = int.Parse(str);
		if (numOfObject < 0)
			numOfObject = 0;

		disValueChanged = false;
	}
}
