/*
 * Generates a side-scrolling level ahead of the camera, one platform at a time. Awake finds the
 * shared settings and logic components and the camera. Start puts the first spawn point below the
 * camera height. Each Update calls PlacePrefab while the accumulated platform width is at most
 * five offset widths. PlacePrefab picks a start, random, fixed or end platform at nextPosition and
 * may drop a star pattern, a life cat and a collectable on it. It then moves nextPosition and the
 * spawner forward by the platform width plus a random gap, and adds that distance to the shared
 * width total.
 */
using UnityEngine;
using System.Collections.Generic;

public class levelBuilder : MonoBehaviour
{
	private gameSettings gameSettings;
	private Transform target;
	private logicEvents logicEvents;
	public GameObject[] prefab;
	public Transform spawner;
	public Vector3 startPosition;
	/// <summary>
	/// Where the next platform goes; PlacePrefab moves it forward after each placement and copies
	/// it onto spawner.
	/// </summary>
	public Vector3 nextPosition;
	public Vector3 previousPosition;
	public Vector3 minGap;
	public Vector3 maxGap;
	float maxY;
	float minY;
	public int maxPrefabs;
	public float targetOffset;
	platform platform;
	public float gapsize;
	int prefabNumber;
	public bool spawning;
	public GameObject safePlatform;
	public GameObject endPlatform;
	public bool started = false;
	public bool ended = false;
	public GameObject[] starPatterns;
	public GameObject[] collectableObjects;
	/// <summary>
	/// Each spawned entry is removed from this list, so no cat prefab in it is planted twice by
	/// this builder.
	/// </summary>
	public List<GameObject> pileOfCats;
	public bool endPlanted = false;
	public int livesSpawned = 0;
	public int collectablesSpawned = 0;
	public bool firstLevel = false;
	public bool firstLevelLiveSpawned = false;
	
	public virtual void Awake (  )
	{
		GameObject script_helper = GameObject.Find ( "script helper" );
		gameSettings = ( gameSettings ) script_helper.GetComponent ( typeof ( gameSettings ) );
		script_helper = GameObject.Find ( "script helper" );
		logicEvents = ( logicEvents ) script_helper.GetComponent ( typeof ( logicEvents ) );
		this.target = ( Transform ) (GameObject.Find( "Main Camera" ).GetComponent( typeof ( Transform ) ) );
		// Only the horizontal maximum gap comes from saved preferences, and it replaces whatever x
		// was set in the inspector.
		maxGap.x = PlayerPrefs.GetInt("MaxGapX");
	}
	
	public virtual void Start (  )
	{
		// The first platform sits a quarter of the settings offset height below the camera, at the
		// spawner's x.
		startPosition.y = this.target.transform.localPosition.y - (gameSettings.offsetHeight / 4);
		startPosition.x = this.spawner.transform.localPosition.x;
		nextPosition = startPosition;
	}
	
	public virtual void PlacePrefab (  )
	{
		GameObject platformPlanted = null;
		// Once nextPosition passes the level length minus half the end platform width, the end
		// platform is planted exactly once; for example, levelLength 100 and end width 8 give a
		// threshold of 96 and a placement x of 98.
		if ( ! ( nextPosition.x <= gameSettings.levelLength - (endPlatform.renderer.bounds.size.x / 2) ) && endPlanted == false)
		{
			nextPosition.x = gameSettings.levelLength - (endPlatform.renderer.bounds.size.x / 4);
			platformPlanted = Instantiate(endPlatform , nextPosition , this.spawner.transform.rotation ) as GameObject;
			endPlanted = true;
		}
		else
		{
			if ( ( ! (started ) ) && endPlanted == false)
			{
				platformPlanted = Instantiate(safePlatform , nextPosition , this.spawner.transform.rotation ) as GameObject;
				started = true; 
				// Pulls the next spot back by twice the current gap before the usual advance at
				// the end of the method, so the first spaced platform sits closer to the safe one.
				nextPosition.x = nextPosition.x - (gapsize * 2);
			}
			else
			{
				// Random platforms fill the first seven eighths of the level, for example up to x
				// 70 when levelLength is 80; past that only prefab[4] is used.
				if ( nextPosition.x <= (gameSettings.levelLength / 8) * 7)
				{
					platformPlanted = Instantiate(prefab[ Random.Range(0 , prefab.Length) ] , nextPosition , this.spawner.transform.rotation ) as GameObject;
				}
				else
				{
					platformPlanted = Instantiate(prefab[4] , nextPosition , this.spawner.transform.rotation ) as GameObject;	
				}
			}
		}
		GameObject starBurstPlanted = null;
		// Integer Random.Range excludes the maximum, so the roll is 1 or 2, giving a one-in-two
		// chance of a star pattern.
		int roll = Random.Range(1,3);
		if (roll == 1 && endPlanted == false)
		{
			starBurstPlanted = Instantiate(starPatterns[ Random.Range(0 , starPatterns.Length) ] , platformPlanted.transform.position , this.spawner.transform.rotation ) as GameObject;
			// Shifts the pattern right by a random amount up to the platform's rendered width.
			var randomOffsetX = starBurstPlanted.transform.position.x + Random.Range(0,platformPlanted.renderer.bounds.size.x);
			starBurstPlanted.transform.position = new Vector3(randomOffsetX,starBurstPlanted.transform.position.y,starBurstPlanted.transform.position.z);
		}
		
		GameObject lifePlanted = null;
		roll = Random.Range(1,5); //how often do i want to spawn a new life?
		// A one-in-four roll (1 to 4) while under the settings' lives cap, or a guaranteed cat
		// once on a first level; both need some distance travelled and no end platform yet.
		if (
		(roll == 1 && gameSettings.maxLives > livesSpawned && endPlanted == false && gameSettings.distanceTravelled > 0) || (firstLevel && firstLevelLiveSpawned == false && endPlanted == false && gameSettings.distanceTravelled > 0)
		)
		{
			var catNumber = Random.Range(0,pileOfCats.Count);
			lifePlanted = Instantiate(pileOfCats[catNumber] , platformPlanted.transform.position , this.spawner.transform.rotation ) as GameObject;
			// Places the cat at least its own width right of the platform position and at most the
			// platform width minus the cat width.
			var lifeX = lifePlanted.transform.position.x + Random.Range(lifePlanted.renderer.bounds.size.x , platformPlanted.renderer.bounds.size.x - lifePlanted.renderer.bounds.size.x);
			lifePlanted.transform.position = new Vector3(lifeX ,lifePlanted.transform.position.y ,lifePlanted.transform.position.z);
			// Lifts the cat by half its rendered height; the lines after it fix z at -0.5.
			var lifeYCorrection = lifePlanted.transform.position.y + (lifePlanted.renderer.bounds.size.y / 2);
			lifePlanted.transform.position = new Vector3(lifePlanted.transform.position.x ,lifeYCorrection ,lifePlanted.transform.position.z);
			var lifeMoveForward = -0.5f;
			lifePlanted.transform.position = new Vector3(lifePlanted.transform.position.x ,lifePlanted.transform.position.y ,lifeMoveForward);
			livesSpawned ++;
			pileOfCats.RemoveAt(catNumber); //remove after spawn
			firstLevelLiveSpawned = true;
		}
		
		// Sets the flag for later calls only, because this call has already checked firstLevel
		// above.
		if ( PlayerPrefs.GetInt("LevelInPlay") == 11 || PlayerPrefs.GetInt("LevelInPlay") == 21 || PlayerPrefs.GetInt("LevelInPlay") == 31 )
			firstLevel = true;
			
		GameObject collectablePlanted = null;
		roll = Random.Range(1,5); //how often do i want to spawn a new collectable?
		if (roll == 1 && gameSettings.maxCollectables > collectablesSpawned && endPlanted == false && gameSettings.distanceTravelled > 0)
		{
			// Integer arguments give a whole multiplier from 5 to 9, so the collectable hovers 5
			// to 9 of its own heights above the platform position.
			float hoverMultiplier = Random.Range(5,10); //multiply the hover from the ground number
			GameObject cc = collectableObjects[Random.Range(0,collectableObjects.Length)];
			
			collectablePlanted = Instantiate(cc , platformPlanted.transform.position , this.spawner.transform.rotation ) as GameObject;
			collectablePlanted.name = cc.name; //collectablePlanted.name instantiates the object with a _CLONE so lose that;
			var collectableOffsetX = collectablePlanted.transform.position.x + Random.Range(0,platformPlanted.renderer.bounds.size.x);
			collectablePlanted.transform.position = new Vector3(collectableOffsetX,collectablePlanted.transform.position.y ,collectablePlanted.transform.position.z);
			var collectableOffsetY = collectablePlanted.transform.position.y + (collectablePlanted.renderer.bounds.size.y * hoverMultiplier );
			collectablePlanted.transform.position = new Vector3(collectablePlanted.transform.position.x ,collectableOffsetY ,collectablePlanted.transform.position.z);

			collectablesSpawned ++;
		}

		
		//increase gap size?
		gapsize = Random.Range(minGap.x , minGap.x + (gameSettings.travelledPercent * 10));
		//keep increaing?
		if ( ! ( gapsize < maxGap.x ) )
			gapsize = Random.Range(maxGap.x ,  minGap.x);
		
		// Spacing to the next platform is this platform's rendered width plus the gap; for
		// example, width 6 and gap 2 give 8, which is added to both the shared width total and
		// nextPosition.x.
		float platformSpawnDistanceX = platformPlanted.renderer.bounds.size.x + gapsize;
		
		gameSettings.widthOfCurrentPlatforms = gameSettings.widthOfCurrentPlatforms + platformSpawnDistanceX;
		
		nextPosition.x = nextPosition.x + platformSpawnDistanceX;
		// Height drifts by a random step between minGap.y and maxGap.y for each platform.
		this.nextPosition.y = this.nextPosition.y + UnityEngine.Random.Range(minGap.y , maxGap.y);
		
		this.spawner.localPosition = this.nextPosition;	
		// Every planted prefab must carry a platform component, which stores the spacing it was
		// given.
		var platformSpace = (platform)(platformPlanted.GetComponent("platform"));		
		platformSpace.mySpace = platformSpawnDistanceX;
	}

	
	public virtual void  PlaceNext (  )
	{
	}

	
	public virtual void  Update (  )
	{
		// Marks the level ended once the distance travelled is within two offset widths of the
		// level length.
		if ( gameSettings.distanceTravelled >= gameSettings.levelLength - ( gameSettings.offsetWidth * 2 ) )
			ended = true;
        // Places one platform per frame while the accumulated width stays at or below five offset
        // widths.
        if ( gameSettings.widthOfCurrentPlatforms <= gameSettings.offsetWidth * 5 ) 
			PlacePrefab();
	}

	
	public virtual void Main (  )
	{
	}

}
