/*
 * Awake loads the game's shared audio into static fields that other scripts read, so those reads
 * need this Awake to have run first.
 */
using UnityEngine;

public class Sounds : MonoBehaviour
{
    public static AudioSource MainTheme;
    public static AudioClip[] MissionSpawnSounds;
    public static AudioClip GameOver;
    public static AudioClip Moar;
    public static AudioClip Failure;

    void Awake()
    {
        MainTheme = transform.Find("MainTheme").GetComponent<AudioSource>();

        // Loads Sounds/Alarm1 to Sounds/Alarm6; the counter starts at 1 for the names and is
        // shifted to 0-based slots.
        MissionSpawnSounds = new AudioClip[6];
        for (var i = 1; i <= MissionSpawnSounds.Length; i++)
        {
            MissionSpawnSounds[i - 1] = Resources.Load<AudioClip>("Sounds/Alarm" + i);
        }

        GameOver = Resources.Load<AudioClip>("Sounds/GameOver");
        Moar = Resources.Load<AudioClip>("Sounds/ONEMOARTIME2");
        Failure = Resources.Load<AudioClip>("Sounds/ShipTakesDamage");

    }

    public static AudioClip GetRandomMissionSpawnSound()
    {
        // Integer Random.Range excludes its upper bound, so the index is 0 to 5.
        var i = UnityEngine.Random.Range(0, MissionSpawnSounds.Length);
        return MissionSpawnSounds[i];
    }

    // Update is called once per frame
    void Update()
    {

    }
}
