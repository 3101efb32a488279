/*
 * Holds the rail sets of one crossing and the waypoints a train follows on each. Awake turns every
 * LeftRail and RightRail child into a RailsMainParams holding its animator, triggers, particle
 * object and sorted waypoints. ShuffleDirection picks one set as current for the next train, and
 * ShowHideRaw shows or hides that set's helpers. It also plays a rail-crossing sound in response
 * to the static RailSoundCollider event while the game is running.
 */
using System.Collections.Generic;
using UnityEngine;
using OBTAVEL.Audio;

public class TrainWay : MonoBehaviour
{
		public enum WayTrainDirection
		{
				right,
				left
		}

        /// <summary>
        /// When set, ShuffleDirection leaves currentRailsMainParams and the triggers as they are,
        /// so the current set has to be assigned by other means.
        /// </summary>
        public bool isFixedDirection;

		public TrainWay.RailsMainParams currentRailsMainParams;
		List<TrainWay.RailsMainParams> list_RailsMainParams = new List<TrainWay.RailsMainParams>();

		public TrainWay.WayTrainDirection currentWayTrainDirection;

		public Color lineColor;

		public bool isWayBusy = false;
		List<Transform> nodes = new List<Transform> ();

		void Awake ()

		{
				// Names are matched by substring, and GetComponentsInChildren without true skips
				// inactive children.
				foreach (Transform _child in transform.GetComponentsInChildren<Transform>()) {
						if (_child.name.Contains ("LeftRail")) {
								list_RailsMainParams.Add (DecodeRailsMainParams (_child, TrainWay.WayTrainDirection.left));

						} else if (_child.name.Contains ("RightRail")) {
								list_RailsMainParams.Add (DecodeRailsMainParams (_child, TrainWay.WayTrainDirection.right));
						}
				}

		}

	    PlayingSound sound;
        void OnEnable()
        {
            // Both events are static, so every enabled TrainWay reacts to every sound collider and
            // every restart.
            RailSoundCollider.OnSoundColliderEvent += RailSoundCollider_OnSoundColliderEvent;
            GameController.OnRestart += GameController_OnRestart;
        }

        void OnDisable()
        {
            RailSoundCollider.OnSoundColliderEvent -= RailSoundCollider_OnSoundColliderEvent;
            GameController.OnRestart -= GameController_OnRestart;
        }

        void GameController_OnRestart()
        {
            // Shared stop path for restarts and for a collider reporting exit; dropping the
            // reference lets the next entry start a fresh sound.
            if (sound != null && sound.IsPlaying())
            {
                sound.Stop(2f);
                sound = null;
            }
        }

        void RailSoundCollider_OnSoundColliderEvent(bool _isIncome)
        {
            if (GameController.instance && GameController.instance.currentGameState == GameController.GameState.gameGoing)
            {
                if ( ! _isIncome)
                {
                    GameController_OnRestart();
                }
                else
                {
                    // Only one crossing sound per TrainWay plays at a time; repeated entries while
                    // it plays start nothing new.
                    if (sound == null || !sound.IsPlaying())
                    {
                        sound = AudioControllerBase.Play("RailAcross").Volume(0.4f).Start();
                    }
                }
            }
        }

		private TrainWay.RailsMainParams DecodeRailsMainParams (Transform item, TrainWay.WayTrainDirection _dir)
		{
				TrainWay.RailsMainParams _pars = new TrainWay.RailsMainParams ();
                _pars.WayTrainDirection = _dir;
				foreach (Transform _child in item.GetComponentsInChildren<Transform>( true)) {
						if (_child.name == "RawHelper") {
								_pars.animRawHelper = _child.GetComponent<Animator> ();
						} else if (_child.name == "RawStartTrigger") {
								_pars.RawEventTrigger_Start = _child.GetComponent<RawEventTrigger> ();
						} else if (_child.name == "RawHideTrigger") {
								_pars.RawEventTrigger_Hide = _child.GetComponent<RawEventTrigger> ();
                        }
                        else if(_child.name.Contains("3D_Savepoint"))
                        {
                            _pars.goParticle = _child.gameObject;
                        }
				}
                // Waypoints are sorted by the number in their "(n)" name; a name that does not
                // parse gets 0.
                foreach(WayPoint _wp in item.GetComponentsInChildren<WayPoint>())
                {
                    _pars.list_WayPoints.Add(DecodeWayPointNumber(_wp));
                }
                _pars.list_WayPoints.Sort((WayPoint us1, WayPoint us2) => us1.pointNumber.CompareTo(us2.pointNumber));
				return _pars;
		}

		private WayPoint DecodeWayPointNumber (WayPoint wp)
		{
				string _nameIndexer = wp.name.Substring (wp.name.IndexOf ("(") + 1);
				_nameIndexer = _nameIndexer.Replace (")", string.Empty);
                int.TryParse(_nameIndexer, out wp.pointNumber); 
				return wp;
		}

		public void ShuffleDirection ()
		{
            if(!isFixedDirection)
            {
				// Random.Range with int arguments excludes the upper bound, so any rail set can be
				// chosen; only the chosen set's triggers stay active.
				currentRailsMainParams = list_RailsMainParams[Random.Range(0,list_RailsMainParams.Count)];
                currentWayTrainDirection = currentRailsMainParams.WayTrainDirection;
				foreach (TrainWay.RailsMainParams _pars in list_RailsMainParams) {
    				if (currentRailsMainParams == _pars) {
	    					_pars.RawEventTrigger_Hide.isActiveNow = true;
		    				_pars.RawEventTrigger_Start.isActiveNow = true;
    					} else {
						    _pars.RawEventTrigger_Hide.isActiveNow = false;
						    _pars.RawEventTrigger_Start.isActiveNow = false;
				    	}
			    }
            }
		}

		public void ShowHideRaw (bool _show)
		{
			// The animator needs a bool parameter named show; the bell sounds only when showing
			// during gameGoing.
			currentRailsMainParams.animRawHelper.SetBool ("show", _show);
			if(_show)
            {
                currentRailsMainParams.goParticle.SetActive(true);
                if (GameController.instance.currentGameState == GameController.GameState.gameGoing)
                {
                    SoundEffectsController.instance.Play("train_bell", 1);
                }
            }
			else
            {
                currentRailsMainParams.goParticle.SetActive(false);
            }
		}

    public class RailsMainParams
    {
        #region Public variables

        public TrainWay.WayTrainDirection WayTrainDirection;
        public Animator animRawHelper;
        public GameObject goParticle;

        public RawEventTrigger RawEventTrigger_Start;
        public RawEventTrigger RawEventTrigger_Hide;
        public List<WayPoint> list_WayPoints = new List<WayPoint>();
        #endregion
    }
}
