/*
 * Drives shared scene audio from two statues' scripts. Wind sound effects play while the wind's
 * normalized strength is at least 0.5. Day and night music are cross-faded by the light manager's
 * time of day, and cricket objects are enabled only when that time is negative. Every object is
 * found by name or tag in Start, so all of them must exist by then.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour 
{
    public float startPlayingNightSounds;
    public GameObject windStatue;

    Wind windScript;
    LightMapManager lightMapManagerScript;

    GameObject[] windSoundEffects;
    GameObject[] cricketSoundEffects;
	
    GameObject[] dayMusic;
    GameObject[] nightMusic;

	void Start () 
    {
        windScript = GameObject.Find("WindPigStatue").GetComponent<Wind>();
        lightMapManagerScript = GameObject.Find("TutorialPigStatue").GetComponent<LightMapManager>();

        windSoundEffects = GameObject.FindGameObjectsWithTag("WindSoundEffect");
        cricketSoundEffects = GameObject.FindGameObjectsWithTag("CricketSoundEffect");
        dayMusic = GameObject.FindGameObjectsWithTag("DayMusic");
        nightMusic = GameObject.FindGameObjectsWithTag("NightMusic");
	}

    void Update() 
    {
        updateWind();
        updateLight();
        updateDayAndNight();
    }

    private void updateWind()
    {
        if (windScript.getStrength() >= .5)
        {
            // Only the first wind source's state is checked, and the whole group is then started
            // or stopped together, so the tagged array must hold at least one object.
            if (!windSoundEffects[0].GetComponent<AudioSource>().isPlaying)
            {
                for (int i = 0; i < windSoundEffects.Length; i++)
                {
                    windSoundEffects[i].GetComponent<AudioSource>().Play();
                }
            }
        }
        else
        {
            if (windSoundEffects[0].GetComponent<AudioSource>().isPlaying)
            {
                for (int i = 0; i < windSoundEffects.Length; i++)
                {
                    windSoundEffects[i].GetComponent<AudioSource>().Stop();
                }
            }
        }
    }

    private void updateLight()
    {

    }

    private void updateDayAndNight()
    {
        float timeOfDay = lightMapManagerScript.getTimeOfDay();
        // Time of day maps linearly to the day volume: 0 gives 0.5 and 1 gives 1, and the night
        // volume is the remainder.
        float maxSong = (timeOfDay + 1) / 2; 

        // Day music follows maxSong and night music the rest, so -0.5 gives day 0.25 and night 0.75.
        if (timeOfDay >= 0)
        {
            // Both branches set the volumes the same way and differ only in the crickets. Each day
            // music object is paired with the night music object at the same index, so the night
            // array must be at least as long as the day array.
            for (int i = 0; i < dayMusic.Length; i++)
            {
                dayMusic[i].GetComponent<AudioSource>().volume = maxSong;
                nightMusic[i].GetComponent<AudioSource>().volume = 1-maxSong;
            }
            for (int i = 0; i < cricketSoundEffects.Length; i++)
            {
                cricketSoundEffects[i].SetActiveRecursively(false);
            }
        }
        else
        {
            for (int i = 0; i < dayMusic.Length; i++)
            {
                dayMusic[i].GetComponent<AudioSource>().volume = maxSong;
                nightMusic[i].GetComponent<AudioSource>().volume = 1 - maxSong;
            }
            for (int i = 0; i < cricketSoundEffects.Length; i++)
            {
                cricketSoundEffects[i].SetActiveRecursively(true);
            }
        }
    }
}
