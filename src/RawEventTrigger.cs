/*
 * When active, catches a train entering its trigger and tells the root TrainWay to show or hide
 * its raw according to the show flag. It may also start a random voice line. A three-second
 * debounce ignores any further entries.
 */
using UnityEngine;

public class RawEventTrigger : MonoBehaviour
{
	public bool isActiveNow;
	public bool show;

	static int phraseCounter;

	bool isTrainCatched;



	private void OnEnable()
	{
		GameController.OnRestart += GameController_OnRestart;
	}

	private void OnDisable()
	{
		GameController.OnRestart -= GameController_OnRestart;
	}

	void GameController_OnRestart()
	{
		phraseCounter = 0;
	}


	private void OnTriggerEnter(Collider other)
	{
		if (isActiveNow && other.transform.GetComponent<TrainController>() && !isTrainCatched)
		{
			isTrainCatched = true;
			// Calls ResetDelay by name after three seconds to reopen the trigger.
			Invoke("ResetDelay", 3);

			transform.root.GetComponent<TrainWay>().ShowHideRaw(show);
			phraseCounter++;

			if (GameController.instance.currentGameState == GameController.GameState.gameGoing  && !SoundEffectsController.instance.isTalkingNow && show)
				SoundEffectsController.instance.TalkQueueRandom(new string[] { "n-14", "n-15", "n-16", "n-17" });
        }
	}

	void ResetDelay()
	{
		isTrainCatched = false;
	}
}
