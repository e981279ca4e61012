/*
 * Builds one object pool per pooled prefab type, spreading the work over frames behind a loading
 * slider, and then hands pools out by GONAME. While isLoading holds, Update calls LoadGameObjects
 * once per frame. Each call builds the pool for step curObject and updates the label and
 * percentage; the call after the last pool hides the loading UI and clears isLoading. Static
 * helpers map potion and trinket names from Utils onto GONAME, so callers holding either kind of
 * name can reach GetPooledList. Update also keeps one 60-second CleanGameObjects coroutine in
 * flight, guarded by isCleaning.
 */
using UnityEngine;
using System.Collections;

public class PoolingHandler : MonoBehaviour 
{
	/// <summary>
	/// One value per pool, and GetPooledList has a case for each of the 36 members. Member order is
	/// not the load order in LoadGameObjects: SALTYSACK is value 15, but load step 15 builds the
	/// anti-gravity potion pool.
	/// </summary>
	public enum GONAME
	{
		BALLSBLUE,
		BALLSRED,
		BALLSWHITE,
		YETIDUDE,
		COIN,
		ABIGPOTRESULT,
		BEACHBALLRESULT,
		COLDROCK,
		GLACIERROCK,
		GOLDENBOWL,
		HAPPYROCK,
		HAPPYROCKRESULTCOLDROCK,
		HAPPYROCKRESULTGLACIERROCK,
		MINIBED,
		OHBUCKET,
		SALTYSACK,
		SMELLYSTOOL,
		SMOKYPOT,
		SNOWMAN,
		THEDIRTYHOE,
		THEGREENBOOK,
		POTIONSPAWNANTIGRAVITY,
		POTIONSPAWNFROST,
		POTIONSPAWNHEALTH,
		POTIONSPAWNRAINBALL,
		POTIONSPAWNSLICK,
		POTIONSPAWNSPEED,
		POTIONSPAWNSTINK,
		POTIONSPAWNYETI,
		COYOTECRUSHER,
		HEARTSHAPEDBOX,
		BEACHBALL,
		ABIGPOT,
		SKINNYBOBBY,
		GENERICRAMP,
		LOOPRAMP1
	}

	// lets set up the loading
	public UISlider sliderLoadingObjects;
	public UILabel lblLoadingText;
	public UILabel lblPercentComplete;
	/// <summary>
	/// Stays true until LoadGameObjects has run one step past the last pool; after that Update
	/// stops calling it.
	/// </summary>
	private bool isLoading = true;
	/// <summary>
	/// Index of the next load step, 0 through 35 for pools; it reaches 36 on the final call, which
	/// builds nothing and hides the loading UI.
	/// </summary>
	private int curObject = 0;
	/// <summary>
	/// True while a CleanGameObjects coroutine is waiting, so Update starts at most one at a time.
	/// </summary>
	private bool isCleaning = false;
	
	/// <summary>
	/// Must equal the number of cases in LoadGameObjects, because it is both the index at which
	/// loading stops and the denominator of the progress fraction.
	/// </summary>
	private int numberOfObjects = 36;
	
	// first let's set up a list of our gameObjects for creation
	public GameObject goBallsBlue;
	public GameObject goBallsRed;
	public GameObject goBallsWhite;
	public GameObject goYetiDude;
	public GameObject goCoin;
	public GameObject goABigPotResult;
	public GameObject goBeachBallResult;
	public GameObject goColdRock;
	public GameObject goGlacierRock;
	public GameObject goGoldenBowl;
	public GameObject goHappyRock;
	public GameObject goHappyRockResultColdRock;
	public GameObject goHappyRockResultGlacierRock;
	public GameObject goMiniBed;
	public GameObject goOhBucket;
	public GameObject goSaltySack;
	public GameObject goSmellyStool;
	public GameObject goSmokyPot;
	public GameObject goSnowman;
	public GameObject goTheDirtyHoe;
	public GameObject goTheGreenBook;
	public GameObject goPotionSpawnAntiGravity;
	public GameObject goPotionSpawnFrost;
	public GameObject goPotionSpawnHealth;
	public GameObject goPotionSpawnRainBall;
	public GameObject goPotionSpawnSlick;
	public GameObject goPotionSpawnSpeed;
	public GameObject goPotionSpawnStink;
	public GameObject goPotionSpawnYeti;
	public GameObject goCoyoteCrusher;
	public GameObject goHeartShapedBox;
	public GameObject goBeachBall;
	public GameObject goABigPot;
	public GameObject goSkinnyBobby;
	public GameObject goGenericRamp;
	public GameObject goLoopRamp;

	// here our BIG LIST of pooled systems to quickly reference any type of object 
	public PoolingSystem<GameObject> ballsBlue;
	public PoolingSystem<GameObject> ballsRed;
	public PoolingSystem<GameObject> ballsWhite;
	public PoolingSystem<GameObject> yetiDude;
	public PoolingSystem<GameObject> coin;
	public PoolingSystem<GameObject> aBigPotResult;
	public PoolingSystem<GameObject> beachBallResult;
	public PoolingSystem<GameObject> coldRock;
	public PoolingSystem<GameObject> glacierRock;
	public PoolingSystem<GameObject> goldenBowl;
	public PoolingSystem<GameObject> happyRock;
	public PoolingSystem<GameObject> happyRockResultColdRock;
	public PoolingSystem<GameObject> happyRockResultGlacierRock;
	public PoolingSystem<GameObject> miniBed;
	public PoolingSystem<GameObject> ohBucket;
	public PoolingSystem<GameObject> saltySack;
	public PoolingSystem<GameObject> smellyStool;
	public PoolingSystem<GameObject> smokyPot;
	public PoolingSystem<GameObject> snowman;
	public PoolingSystem<GameObject> theDirtyHoe;
	public PoolingSystem<GameObject> theGreenBook;
	public PoolingSystem<GameObject> coyoteCrusher;
	public PoolingSystem<GameObject> heartShapedBox;
	public PoolingSystem<GameObject> beachBall;
	public PoolingSystem<GameObject> aBigPot;
	public PoolingSystem<GameObject> skinnyBobby;
	
	public PoolingSystem<GameObject> potionSpawnAntiGravity;
	public PoolingSystem<GameObject> potionSpawnFrost;
	public PoolingSystem<GameObject> potionSpawnHealth;
	public PoolingSystem<GameObject> potionSpawnRainBall;
	public PoolingSystem<GameObject> potionSpawnSlick;
	public PoolingSystem<GameObject> potionSpawnSpeed;
	public PoolingSystem<GameObject> potionSpawnStink;
	public PoolingSystem<GameObject> potionSpawnYeti;
	
	public PoolingSystem<GameObject> genericRamp;
	public PoolingSystem<GameObject> loopRamp1;
	
	/// <summary>
	/// Maps each GONAME to its pool field. The default arm returns ballsBlue, so an out-of-range
	/// value cast to GONAME yields the blue-ball pool rather than failing. A pool is assigned only
	/// when its load step runs, so a lookup made during loading gets whatever the field held
	/// before, for example GENERICRAMP before step 34.
	/// </summary>
	public PoolingSystem<GameObject> GetPooledList(GONAME gName)
	{
		switch(gName)
		{
		case GONAME.BALLSBLUE:
			return ballsBlue;
		case GONAME.BALLSRED:
			return ballsRed;
		case GONAME.BALLSWHITE:
			return ballsWhite;
		case GONAME.YETIDUDE:
			return yetiDude;
		case GONAME.COIN:
			return coin;
		case GONAME.ABIGPOTRESULT:
			return aBigPotResult;
		case GONAME.BEACHBALLRESULT:
			return beachBallResult;
		case GONAME.COLDROCK:
			return coldRock;
		case GONAME.GLACIERROCK:
			return glacierRock;
		case GONAME.GOLDENBOWL:
			return goldenBowl;
		case GONAME.HAPPYROCK:
			return happyRock;
		case GONAME.HAPPYROCKRESULTCOLDROCK:
			return happyRockResultColdRock;
		case GONAME.HAPPYROCKRESULTGLACIERROCK:
			return happyRockResultGlacierRock;
		case GONAME.MINIBED:
			return miniBed;
		case GONAME.OHBUCKET:
			return ohBucket;
		case GONAME.SALTYSACK:	
			return saltySack;
		case GONAME.SMELLYSTOOL:
			return smellyStool;
		case GONAME.SMOKYPOT:
			return smokyPot;
		case GONAME.SNOWMAN:
			return snowman;
		case GONAME.THEDIRTYHOE:
			return theDirtyHoe;
		case GONAME.THEGREENBOOK:
			return theGreenBook;
		case GONAME.COYOTECRUSHER:
			return coyoteCrusher;
		case GONAME.BEACHBALL:
			return beachBall;	
		case GONAME.HEARTSHAPEDBOX:
			return heartShapedBox;
		case GONAME.POTIONSPAWNANTIGRAVITY:
			return potionSpawnAntiGravity;
		case GONAME.POTIONSPAWNFROST:
			return potionSpawnFrost;
		case GONAME.POTIONSPAWNHEALTH:
			return potionSpawnHealth;
		case GONAME.POTIONSPAWNRAINBALL:
			return potionSpawnRainBall;
		case GONAME.POTIONSPAWNSLICK:
			return potionSpawnSlick;
		case GONAME.POTIONSPAWNSPEED:
			return potionSpawnSpeed;
		case GONAME.POTIONSPAWNSTINK:
			return potionSpawnStink;
		case GONAME.POTIONSPAWNYETI:
			return potionSpawnYeti;
		case GONAME.ABIGPOT:
			return aBigPot;
		case GONAME.SKINNYBOBBY:
			return skinnyBobby;
		case GONAME.GENERICRAMP:
			return genericRamp;
		case GONAME.LOOPRAMP1:
			return loopRamp1;
		default:
			return ballsBlue;
		}
	}
	
	// sometimes we don't have the GOName but have the potion name from the database
	public static GONAME GetGoNameByPotionName(Utils.PotionNames pName)
	{
		switch(pName)
		{
		case Utils.PotionNames.ANTIGRAVITYPOTION:
			return PoolingHandler.GONAME.POTIONSPAWNANTIGRAVITY;
		case Utils.PotionNames.FROSTPOTION:
			return PoolingHandler.GONAME.POTIONSPAWNFROST;
		case Utils.PotionNames.HEALTHPOTION:
			return PoolingHandler.GONAME.POTIONSPAWNHEALTH;
		case Utils.PotionNames.RAINBALLPOTION:
			return PoolingHandler.GONAME.POTIONSPAWNRAINBALL;
		case Utils.PotionNames.SLICKPOTION:
			return PoolingHandler.GONAME.POTIONSPAWNSLICK;
		case Utils.PotionNames.SPEEDPOTION:
			return PoolingHandler.GONAME.POTIONSPAWNSPEED;
		case Utils.PotionNames.STINKPOTION:
			return PoolingHandler.GONAME.POTIONSPAWNSTINK;
		case Utils.PotionNames.YETIPOTION:
			return PoolingHandler.GONAME.POTIONSPAWNYETI;
		// Any potion name without a case falls back to the health potion spawn rather than
		// failing.
		default:
			return PoolingHandler.GONAME.POTIONSPAWNHEALTH;
		}
	}
	
	// sometimes we don't have the GOName but have the trinket name from the database
	public static GONAME GetGoNameByTrinketName(Utils.COLLECTIBLEITEMNAMES cName)
	{
		switch(cName)
		{
		// ALITTLEPOT maps to ABIGPOT; this is the only case whose two names differ.
		case Utils.COLLECTIBLEITEMNAMES.ALITTLEPOT:
			return PoolingHandler.GONAME.ABIGPOT;
		case Utils.COLLECTIBLEITEMNAMES.BEACHBALL:
			return PoolingHandler.GONAME.BEACHBALL;
		case Utils.COLLECTIBLEITEMNAMES.COYOTECRUSHER:
			return PoolingHandler.GONAME.COYOTECRUSHER;
		case Utils.COLLECTIBLEITEMNAMES.GOLDENBOWL:
			return PoolingHandler.GONAME.GOLDENBOWL;
		case Utils.COLLECTIBLEITEMNAMES.HAPPYROCK:
			return PoolingHandler.GONAME.HAPPYROCK;
		case Utils.COLLECTIBLEITEMNAMES.HEARTSHAPEDBOX:
			return PoolingHandler.GONAME.HEARTSHAPEDBOX;
		case Utils.COLLECTIBLEITEMNAMES.MINIBED:
			return PoolingHandler.GONAME.MINIBED;
		case Utils.COLLECTIBLEITEMNAMES.OHBUCKET:
			return PoolingHandler.GONAME.OHBUCKET;
		case Utils.COLLECTIBLEITEMNAMES.SALTYSACK:
			return PoolingHandler.GONAME.SALTYSACK;
		case Utils.COLLECTIBLEITEMNAMES.SKINNYBOBBY:
			return PoolingHandler.GONAME.SKINNYBOBBY;
		case Utils.COLLECTIBLEITEMNAMES.SMELLYSTOOL:
			return PoolingHandler.GONAME.SMELLYSTOOL;
		case Utils.COLLECTIBLEITEMNAMES.SMOKYPOT:
			return PoolingHandler.GONAME.SMOKYPOT;
		case Utils.COLLECTIBLEITEMNAMES.SNOWMAN:
			return PoolingHandler.GONAME.SNOWMAN;
		case Utils.COLLECTIBLEITEMNAMES.THEDIRTYHOE:
			return PoolingHandler.GONAME.THEDIRTYHOE;
		case Utils.COLLECTIBLEITEMNAMES.THEGREENBOOK:
			return PoolingHandler.GONAME.THEGREENBOOK;
		// Any other trinket name maps to SALTYSACK, so the result is always a trinket pool.
		default:
			return PoolingHandler.GONAME.SALTYSACK;
		}
	}
	
	void Awake()
	{
		// Shows the slider before the first Update, so progress is visible from the first loading
		// frame; the two labels are hidden later but are not switched on here.
		sliderLoadingObjects.gameObject.SetActive(true);
	}

	// Update is called once per frame
	void Update () 
	{
		// Building one pool per frame spreads the construction of the 36 pools over 37 frames, and
		// the last of those frames only hides the loading UI.
		if(isLoading)
			LoadGameObjects();

		if(!isCleaning)
		{
			// The flag is set before the coroutine starts, so the following frames skip this
			// branch; once the coroutine clears it after 60 seconds, the next Update starts a new
			// one.
			isCleaning = true;
			StartCoroutine(CleanGameObjects());
		}
	}

	/**
	 * this will run every 60 seconds
	 **/ 
	IEnumerator CleanGameObjects()
	{
		yield return new WaitForSeconds(60);
		// The coroutine only waits, and clearing the flag afterwards is what lets Update schedule
		// the next 60-second cycle.
		isCleaning = false;
	}
	
	// here we initialize our objects one by one
	private void LoadGameObjects()
	{
		// Each case appends a category to this prefix. At curObject 36 no case matches, so the
		// label gets only the prefix and is hidden in the same call.
		string loadingText = "Loading ";
		switch(curObject)
		{
		case 0:
			// The integer argument differs by type, from 100 for coins down to 1 for the yeti
			// potion spawn, and each pool is built from the prefab field of the same name.
			ballsBlue = new PoolingSystem<GameObject>(goBallsBlue, 50);
			loadingText += "Balls";
			break;
		case 1:
			ballsRed = new PoolingSystem<GameObject>(goBallsRed, 50);
			loadingText += "Balls";
			break;
		case 2:
			ballsWhite = new PoolingSystem<GameObject>(goBallsWhite, 25);
			loadingText += "Balls";
			break;
		case 3:
			yetiDude = new PoolingSystem<GameObject>(goYetiDude, 10);
			loadingText += "Enemies";
			break;
		case 4:
			coin = new PoolingSystem<GameObject>(goCoin, 100);
			loadingText += "Good Stuff";
			break;
		case 5:
			aBigPotResult = new PoolingSystem<GameObject>(goABigPotResult, 20);
			loadingText += "Mini-Games";
			break;
		case 6:
			beachBallResult = new PoolingSystem<GameObject>(goBeachBallResult, 20);
			loadingText += "Mini-Games";
			break;
		case 7:
			coldRock = new PoolingSystem<GameObject>(goColdRock, 20);
			loadingText += "Mini-Games";
			break;
		case 8:
			glacierRock = new PoolingSystem<GameObject>(goGlacierRock, 20);
			loadingText += "Mini-Games";
			break;
		case 9:
			goldenBowl = new PoolingSystem<GameObject>(goGoldenBowl, 3);
			loadingText += "Trinkets";
			break;
		case 10:
			happyRock = new PoolingSystem<GameObject>(goHappyRock, 3);
			loadingText += "Trinkets";
			break;
		case 11:
			happyRockResultColdRock = new PoolingSystem<GameObject>(goHappyRockResultColdRock, 20);
			loadingText += "Mini-Games";
			break;
		case 12:
			happyRockResultGlacierRock = new PoolingSystem<GameObject>(goHappyRockResultGlacierRock, 20);
			loadingText += "Mini-Games";
			break;
		case 13:
			miniBed = new PoolingSystem<GameObject>(goMiniBed, 3);
			loadingText += "Trinkets";
			break;
		case 14:
			ohBucket = new PoolingSystem<GameObject>(goOhBucket, 3);
			loadingText += "Trinkets";
			break;
		case 15:
			potionSpawnAntiGravity = new PoolingSystem<GameObject>(goPotionSpawnAntiGravity, 3);
			loadingText += "Potions";
			break;
		case 16:
			potionSpawnFrost = new PoolingSystem<GameObject>(goPotionSpawnFrost, 3);
			loadingText += "Potions";
			break;
		case 17:
			potionSpawnHealth = new PoolingSystem<GameObject>(goPotionSpawnHealth, 3);
			loadingText += "Potions";
			break;
		case 18:
			potionSpawnRainBall = new PoolingSystem<GameObject>(goPotionSpawnRainBall, 3);
			loadingText += "Potions";
			break;
		case 19:
			potionSpawnSlick = new PoolingSystem<GameObject>(goPotionSpawnSlick, 3);
			loadingText += "Potions";
			break;
		case 20:
			potionSpawnSpeed = new PoolingSystem<GameObject>(goPotionSpawnSpeed, 3);
			loadingText += "Potions";
			break;
		case 21:
			potionSpawnStink = new PoolingSystem<GameObject>(goPotionSpawnStink, 3);
			loadingText += "Potions";
			break;
		case 22:
			potionSpawnYeti = new PoolingSystem<GameObject>(goPotionSpawnYeti, 1);
			loadingText += "Potions";
			break;
		case 23:
			saltySack = new PoolingSystem<GameObject>(goSaltySack, 3);
			loadingText += "More Trinkets";
			break;
		case 24:
			smellyStool = new PoolingSystem<GameObject>(goSmellyStool, 3);
			loadingText += "More Trinkets";
			break;
		case 25:
			smokyPot = new PoolingSystem<GameObject>(goSmokyPot, 3);
			loadingText += "More Trinkets";
			break;
		case 26:
			snowman = new PoolingSystem<GameObject>(goSnowman, 2);
			loadingText += "More Trinkets";
			break;
		case 27:
			theDirtyHoe = new PoolingSystem<GameObject>(goTheDirtyHoe, 3);
			loadingText += "More Trinkets";
			break;
		case 28:
			theGreenBook = new PoolingSystem<GameObject>(goTheGreenBook, 2);
			loadingText += "More Trinkets";
			break;
		case 29:
			coyoteCrusher = new PoolingSystem<GameObject>(goCoyoteCrusher, 2);
			loadingText += "More Trinkets";
			break;
		case 30:
			heartShapedBox = new PoolingSystem<GameObject>(goHeartShapedBox, 2);
			loadingText += "More Trinkets";
			break;
		case 31:
			beachBall = new PoolingSystem<GameObject>(goBeachBall, 3);
			loadingText += "More Trinkets";
			break;
		case 32:
			aBigPot = new PoolingSystem<GameObject>(goABigPot, 3);
			loadingText += "More Trinkets";
			break;
		case 33:
			skinnyBobby = new PoolingSystem<GameObject>(goSkinnyBobby, 2);
			loadingText += "Calling Skinny Bobby";
			break;
		case 34:
			genericRamp = new PoolingSystem<GameObject>(goGenericRamp, 20); 
			loadingText += "Ramps";
			break;
		case 35:
			loopRamp1 = new PoolingSystem<GameObject>(goLoopRamp, 10);
			loadingText += "Ramps";
			break;
		}

		lblLoadingText.text = loadingText;
		
		// This check comes after the switch, so the final call with curObject 36 builds nothing
		// and only tears down the loading UI. curObject still advances to 37, but isLoading is now
		// false, so this method is not called again.
		if(curObject >= numberOfObjects)
		{
			sliderLoadingObjects.gameObject.SetActive(false);
			lblLoadingText.gameObject.SetActive(false);
			lblPercentComplete.gameObject.SetActive(false);
			isLoading = false;
		}
		else
		{
			// Progress counts the pools built before this step. At curObject 9 the fraction is 9 /
			// 36 = 0.25 and the label shows "25.00%". The last value shown is 97.22%, at curObject
			// 35, because the 100% step hides the UI instead. The float casts keep the fraction
			// from being truncated to 0 by integer division.
			float perc = ((float)curObject / (float)numberOfObjects);
			lblPercentComplete.text = (perc * 100f).ToString("0.00") +"%";
			// The slider takes the same 0 to 1 fraction that the label shows as a percentage.
			sliderLoadingObjects.value = perc;
		}
		// The counter advances only after the display update, so the percentage above is computed
		// from the step just performed.
		curObject++;
	}
}
