using UnityEngine;

/// <summary>
/// A text in sprite letters: Text is what it shows, Colors its top and bottom colour.
/// </summary>
public class fgSpriteTextMesh : MonoBehaviour
{
	public string Text = string.Empty;
	public Color[] Colors = new Color[] { Color.white, Color.white };
}
