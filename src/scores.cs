/*
 * Shows one saved level score on a text mesh, chosen by this GameObject's name: a name from "1-1"
 * to "3-3" reads the PlayerPrefs key "Score" plus that name.
 */
using UnityEngine;

[ System.Serializable ]
public class scores : MonoBehaviour
{
	public int score;
	public tk2dTextMesh scoreMesh;
	
	public virtual void  Awake ()
	{
		
				
		if (name == "1-1")
		{
			score = PlayerPrefs.GetInt("Score1-1");
			// A missing key reads as 0. "n0" adds group separators and no decimals for the current
			// culture; for example, 12345 shows as "12,345" in en-US. Any other object name leaves
			// score and text unchanged.
			scoreMesh.text= score.ToString("n0");
		}
		
		if (name == "1-2")
		{
			score = PlayerPrefs.GetInt("Score1-2");
			scoreMesh.text= score.ToString("n0");
			
		}
		
		if (name == "1-3")
		{
			score = PlayerPrefs.GetInt("Score1-3");
			scoreMesh.text= score.ToString("n0");

		}
		
		if (name == "2-1")
		{
			score = PlayerPrefs.GetInt("Score2-1");
			scoreMesh.text= score.ToString("n0");
		}
		
		if (name == "2-2")
		{
			score = PlayerPrefs.GetInt("Score2-2");
			scoreMesh.text= score.ToString("n0");
		}
		
		if (name == "2-3")
		{
			score = PlayerPrefs.GetInt("Score2-3");
			scoreMesh.text= score.ToString("n0");

		}
		
		if (name == "3-1")
		{
			score = PlayerPrefs.GetInt("Score3-1");
			scoreMesh.text= score.ToString("n0");
		}
		
		if (name == "3-2")
		{
			score = PlayerPrefs.GetInt("Score3-2");
			scoreMesh.text= score.ToString("n0");
		}
		
		if (name == "3-3")
		{
			score = PlayerPrefs.GetInt("Score3-3");
			scoreMesh.text= score.ToString("n0");

		}
	}
	

	public virtual void Main ()
	{
	
	}
	
	
}
