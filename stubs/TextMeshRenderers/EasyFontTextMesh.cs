// Stand-in for the EasyFont asset's EasyFontTextMesh: plain text renderer that holds its text and outline colour.
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour {
    public string Text { get; set; } = string.Empty;
    public Color OutlineColor { get; set; }
}
