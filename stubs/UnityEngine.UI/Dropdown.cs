// Stand-in for Unity's UnityEngine.UI.Dropdown (headless): option list, selected index shown in captionText,
// onValueChanged when the index changes.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI {
    public class Dropdown : Selectable {
        public class OptionData {
            public string text;

            public OptionData(string text) { this.text = text; }
        }

        int index;

        public List<OptionData> options = new List<OptionData>();
        public Text captionText;
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        // The scene's template has a caption label; a dropdown made without one gets a "Label" child.
        void Awake() {
            if (captionText != null) return;
            GameObject label = new GameObject("Label");
            label.transform.SetParent(transform, false);
            captionText = label.AddComponent<Text>();
        }

        // Setting the same index, or any index while there are no options, does nothing; others are clamped.
        public int value {
            get { return index; }
            set {
                if (value == index || options.Count == 0) return;
                index = System.Math.Clamp(value, 0, options.Count - 1);
                RefreshShownValue();
                onValueChanged.Invoke(index);
            }
        }

        public void ClearOptions() {
            options.Clear();
            index = 0;
            RefreshShownValue();
        }

        public void RefreshShownValue() {
            if (captionText == null) return;
            captionText.text = index >= 0 && index < options.Count ? options[index].text : "";
        }
    }
}
