// Stand-in for the 2D Toolkit (tk2d) plug-in: a text mesh whose committed text is printed, and a camera
// anchor (its pinning to the screen is rendering, not rebuilt). Not tk2d.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	string committed = "";

	/// <summary>Shows the text as it now stands.</summary>
	public void Commit()
	{
		if (text != committed) Engine.Print("text " + name + ": " + text);
		committed = text;
	}

	/// <summary>Text set without a Commit is shown at the frame's end.</summary>
	public void LateUpdate() { Commit(); }
}

public class tk2dCameraAnchor : MonoBehaviour { }
