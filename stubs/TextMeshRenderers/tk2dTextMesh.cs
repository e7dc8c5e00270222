// Stand-in for 2D Toolkit's tk2dTextMesh: plain text renderer that holds its text.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
    public string text = string.Empty;
}
