/*
 * Eases this object toward target while feeding is true, and puts it back at its starting position
 * whenever the component is disabled.
 */
using UnityEngine;

[ System.Serializable ]
public class moveCats : MonoBehaviour
{
	 public Transform target;
	 public float smooth;
	 public bool feeding;
	 public Vector3 myPlace;
	
	
	public virtual void  Start ()
	{
		myPlace = transform.position;
	}
	
	
	public virtual void  OnEnable ()
	{
		
	}
	
	
	public virtual void  Update ()
	{
		// Each frame covers deltaTime × smooth of the remaining distance. With smooth 5 at 50 fps,
		// that is 10% per frame.
		if (feeding) transform.position = Vector3.Lerp( transform.position, target.position, Time.deltaTime * smooth );
		
	}
	
	
	public virtual void  OnDisable ()
	{
		transform.position = myPlace;
	}

	public virtual void Main ()
	{
	
	}
	
	
}
