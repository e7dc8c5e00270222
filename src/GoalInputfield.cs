/*
 * Writes a typed score goal into the selected level's or sub-level's scoreGoal, at this field's
 * index in the manager's goals, only after ValueChanged flagged an edit. The flag is then cleared,
 * so submitting again without editing is ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoalInputfield : MonoBehaviour
{
	private MaptoolManager manager;
	private bool disValueChanged;

	private void Start()
	{
		manager = MaptoolManager.Instance;
	}

	public void ValueChanged(string str)
	{
		disValueChanged = true;
	}

	//score
	public void ScoreGoal(string str)
	{
		if (str == string.Empty)
			return;

		if (!disValueChanged)
			return;

		int index = manager.FindIndex(manager.goals, transform);
		TPLevel level;
		if (manager.selectedSubLevel == 1)
			level = manager.totalLevel[manager.currentLevel - 1];
		else
			level = manager.totalLevel[manager.currentLevel - 1].subLevel[manager.selectedSubLevel - 2];
		level.scoreGoal[index] = int.Parse(str);

		disValueChanged = false;
	}
}
