// Stand-in for Unity's renderers and animation components (SpriteRenderer, TextMesh, Canvas, Animator):
// they hold the state the scripts set; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine {
    public class SpriteRenderer : Component {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool enabled { get; set; } = true;
    }

    public class TextMesh : Component {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    public class Canvas : Behaviour {
        public bool overrideSorting { get; set; }
    }

    public struct AnimatorStateInfo {
        internal string stateName;

        public bool IsName(string name) { return stateName == name; }
    }

    // Holds the current state name. The host fills `transitions` (trigger -> state) with what the
    // controller asset would do; a trigger without an entry keeps the current state.
    public class Animator : Behaviour {
        public readonly Dictionary<string, string> transitions = new Dictionary<string, string>();
        public string currentState = "IDLE";

        public float speed { get; set; } = 1f;

        public void SetTrigger(string name) {
            if (transitions.TryGetValue(name, out string state)) currentState = state;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
            return new AnimatorStateInfo { stateName = currentState };
        }
    }
}
