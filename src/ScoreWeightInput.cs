/*
 * Writes the typed number into manager.weightValue at the index FindIndex returns for this
 * transform among scoreWeightTransform, only after an edit and for non-empty text; int.Parse
 * throws on non-numbers.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreWeightInput : MonoBehaviour {

    MaptoolManager manager;

    bool disValueChanged;

	// Use this for initialization
	void Start () {
        manager = Singleton<MaptoolManager>.Instance;
	}

    public void ValueChanged(string str)
    {
        disValueChanged = true;
    }

	public void ScoreWeight(string str)
    {
		if (str == string.Empty) {
			return;
		}

		if (!disValueChanged)
			return;

        int weightIndex = manager.FindIndex(manager.scoreWeightTransform, this.transform);
		manager.weightValue [weightIndex] = int.Parse(str);
        disValueChanged = false;
    }
}
