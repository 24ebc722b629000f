/*
 * Makes a life pickup that joins a trailing chain of cats once it is touched. On its first trigger
 * contact it removes its collider, takes the last entry of the shared leader list as its leader,
 * appends itself and adds a life through a coroutine. Each frame it steps a sprite-sheet texture
 * offset while the level moves and adds 100 to the score once when the turkey flag is set. It also
 * follows its leader at a horizontal gap set by offSet.
 */
using UnityEngine;
using System.Collections;

public class lifeCat : MonoBehaviour
{
		public int myNumber;
		public float smoothTime = 0.2F;
		Vector3 velocity = Vector3.zero ;
		public GameObject leader;
		public float offSet;
		gameSettings gameSettings;
		logicEvents logicEvents;
		gameSounds gameSounds;
		public int myNumberInList;
		public bool waiting;
		public bool busy;
		public float frameRate;
		public float frameFire;
		/// <summary>
		/// Texture offset added per animation step, one eighth of the sheet width.
		/// </summary>
		float materialOffsetRunning = 0.125f;
		public int frameCountRunning ;
		public int frame;
		public float pixelOffset;
		public bool done = false;

	public virtual void Awake()
	{
		GameObject gameObj = GameObject.Find ( "script helper" );
		gameSettings = ( gameSettings ) gameObj.GetComponent ( typeof ( gameSettings ) );
		gameObj = GameObject.Find ( "Main Camera" );
		gameSounds = ( gameSounds ) gameObj.GetComponent ( typeof ( gameSounds ) );
		gameObj = GameObject.Find ( "script helper" );
		logicEvents = ( logicEvents ) gameObj.GetComponent ( typeof ( logicEvents ) );
	}
	
	public virtual void Start(){
		Debug.Log("life powerup spawned");
		// add a trigger sphere collider at the start of the scene
		this.gameObject.AddComponent(typeof(SphereCollider));
		this.collider.isTrigger = true;
		leader = null;
		myNumber = 0;
		waiting = true;	
	}

	public virtual void OnTriggerEnter ( Collider other  )
	{
			// Removing the collider first means the cat joins the list only once.
			Destroy ( this.gameObject.collider );
			// Both branches follow the last list entry; a single-entry list only gets a tighter
			// offset of 1 to 1.5, otherwise an integer from 2 to 6.
			if ( this.logicEvents.leaderList.Count == 1)
			{
				leader = this.logicEvents.leaderList[0]; //previous cat
				offSet = Random.Range(1 , 1.5F );
			}
			else	
			{
				leader = this.logicEvents.leaderList[this.logicEvents.leaderList.Count - 1]; //previous cat
				offSet = Random.Range(2 , 7 );
			}
			this.logicEvents.leaderList.Add(this.gameObject);
			// One-based position in the chain, read after the cat has appended itself.
			myNumber =  this.logicEvents.leaderList.Count;
			StartCoroutine ( GotExtraLife ( ) );
			waiting = false;
	}
	
	public virtual System.Collections.IEnumerator GotExtraLife (  )
	{
        this.logicEvents.lives = this.logicEvents.lives + 1;
		if ( gameSettings.levelMoving == true )
			this.gameSounds.ExtraLife ( );
		yield return new WaitForSeconds ( 0.1F );
	}

	public virtual void Update(){
		if (Time.time >= frameFire ) 
		{
			if ( gameSettings.levelMoving == true ) 
				frameFire = Time.time + gameSettings.frameRate;
			if ( gameSettings.levelMoving == true ) 
			{
				renderer.material.SetTextureOffset("_MainTex", new Vector2(pixelOffset, 0));
				// frame wraps to 0 after passing frameCountRunning, while pixelOffset keeps
				// increasing by one eighth each step.
				if ( frame > frameCountRunning )
					 frame = 0;
				else
					frame ++;
				pixelOffset = pixelOffset + materialOffsetRunning;
			}
			else
				frameRate = gameSettings.frameRate;
		}
		if ( gameSettings.turkey && done == false ) 
		{
			gameSettings.score = gameSettings.score + 100;
			done = true;
		}
		if ( leader != null)
		{
		    transform.position = Vector3.SmoothDamp (transform.position, leader.transform.position, ref velocity, smoothTime);
			// After smoothing, x is overridden to sit behind the leader by the leader's width
			// divided by offSet; for example, width 2 and offSet 4 give 0.5.
			var xoffset = leader.transform.position.x - (leader.renderer.bounds.size.x / offSet);
			var position = transform.position;  //vector3 is a struct so copies value not reference
			position.x = xoffset;
			transform.position = position;
			
		}
		else
			if ( leader == null && waiting == false )
			{
				// If the leader was destroyed, finds this cat in the list by name and follows the
				// entry before it.
				var indexCounter = logicEvents.leaderList.FindIndex (tr => tr.name == this.gameObject.name);
				leader = this.logicEvents.leaderList[indexCounter - 1];
				if ( leader.name == "player")
				offSet = Random.Range(1 , 1.5F );
			}
	}

	public virtual void Main (  )
	{
	}
}
