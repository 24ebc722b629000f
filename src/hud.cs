/// <summary>
/// Component whose Start and Update methods are both empty.
/// </summary>
[System.Serializable]
public class hud : UnityEngine.MonoBehaviour
{


	public void Start()
	{

	}

	public void Update()
	{


	}
}
