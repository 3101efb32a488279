/*
 * Plays voice lines one after another. Callers add clip names to list_TalkQueue, and DoTalk starts
 * a line. When that line's SoundTrack is destroyed, soundDestroyEvent removes its entry and starts
 * the next one, until the queue is empty and isTalkingNow drops back to false. Static events
 * announce each line's start and finish.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Talker : MonoBehaviour 
{
    public delegate void TalkEvent();

    public static event TalkEvent OnTalkStarted;
    public static event TalkEvent OnTalkFinished;

    private class TalkParams{
        public string targetName;
        public SoundTrack track = null;
    }

    List<TalkParams> list_TalkQueue = new List<TalkParams>();

    public bool isTalkingNow;


    public void StopTalkingAndClearQueue()
    {
        foreach (TalkParams item in list_TalkQueue)
        {
            if(item.track != null)
            {
                item.track.AudioSrc.Stop();
            }
        }

        list_TalkQueue.Clear();
    }

    public void TalkQueue(string[] _name)
    {
        foreach (string _str in _name)
        {
            TalkQueue(_str);
        }
    }

    /// <summary>
    /// The line is added to the queue; when idle it becomes entry 0 and plays at once, and it is
    /// removed when its track ends.
    /// </summary>
    public void TalkQueue(string _name)
    {
        TalkParams _tp = new TalkParams();
        _tp.targetName = _name;
        list_TalkQueue.Add(_tp);
        if (!isTalkingNow)
        {
            isTalkingNow = true;
            DoTalk(_tp);   
        }
    }
    /// <summary>
    /// Picks one name from a shuffled index order and takes the second pick when the first equals
    /// the previous choice, so with two or more names the same phrase never comes twice in a row.
    /// Example: names {a, b, c}, last b, order [1, 2, 0] gives c.
    /// </summary>
    public void TalkQueueRandom(params string[] _name)
    {
        if (_name.Length > 1)
        {
            System.Random rnd = new System.Random();
            int[] randomArray = Enumerable.Range(0, _name.Length).OrderBy(n => rnd.Next()).ToArray();
            if (lastRandomPhrase == _name[randomArray[0]])
            {
                lastRandomPhrase = _name[randomArray[1]];
            }
            else
            {
                lastRandomPhrase = _name[randomArray[0]];
            }
        }
        else
        {
            lastRandomPhrase = _name[0];
        }

        TalkParams _tp = new TalkParams();
        _tp.targetName = lastRandomPhrase;
        list_TalkQueue.Add(_tp);
        if (!isTalkingNow)
        {
            isTalkingNow = true;
            DoTalk(_tp);   
        }
    }

    private string lastRandomPhrase;

    private void DoTalk(TalkParams _tp)
    {
        // Spaces are stripped from the stored name before lookup, so "Hello There" looks up
        // "HelloThere".
        _tp.targetName = _tp.targetName.Replace(" ", string.Empty);
        AudioClip _clip = SoundEffectsController.SelectSingle(_tp.targetName);

        if (StaticParams.isSound && _clip)
        {
            SoundTrack _t = SoundTrack.PlaySound(_clip, 1f, 1f, 0f, 0f);
            // destroy_action is what advances the queue once the clip is done.
            _t.destroy_action += soundDestroyEvent;

            _tp.track = _t;
        }

        if (OnTalkStarted != null)
        {
            OnTalkStarted();
        }

        // With sound off or the clip missing nothing plays, so the line ends at once.
        if (_tp.track == null)
        {
            // If every queued clip is missing, this recursion drains the whole queue inside the
            // original call, raising a start and a finish event for each line.
            soundDestroyEvent(null, true, 0f, null);
        }
    }

    /// <summary>
    /// Entries are matched by track reference and only the first match is removed. The next line is
    /// started, raising OnTalkStarted, before OnTalkFinished is raised for the line that ended.
    /// </summary>
    private void soundDestroyEvent(SoundTrack track, bool atEndOfSound, float offset, AudioClip _clip)
    {
        foreach (TalkParams _tt in list_TalkQueue)
        {
            if(_tt.track == track)
            {
                list_TalkQueue.Remove(_tt);
                break;
            }
        }

        if (list_TalkQueue.Count > 0)
        {
            DoTalk(list_TalkQueue[0]);
        }
        else
        {
            isTalkingNow = false;
        }

        if (OnTalkFinished != null)
        {
            OnTalkFinished();
        }
    }

}
