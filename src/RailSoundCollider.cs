/*
 * Tracks the trains inside this trigger and raises the shared static OnSoundColliderEvent. It
 * sends true on every train entry and sends false only when the last tracked train leaves.
 */
using System.Collections.Generic;
using UnityEngine;

public class RailSoundCollider : MonoBehaviour
{
	List<TrainController> list_AllTrainsAcrossing = new List<TrainController>();

	public delegate void SoundEvent(bool isIncome);
	public static event SoundEvent OnSoundColliderEvent;

	private void OnTriggerEnter(Collider other)
	{
		if (other.GetComponent<TrainController>())
		{
			list_AllTrainsAcrossing.Add(other.GetComponent<TrainController>());
			if (OnSoundColliderEvent != null)
				OnSoundColliderEvent(true);
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.GetComponent<TrainController>())
		{
			list_AllTrainsAcrossing.Remove(other.GetComponent<TrainController>());
			// The list belongs to each instance but the event is static, so listeners cannot tell
			// which collider raised it.
			if (list_AllTrainsAcrossing.Count == 0)
				if (OnSoundColliderEvent != null)
					OnSoundColliderEvent(false);
		}
	}
}
