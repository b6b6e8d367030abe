/*
 * Keeps one music object alive across scene loads and cross-fades between the AudioSources in
 * soundTrack. StartTrack fades out whichever other track is playing and fades in the requested
 * one. Update drives the fades through startFlag and stopFlag, so one fade-in and one fade-out can
 * run at a time. Start records each source's initial volume as its fade-in target.
 */
using UnityEngine; 
using System.Collections.Generic;

public class MusicControllerScript : MonoBehaviour {

    public int trackNum;
    public List<AudioSource> soundTrack;
    public float startStopTime=2f;

    /// <summary>
    /// The field is static, so it survives scene loads and records that an instance already exists.
    /// </summary>
    private static bool created = false;

    private int activeTrack;
    private float stopVolume;
    private bool startFlag;
    private bool stopFlag;
    private int stopTrackNum;
    private List<float> internalVolume;


    public void StartTrack(int tNum)
    {
        // PlayingNow looks for another playing track; if there is none, the requested track starts
        // unless it is already current and still playing.
        int currentTrack = PlayingNow(tNum);
        if (currentTrack == -1)
        {
            if (trackNum != tNum)
            {
                trackNum = tNum;
                SmoothStart(tNum);
            } else if (!soundTrack[tNum].isPlaying)
            {
                trackNum = tNum;
                SmoothStart(tNum);
            }

        }
        else
        {
            // Example: with track 0 playing, StartTrack(1) fades track 0 out from its current
            // volume and fades track 1 in from silence, each over startStopTime.
            SmoothStop(currentTrack);
            SmoothStart(tNum);
        }
    }

    public void StopTrack(int tNum)
    {
        SmoothStop(tNum);
    }

    /// <summary>
    /// Stops every source at once without a fade and cancels both pending fades.
    /// </summary>
    public void StopAll()
    {
        foreach (AudioSource a in soundTrack)
        {
            a.Stop();
            startFlag = false;
            stopFlag = false;
        }
    }


	void Start () 
    {
        activeTrack = 0;
        internalVolume = new List<float>();
        foreach (AudioSource track in soundTrack)
        {
            internalVolume.Add(track.volume);
        }
	}

    private int PlayingNow(int newTrackNum)
    {
        for (int i = 0; i < soundTrack.Count; i++)
        {
            if(soundTrack[i].isPlaying && i!=newTrackNum) return i;
        }
        return -1;
    }

    private void SmoothStart(int tNum)
    {
        // Cancels a pending fade-out of the same track, so the fade-out does not stop the track
        // now being faded in.
        if (tNum == stopTrackNum && stopFlag) stopFlag = false;

        trackNum = tNum;
        soundTrack[trackNum].volume = 0f;
        soundTrack[trackNum].Play();
        startFlag = true;
    }

    private void SmoothStop(int tNum)
    {
        // Likewise cancels a pending fade-in of the track now being faded out.
        if (tNum == trackNum && startFlag) startFlag = false;

        stopTrackNum=tNum;
        stopVolume = soundTrack[tNum].volume;
        stopFlag = true;
    }

	// Update is called once per frame
	void Update () 
    {

        if (startFlag && (soundTrack[trackNum].volume < internalVolume[trackNum]))
        {
            // Example: a target volume of 0.8 with startStopTime 2 rises by 0.4 per second and
            // reaches 0.8 after 2 s.
            soundTrack[trackNum].volume += (internalVolume[trackNum] / startStopTime)*Time.deltaTime;

            if (soundTrack[trackNum].volume >= internalVolume[trackNum])
            {
                startFlag = false;
            }
        }

        if (stopFlag && (soundTrack[stopTrackNum].volume > 0f))
        {
            soundTrack[stopTrackNum].volume -= (stopVolume / startStopTime) * Time.deltaTime;

            // The track is stopped once its volume drops below 0.1, so the last part of the fade
            // is cut off instead of reaching zero.
            if (soundTrack[stopTrackNum].volume < 0.1)
            {
                stopFlag = false;
                soundTrack[stopTrackNum].Stop();
            }
        }
        
        
        
        
	}

    void Awake()
    {
        
        // The first instance persists; a copy arriving with a later scene load destroys its whole
        // GameObject.
        if (!created)
        {
            DontDestroyOnLoad(this);
            created = true;
        }
        else
        {
            Destroy(this.gameObject);
        }

    }
}
