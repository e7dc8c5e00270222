// Stand-in for SRDebugger's SRDebugger.SRDebuggerInit: plain component, no debug panel.
namespace SRDebugger {
    public class SRDebuggerInit : UnityEngine.MonoBehaviour {
    }
}
