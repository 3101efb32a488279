/*
 * Runs one level of a train-and-crossing game. Awake gathers the scene's car and train routes,
 * spawns car and train prefabs far off the play area for reuse, and picks the difficulty from the
 * scene name. Start loads per-level numbers, builds wagons for every train and starts two endless
 * coroutines, which put free cars and trains onto routes while currentGameState allows. Static
 * events from TrainController and CarEngine feed back into this object: a finished train frees a
 * train slot, a car adds a star, and a train hitting a car triggers slow motion and camera
 * switches. CarPassed counts toward currentCarCount and calls Win, GameOver ends the round, and
 * Restart resets every pooled vehicle, the params and the timer whose value sets the 3, 2 or 1
 * star result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using Difficulty = MapItem.Difficulty;
using OBTAVEL;


/// <summary>
/// Other code reaches the controller through the static instance field, which Awake sets, so the
/// most recently awakened controller wins.
/// </summary>
public class GameController : MonoBehaviour {
    #region Defines

    /// <summary>
    /// gameGoing enables car spawning, touch input, timers and hit handling; menuDemo runs only the
    /// train generator and creates no cars; gameOver stops car spawning and makes Win, GameOver and
    /// hit handlers do nothing.
    /// </summary>
    public enum GameState
    {
        gameGoing,
        gameOver,
        menuDemo,
    }

    #endregion



    #region Simple Static Member Variables

    public static GameController instance;

    /// <summary>
    /// Used only inside the analytics message strings.
    /// </summary>
    public int currentLevelNumber;

	public GameState currentGameState;

	public GameType currentGameType;

	public Difficulty currentHard;


	#endregion

	#region Complex Static Member Variables

	/// <summary>
	/// Appended to in LoadVehicles rather than recreated, one instance per prefab found under
	/// Resources "CarsPrefabs".
	/// </summary>
	public List<CarEngine> list_Cars;

	public List<WayPath> list_CarWays;

	/// <summary>
	/// Filled in LoadVehicles with one pick per train prefab slot, so the same prefab can appear
	/// more than once.
	/// </summary>
	public List<TrainController> list_Trains;

	public List<TrainWay> list_TrainWays;

	/// <summary>
	/// Rebuilt from scratch on every LoadVagons call.
	/// </summary>
	public List<Vagon> list_Vagons;

	#endregion

	#region Simple Private Member Variables

	/// <summary>
	/// Starting pose of this object, captured in Awake; SlowMotion moves the object along z and
	/// Restart puts it back here.
	/// </summary>
	Vector3 defPos;
	Quaternion defRot;

	/// <summary>
	/// Stars earned this session; the lasting total is kept separately in PlayerPrefs under
	/// "starsCount".
	/// </summary>
	public int starsCount;

	/// <summary>
	/// Cars passed this round; Restart zeroes it and CarPassed never lets it exceed
	/// currentCarCount.
	/// </summary>
	int counterCarsCatched = 0;

	/// <summary>
	/// Number of cars placed at once on Restart, before the generator's first delay runs out.
	/// </summary>
	public int startPlayCarCount;

	/// <summary>
	/// Live trains: PlaceTrain adds one, OnTrainMoveEnded removes one, and TrainGenerator compares
	/// it with maxTrainCountSameTime.
	/// </summary>
	public int currentTrainCountNow = 0;


    #endregion



    #region Complex Private Member Variables

    /// <summary>
    /// Keys are field names as returned by Extensions.GetMemberName, so renaming a field changes
    /// the key it reads.
    /// </summary>
    Dictionary<string, float> dict_levelParams;

    #endregion



    [Header("Параметры генерации тачек")]
    public int randomCarCountMin = 1;
	/// <summary>
	/// Unity's integer Random.Range excludes its max, so min 1 and max 5 spawn 1 to 4 cars per
	/// round; LoadLevelParams overwrites these defaults except in menuDemo.
	/// </summary>
	public int randomCarCountMax = 5;
	public int minCarDelay = 1;
	public int maxCarDelay = 5;
	public int maxCarsCountInstantiate = 10;



	[Header("Параметры генерации поездов")]
	public int randomTrainCountMin = 1;
	/// <summary>
	/// With min and max both 1, integer Random.Range returns 1, so each round places one train.
	/// </summary>
	public int randomTrainCountMax = 1;
	public int minTrainDelay = 1;
	public int maxTrainDelay = 5;
	public int maxTrainCountSameTime = 1;

	[Header("Скорость поездов")]
	public float minTrainSpeed = 9f;
	public float maxTrainSpeed = 16f;

	[Header("Параметры игры")]
	public int currentCarCount;

	/// <summary>
	/// Counts up from 0 after Restart; timerThreeStar must be below timerTwoStar for the star bands
	/// in TimerUpdate and Win to make sense.
	/// </summary>
	public float timer;
	public float timerTwoStar;
	public float timerThreeStar;

    /// <summary>
    /// When set, LoadLevelParams drops the train cap to 0 and raises the car target to 999999, so
    /// no trains spawn and the round effectively never wins.
    /// </summary>
    [Header("Не пускать поезда и неогр пропуск машин")]
    public bool debugNoTrains;

    /// <summary>
    /// 0 or -1000 leaves each car's own sensor length untouched; see SetCarSensors.
    /// </summary>
    public float carSensorLenghtForLevel;

	[HideInInspector]
	public Text txtCarsCounter;
	[HideInInspector]
	public Text txtTextTimer;
	[HideInInspector]
	public Text txtTextStars;

	/// <summary>
	/// The events are static, so subscribers outlive any one controller; every raise checks for
	/// null first.
	/// </summary>
	public delegate void GameStateEvent();
	public static event GameStateEvent OnGameOver;
	public static event GameStateEvent OnWin;
	public static event GameStateEvent OnPause;
	public static event GameStateEvent OnRestart;




	void Awake ()
	{
        
        defPos = transform.position;
		defRot = transform.rotation;
		instance = this;

        // LoadVehicles reads currentGameState as set in the Inspector, since nothing has changed
        // it yet at this point.
        LoadVehicles ();

		if (GameObject.Find ("CarsCounter")) {
			txtCarsCounter = GameObject.Find ("CarsCounter").GetComponent<Text> ();
		}

		if (GameObject.Find ("TextTimer")) {
			txtTextTimer = GameObject.Find ("TextTimer").GetComponent<Text> ();
		}

		if (GameObject.Find ("TextMoney")) {
			txtTextStars = GameObject.Find ("TextMoney").GetComponent<Text> ();
		}

		// "Hard" is tested before "Medium", and a scene name with neither falls back to Easy.
		if(Application.loadedLevelName.Contains ("Hard"))
		{
			currentHard = Difficulty.Hard;
		}else if(Application.loadedLevelName.Contains ("Medium")){
			currentHard = Difficulty.Medium;
		}else{
			currentHard = Difficulty.Easy;
		}
	}

	void Start()
	{        
        if(currentGameState != GameState.menuDemo)
        {
			// The level name is stored on LevelParams before LoadParams runs; Restart then loads
			// the params a second time and places the starting cars, and SetCarSensors comes after
			// it so the loaded sensor length is applied last.
			SetLevelNameToLoad ();
			LoadLevelParams ();

			// LoadVagons walks list_Trains, so it must follow LoadVehicles from Awake.
			LoadVagons ();

            StartCoroutine(CarsGenerator());
			StartCoroutine(TrainGenerator());

            Restart();

			SetCarSensors ();
        }
        else if(currentGameState == GameState.menuDemo)
        {
			// The demo never calls LoadLevelParams, so trains run with the Inspector defaults.
			LoadVagons ();
			StartCoroutine(TrainGenerator());
        }


		if(Application.loadedLevelName.Contains ("Hard"))
		{
			SoundEffectsController.instance.TalkQueueRandom ("n-23", "n-24", "n-25", "n-26");
		}
	}



	void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable keeps the static events from calling a
		// disabled or destroyed controller.
		TrainController.OnTrainMoveEnded += TrainController_OnTrainMoveEnded;
        CarEngine.OnCarStarAdd += CarEngine_OnCarStarAdd;
        TrainController.OnTrainHitCarCollision += TrainController_OnTrainHitCar;
		TrainController.OnTrainHitCarTrigger += TrainController_OnTrainHitCarTrigger;
		
	}

	void OnDisable()
	{
		TrainController.OnTrainMoveEnded -= TrainController_OnTrainMoveEnded;
        CarEngine.OnCarStarAdd -= CarEngine_OnCarStarAdd;
        TrainController.OnTrainHitCarCollision -= TrainController_OnTrainHitCar;
		TrainController.OnTrainHitCarTrigger -= TrainController_OnTrainHitCarTrigger;
	}


    /// <summary>
    /// Only a far crash, where the train is not behind the car on z, gets slow motion and the
    /// second camera point; CheckIsFakeTriggerHit brings the first point back if the round has not
    /// ended two seconds later.
    /// </summary>
    private void TrainController_OnTrainHitCarTrigger(TrainController _train, CarEngine _car)
    {
		if (currentGameState == GameState.gameGoing)
        {

			if (IsCrashFarAway (_train, _car)) {
				StartCoroutine (SlowMotionSecond ());

				if (SmoothFollow2.instance) {
					SmoothFollow2.instance.SetLookAtObjectTarget ("LookPointSecond", SmoothFollow2.LookAtObjectFollowType.hardEqualPosition, SmoothFollow2.LookAtRotationFollowType.lerpRotation, 100000f);
				}
				StartCoroutine (CheckIsFakeTriggerHit ());
			}
		}
	}

	IEnumerator CheckIsFakeTriggerHit()
	{
		// WaitForSeconds runs on scaled time, so during slow motion this wait lasts longer in real
		// seconds.
		yield return new WaitForSeconds (2f);
		if (currentGameState != GameState.gameOver && SmoothFollow2.instance) {
			SmoothFollow2.instance.SetLookAtObjectTarget ("LookPointFirst", SmoothFollow2.LookAtObjectFollowType.lerpPosition, SmoothFollow2.LookAtRotationFollowType.hardEqualRot, 100000f);
		}
	}

	/// <summary>
	/// Mutes the music group, plays the clip at the music group's volume, then waits until the clip
	/// stops; music is unmuted afterwards only if the FX group is not muted.
	/// </summary>
	IEnumerator FinalMusic(string _audioName)
	{		
		AudioController.GetGroup (OBTAVEL.StreamGroup.MUSIC).Mute (true);

		yield return new WaitForSeconds (0.2f);

		SoundEffectsController.instance.Play (_audioName, AudioController.GetGroup (OBTAVEL.StreamGroup.MUSIC).Volume);

		yield return new WaitWhile (() => SoundEffectsController.instance.IsPlayingSoundNow (_audioName)  );

		if (AudioController.GetGroup (OBTAVEL.StreamGroup.FX).IsMuted () == false) {
			AudioController.GetGroup (OBTAVEL.StreamGroup.MUSIC).Mute (false);
		}

	}

    private void CarEngine_OnCarStarAdd(CarEngine _car)
    {
		AddStars (1);
    }

    /// <summary>
    /// The collision handler slows time and moves this object only for a near crash (train z below
    /// car z), while the loss music plays for either case; it does not call GameOver.
    /// </summary>
    private void TrainController_OnTrainHitCar(TrainController _train, CarEngine _car)
    {

		if (currentGameState == GameState.gameGoing) {

			//не сработает замедление
			if(IsCrashFarAway(_train, _car))
			{
				
			}
			else
			{
				StartCoroutine (SlowMotion ());
			}



			SoundMusicController.PlayLoose ();
		}
    }


	void TrainController_OnTrainMoveEnded (TrainController _train)
	{
		currentTrainCountNow--;
	}


    public virtual void SetLevelNameToLoad()
    {
        LevelParams.currentLevelName = Application.loadedLevelName;
    }

	void LoadLevelParams()
	{
        // TryGetValue sets the out value to 0 when a key is missing, so a missing entry sets the
        // field to 0; float fields such as timer are also truncated, so 45.7 becomes 45.
        dict_levelParams = LevelParams.LoadParams ();

		float floatValue;

		dict_levelParams.TryGetValue (Extensions.GetMemberName(() => randomCarCountMin), out floatValue);
		randomCarCountMin = (int)floatValue;

        dict_levelParams.TryGetValue(Extensions.GetMemberName(() => randomCarCountMax), out floatValue);
        randomCarCountMax = (int)floatValue;

        dict_levelParams.TryGetValue(Extensions.GetMemberName(() => minCarDelay), out floatValue);
        minCarDelay = (int)floatValue;

        dict_levelParams.TryGetValue(Extensions.GetMemberName(() => maxCarDelay), out floatValue);
        maxCarDelay = (int)floatValue;

		dict_levelParams.TryGetValue (Extensions.GetMemberName (() => randomTrainCountMin), out floatValue);
		randomTrainCountMin = (int)floatValue;

        dict_levelParams.TryGetValue(Extensions.GetMemberName(() => randomTrainCountMax), out floatValue);
        randomTrainCountMax = (int)floatValue;

        dict_levelParams.TryGetValue(Extensions.GetMemberName(() => maxTrainCountSameTime), out floatValue);
        maxTrainCountSameTime = (int)floatValue;

        dict_levelParams.TryGetValue(Extensions.GetMemberName(() => minTrainDelay), out floatValue);
        minTrainDelay = (int)floatValue;

        dict_levelParams.TryGetValue(Extensions.GetMemberName(() => maxTrainDelay), out floatValue);
        maxTrainDelay = (int)floatValue;

		dict_levelParams.TryGetValue (Extensions.GetMemberName (() => minTrainSpeed), out floatValue);
		minTrainSpeed = (int)floatValue;

		dict_levelParams.TryGetValue (Extensions.GetMemberName (() => maxTrainSpeed), out floatValue);
		maxTrainSpeed = (int)floatValue;

        dict_levelParams.TryGetValue(Extensions.GetMemberName(() => currentCarCount), out floatValue);
        currentCarCount = (int)floatValue;

		dict_levelParams.TryGetValue (Extensions.GetMemberName (() => timer), out floatValue);
		timer = (int)floatValue;

		dict_levelParams.TryGetValue (Extensions.GetMemberName (() => timerTwoStar), out floatValue);
		timerTwoStar = (int)floatValue;

		dict_levelParams.TryGetValue (Extensions.GetMemberName (() => timerThreeStar), out floatValue);
		timerThreeStar = (int)floatValue;

        dict_levelParams.TryGetValue(Extensions.GetMemberName(() => startPlayCarCount), out floatValue);
        startPlayCarCount = (int)floatValue;

        maxCarsCountInstantiate = GetIntParam(Extensions.GetMemberName(() => maxCarsCountInstantiate));

		carSensorLenghtForLevel = GetIntParam (Extensions.GetMemberName (() => carSensorLenghtForLevel));

		// Leaderboard ids are looked up by active scene name; when the scene is not listed,
		// TryGetValue replaces the empty string with null, and that null is what SetLeaderboardId
		// receives.
		if (currentGameType == GameType.infinity) {

			Dictionary<string, string> dict_Leaderboards = XmlFileReader.LoadXML ("Levels/Level_Infinity_Rating");

			string idLeaderboard = string.Empty;
	
			dict_Leaderboards.TryGetValue (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name, out idLeaderboard);

			RatingController.SetLeaderboardId (idLeaderboard);


			// This one scene overrides the loaded sensor length with 5.
			if(Application.loadedLevelName == "Level_7_Enf"){
				carSensorLenghtForLevel = 5f;
			}


			Debug.Log ("valId " + idLeaderboard);
		}

		#region debug

		// Runs after all loading, so the debug values win over the level data.
		if (debugNoTrains) {
			maxTrainCountSameTime = 0;	
			currentCarCount = 999999;
		}

		#endregion
	}

    /// <summary>
    /// A missing key makes TryGetValue return 0, not the -1000 start value, since the out argument
    /// is always overwritten; the trailing log and return 0 are reached only if TryGetValue throws.
    /// </summary>
    private int GetIntParam(string param)
    {

        float floatValue = -1000;

        try
        {
            dict_levelParams.TryGetValue(param, out floatValue);
            return (int)floatValue;
        }
        catch (Exception)
        {

            Debug.Log("Нет параметра " + param);

        }

        Debug.Log("Нет параметра " + param);

        return 0;
    }


	/// <summary>
	/// Routes are collected in both modes, but cars are created only outside menuDemo; everything
	/// spawned is parked at (-30000, 0, -30000) until placed.
	/// </summary>
	void LoadVehicles()
	{
		list_CarWays = new List<WayPath>(FindObjectsOfType<WayPath>());
		list_TrainWays = new List<TrainWay>(FindObjectsOfType<TrainWay>());

        if (currentGameState != GameState.menuDemo)
        {
            // Загружаем машины
            List<GameObject> list_C = new List<GameObject>(Resources.LoadAll<GameObject>("CarsPrefabs"));

            foreach (GameObject prefab in list_C)
            {
                GameObject ins = Instantiate(prefab, new Vector3(-30000, 0, -30000), Quaternion.identity);
                ins.name = prefab.name + "_";
                list_Cars.Add(ins.GetComponent<CarEngine>());
            }
        }


		//генерируем поезда
		List<GameObject> list_T = new List<GameObject>(Resources.LoadAll<GameObject>("TrainsPrefabs"));

		// Runs once per train prefab. A single random value r is compared with each unlocked
		// prefab in shuffled order, and the first one with r below its probability is taken: with
		// r = 0.3 and order [A p=0.1, B p=0.5], A is skipped and B is chosen.
		for (int i = 0; i < list_T.Count; i++)
		{
			//с определенным шансом мы генерим платформу или тюряму
			List<GameObject> list_T_ShuffleForShopProb = Extensions.Shuffle(list_T);

			float shuffleProb = UnityEngine.Random.value;

			bool isOtherVagonInstantiated = false;

			foreach (GameObject item in list_T_ShuffleForShopProb)
			{
				if (item.GetComponent<ShopItemParams>().IsItemUnlocked() || item.GetComponent<ShopItemParams>().isUnlockedByDefault)
				{
					if (shuffleProb < item.GetComponent<ShopItemParams>().probability)
					{
						isOtherVagonInstantiated = true;

						GameObject _t = Instantiate(item, new Vector3(-30000, 0, -30000), Quaternion.identity);
						_t.name = item.name;
						list_Trains.Add(_t.GetComponent<TrainController>());

						break;
					}
				}

			}



			// If no prefab passed the probability test, the first unlocked prefab of a fresh
			// shuffle is taken; if none is unlocked, this slot adds no train.
			if (isOtherVagonInstantiated == false)
			{
				List<GameObject> list_T_Shuffle_DefaultVagon = Extensions.Shuffle(list_T);

				foreach (GameObject item in list_T_Shuffle_DefaultVagon)
				{
					if (item.GetComponent<ShopItemParams>().IsItemUnlocked() || item.GetComponent<ShopItemParams>().isUnlockedByDefault)
					{						
						GameObject _t = Instantiate(item, new Vector3(-30000, 0, -30000), Quaternion.identity);
						_t.name = item.name;
						list_Trains.Add(_t.GetComponent<TrainController>());
						break;
					}
				}
			}


		}
	}

	/// <summary>
	/// Makes one wagon for each train, wagon position and possible type, using a random prefab of
	/// that type; a type with no matching prefab yields nothing. Every wagon is parented under a
	/// new "FreeVagons" object and given it as freeVagonHolder.
	/// </summary>
	void LoadVagons()
	{
		GameObject freeVagons = new GameObject("FreeVagons");

		//и вагоны
		List<GameObject> list_V = new List<GameObject>(Resources.LoadAll<GameObject>("VagonsPrefabs"));
		list_Vagons = new List<Vagon>();

		foreach (TrainController _t in list_Trains)
		{
			foreach (TrainVagonPos pos in _t.list_TrainVagonPos)
			{
				foreach (Vagon.VagonType type in _t.list_possibleVagonTypes)
				{
					foreach (GameObject v in Extensions.Shuffle(list_V))
					{
						if (v.GetComponent<Vagon>().currentVagonType == type)
						{
							GameObject ins = Instantiate(v);
							ins.name = v.name;
							ins.transform.position = new Vector3(-10000, 0, -10000);
							ins.transform.parent = freeVagons.transform;
							ins.GetComponent<Vagon>().freeVagonHolder = freeVagons.transform;
							list_Vagons.Add(ins.GetComponent<Vagon>());
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Applies the level's sensor length to every car only when a real value was loaded; 0 and
	/// -1000 keep each car's own value.
	/// </summary>
	void SetCarSensors()
	{
		if (carSensorLenghtForLevel != -1000 && carSensorLenghtForLevel != 0) {
			foreach (CarEngine car in list_Cars) {
				car.carSensorLenght = carSensorLenghtForLevel;
			}
		}
	}

	IEnumerator CarsGenerator()
    {
        while (true)
        {
            // Waits first, so the first random cars come a delay after Start; with 1 and 5 the
            // delay is 1 to 4 whole seconds of scaled time.
            yield return new WaitForSeconds(UnityEngine.Random.Range(minCarDelay, maxCarDelay));

            if (currentGameState == GameState.gameGoing)
            {
                int carsCount = UnityEngine.Random.Range(randomCarCountMin, randomCarCountMax);

                for (int i = 0; i < carsCount; i++)
                {
                    // Each wanted car takes the first free car in list order and a random route;
                    // with no free car that iteration places nothing. At least one WayPath must
                    // exist, or the route index is out of range.
                    foreach (CarEngine car in list_Cars)
                    {
                        if (car.isCarFree)
                        {
                            PlaceCar(car, list_CarWays[ UnityEngine.Random.Range(0, list_CarWays.Count) ]);
                            break;
                        }
                    }

                }

            }
        }
	

	}

	IEnumerator TrainGenerator()
	{
        while (true)
        {
            // Unlike the car generator, this checks the state before waiting, so trains can appear
            // on the very first frame.
            if (currentGameState == GameController.GameState.gameGoing || currentGameState == GameController.GameState.menuDemo)
            {
                if (currentTrainCountNow < maxTrainCountSameTime)
                {

                    int trainsCount = UnityEngine.Random.Range(randomTrainCountMin, randomTrainCountMax);
                    for (int i = 0; i < trainsCount; i++)
                    {

                        // The first free train in shuffled order goes onto the first way that is
                        // not busy; the outer break fires even when every way is busy, so that
                        // iteration then places no train.
                        foreach (TrainController train in Extensions.Shuffle(list_Trains))
                        {
                            if (train.isCarFree)
                            {
                                foreach (TrainWay tw in Extensions.Shuffle(list_TrainWays))
                                {
                                    if (!tw.isWayBusy)
                                    {
                                        PlaceTrain(train, tw, UnityEngine.Random.Range(minTrainSpeed, maxTrainSpeed));
                                        break;

                                    }
                                }
                                break;
                            }
                        }
                    }
                }

            }



            int delay = UnityEngine.Random.Range(minTrainDelay, maxTrainDelay);

            yield return new WaitForSeconds(delay);
        }
	}

    private void PlaceCar(CarEngine car, WayPath way)
    {
        car.PlaceCar(way);

    }

    void Update()
    {
        #region debug code
        // V and B freeze and resume time scale, and X forces a win.
        if (Input.GetKeyDown(KeyCode.V))
        {
            Debug.Log("Time.timeScale = 0");
            Time.timeScale = 0;
        }

        if (Input.GetKeyDown(KeyCode.B))
        {
            Debug.Log("Time.timeScale = 1;");
            Time.timeScale = 1;
        }

        if(Input.GetKeyDown(KeyCode.X))
        {
            Debug.Log("SIMULATE WIN!!!");
            Win();
        }

        #endregion


        if (currentGameState == GameController.GameState.gameGoing)
        {
            // Only touches in the Began phase count, and there is no mouse path.
            if (Input.touchCount > 0)
            {
                foreach (Touch touch in Input.touches)
                {
                    if (touch.phase == TouchPhase.Began)
                    {
                        MouseClick(touch.position);
                    }
                }
            }

            CarTimerUpdate();

            TimerUpdate();
        }
    }

    void MouseClick(Vector2 screenPos)
    {
        //запускаем Raycast (луч)
        RaycastHit hit;
        // The ray reaches 100 units. A Barrier is looked up on the hit collider's root object and
        // wins over an ExtraStar, which must sit on the collider itself and is worth 10 stars.
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(screenPos.x, screenPos.y, 0));
        Physics.Raycast(ray, out hit, 100);
        //если камнем попало во что-нибудь
        if (hit.collider)
        {
            if (hit.collider.transform.root.GetComponent<Barrier>())
            {
                hit.collider.transform.root.GetComponent<Barrier>().HitBarrier();
            }
            else if (hit.collider.GetComponent<ExtraStar>())
            {
                hit.collider.GetComponent<ExtraStar>().TakeStar();
                AddStars(10);
            }

        }
    }

	public virtual void CarTimerUpdate()
	{
		if (txtCarsCounter) {
			// Shows passed cars over the target, such as "3/10".
			txtCarsCounter.text = counterCarsCatched + "/" + currentCarCount.ToString();
		}
	}

	/// <summary>
	/// With timerThreeStar 30 and timerTwoStar 60: at 15 s band 3 shows 1 - 15/30 = 0.5; at 45 s
	/// band 2 shows 1 - (45-30)/(60-30) = 0.5; from 60 s on band 1 shows 0.
	/// </summary>
	public virtual void TimerUpdate()
	{
		timer += Time.deltaTime;

		if (timer < timerThreeStar) {
			
			float _val = 1f - ((timer / (timerThreeStar)));

			if (PanelTimer.instance) {
				PanelTimer.instance.SetScale (3, _val);
			}

		} else if (timer < timerTwoStar) {

			float _val = 1f - ((timer - timerThreeStar) / (timerTwoStar - timerThreeStar));


			if (PanelTimer.instance) {
				PanelTimer.instance.SetScale (2, _val);
			}

		} else {
			if (PanelTimer.instance) {
				PanelTimer.instance.SetScale (1, 0);
			}
		}

    }


    private void PlaceTrain(TrainController _TrainController, TrainWay _way, float _speed)
    {

        _TrainController.PlaceTrain(_way, _speed);
        // Counted here rather than in TrainController so the cap check sees the train at once.
        currentTrainCountNow++;
	}

	public void GameOver()
	{
		// The state check makes repeat calls do nothing. An easy-type loss is logged as 0 stars,
		// and GameOverScore runs before OnGameOver subscribers.
		if (currentGameState == GameController.GameState.gameGoing)
		{
			if (currentGameType == GameType.easy) {
				AnalyticsLogEvent (0, timer);
			}


            Debug.Log("Потрачено");

			currentGameState = GameController.GameState.gameOver;

            if (UIPanelAlignController.instance)
            {
                UIPanelAlignController.instance.HidePanel("TopPanel");
            }


			GameOverScore ();

			if (OnGameOver != null)
			{
				OnGameOver();
			}


			//Оффаем все препятстрия
			foreach (Barrier barrier in FindObjectsOfType<Barrier>())
			{
				if (barrier.currentBarrierState == Barrier.BarrierState.Open)
				{
					barrier.LockUnlockBarier();
				}
			}
		}
	}


	/// <summary>
	/// Compares z only: a train at z 12 and a car at z 10 count as far (true), and swapping them
	/// gives false.
	/// </summary>
	bool IsCrashFarAway(TrainController _train, CarEngine _car)
	{
		if (_train.transform.position.z < _car.transform.position.z)
		{
			return false;
		}


		return true;
	}

	/// <summary>
	/// Time.deltaTime is scaled, so both the ramp and the 10-unit move toward -z slow down as
	/// timeScale falls. The first loop stops once t reaches 0.2 or below, so the 0.5 s scaled wait
	/// takes about 2.5 real seconds; timeScale then climbs to 0.98 and is snapped to 1.
	/// </summary>
	IEnumerator SlowMotion()
	{
		Vector3 startPos = transform.position;
		float targ = startPos.z - 10;

		float t = 1f;
		while (t > 0.2f)
		{
			transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, transform.position.y, targ), Time.deltaTime * 5f);

			t = Mathf.MoveTowards(t, 0.1f, Time.deltaTime * 2f);
			Time.timeScale = t;

			yield return null;
		}

		yield return new WaitForSeconds(0.5f);

		while (t < 0.98f)
		{
			transform.position = Vector3.MoveTowards(transform.position, startPos, Time.deltaTime * 7f);


			t = Mathf.MoveTowards(t, 1f, Time.deltaTime);
			Time.timeScale = t;

			yield return null;
		}

		Time.timeScale = 1;
	}


	/// <summary>
	/// Same time curve as SlowMotion without moving this object; the trigger handler calls it.
	/// </summary>
	IEnumerator SlowMotionSecond()
	{
		float t = 1f;
		while (t > 0.2f)
		{			
			t = Mathf.MoveTowards(t, 0.1f, Time.deltaTime * 2f);

			Time.timeScale = t;

			yield return null;
		}

		yield return new WaitForSeconds(0.5f);

		while (t < 0.98f)
		{			
			t = Mathf.MoveTowards(t, 1f, Time.deltaTime);
			Time.timeScale = t;

			yield return null;
		}

		Time.timeScale = 1;
	}

	public void Win()
	{
        

		// The state check makes this run once per round. PanelWin.instance and
		// UIPanelAlignController.instance are used without null checks, so both must exist in the
		// scene.
		if (currentGameState == GameController.GameState.gameGoing)

        {
			SoundMusicController.PlayWin();
			SoundEffectsController.instance.TalkQueueRandom ("n-18", "n-19", "n-20", "n-21");

            UIPanelAlignController.instance.HidePanel("TopPanel");

            currentGameState = GameController.GameState.gameOver;

            Debug.Log("Победа!");

            // Same bands as TimerUpdate. The stored star count for this scene is replaced even
            // when an earlier result was higher.
            if (timer < timerThreeStar)
            {
                PanelWin.instance.SetStars(3);
                PlayerPrefs.SetInt(OBTAVEL.SceneManagement.SceneLoaderBase.GetCurrentSceneName() + "stars", 3);
				AnalyticsLogEvent (3, timer);

            }
            else if (timer < timerTwoStar)
            {
                PlayerPrefs.SetInt(OBTAVEL.SceneManagement.SceneLoaderBase.GetCurrentSceneName() + "stars", 2);
                PanelWin.instance.SetStars(2);

                AnalyticsLogEvent(2, timer);
            }
            else
            {
                PlayerPrefs.SetInt(OBTAVEL.SceneManagement.SceneLoaderBase.GetCurrentSceneName() + "stars", 1);
                PanelWin.instance.SetStars(1);

                AnalyticsLogEvent(1, timer);
            }

            Debug.Log("MapController.levelNumWePlayNow " + MapController.levelNumWePlayNow);

            // Stores the map's current level number for later reading through PlayerPrefs.
            PlayerPrefs.SetInt("LevelCompletedRightNow", MapController.levelNumWePlayNow);


            if (OnWin != null)
            {
                OnWin();
            }

        }
	}

	/// <summary>
	/// Virtual so a subclass can change the message; GameOver passes 0 stars for a loss.
	/// </summary>
	public virtual void AnalyticsLogEvent(int _starsCount, float timer)
	{
		AnalyticsManager.LogEvent (AnalyticsEvents.LEVEL_COMPLETED, "Type:" + currentGameType.ToString() + ";Level: " + currentLevelNumber + ";Hard: " + currentHard + ";stars: " + _starsCount + ";timer: " + timer);
	}

	public void AnalyticsLogEventInfinity(int _carsCount, float _timer)
	{
		AnalyticsManager.LogEvent (AnalyticsEvents.LEVEL_COMPLETED, "Type:" + currentGameType.ToString() + ";Level: " + currentLevelNumber + ";cars_passed: " + _carsCount + ";timer: " + _timer);
	}

	public void Pause()
	{
		if (OnPause != null)
		{
			OnPause();
		}
	}

    public void Restart()
    {
		// Music is unmuted first, which undoes any mute left by FinalMusic.
		AudioController.GetGroup (OBTAVEL.StreamGroup.MUSIC).Mute (false);

		if (UIPanelAlignController.instance) {
			UIPanelAlignController.instance.ShowPanel ("TopPanel");
		}

		// Every pooled car is cleared and sent back as if its way had ended, so the generators see
		// it as free again.
		foreach (CarEngine car in list_Cars)
        {
            car.NullParams();
            car.FinishWayEnded();
        }

        foreach (TrainController train in list_Trains)
        {
            train.RestartExtraStar();
        }

        
		// This also assigns timer from the level data, but the later timer = 0 overrides it.
		LoadLevelParams();

       

        counterCarsCatched = 0;
        // Set to gameGoing before the starting cars are placed and before OnRestart runs, so
        // listeners see a live round.
        currentGameState = GameState.gameGoing;

        Intersection.ResetAllIntersections();

		SoundEffectsController.instance.StopTalkingAndClearQueue ();
		SoundEffectsController.instance.TalkQueue ("n-22");

		timer = 0;





		// Uses the same first-free-car rule as CarsGenerator; if there are fewer free cars than
		// startPlayCarCount, the extra iterations place nothing.
		for (int i = 0; i < startPlayCarCount; i++)
		{
			foreach (CarEngine car in list_Cars)
			{
				if (car.isCarFree)
				{
					PlaceCar (car, list_CarWays [UnityEngine.Random.Range (0, list_CarWays.Count)]);
					break;
				}
			}

		}


        RefreshStars();

		if (SmoothFollow2.instance) {
			SmoothFollow2.instance.SetLookAtObjectTarget ("LookPointFirst", SmoothFollow2.LookAtObjectFollowType.hardEqualPosition, SmoothFollow2.LookAtRotationFollowType.hardEqualRot, 100000f);
		}

        // Puts back any offset left by SlowMotion.
        transform.position = defPos;
        transform.rotation = defRot;


		if (OnRestart != null)
        {
            OnRestart();
		
        }

	}

    /// <summary>
    /// With currentCarCount 10 the tenth call wins, and later calls are ignored because Win sets
    /// gameOver; with a target of 0 the counter never increases and no win follows.
    /// </summary>
    public virtual void CarPassed()
    {
        if (currentGameState == GameState.gameGoing)
        {
            if (counterCarsCatched < currentCarCount)
            {
                counterCarsCatched++;


                if (counterCarsCatched == currentCarCount)
                {                    
                    Win();
                }

            }

        }
    }


    /// <summary>
    /// Adds to both the session count and the PlayerPrefs total, which GetInt reads as 0 when
    /// unset; the text object needs an Animator for the trigger.
    /// </summary>
    public void AddStars(int _stars)
    {
		if (txtTextStars) {
			txtTextStars.GetComponent<Animator> ().SetTrigger ("Trigger");
		}
		starsCount += _stars;
        

        PlayerPrefs.SetInt("starsCount", PlayerPrefs.GetInt ("starsCount") + _stars);

        RefreshStars();

    }

    /// <summary>
    /// Shows the persisted total, not the session starsCount.
    /// </summary>
    public void RefreshStars()
    {
		if (txtTextStars) {
			txtTextStars.text = PlayerPrefs.GetInt ("starsCount").ToString();
		}
    }
		
	/// <summary>
	/// Empty hook for subclasses, called by GameOver before OnGameOver is raised.
	/// </summary>
	public virtual void GameOverScore()
	{
		
	}
}
