/*
 * Runs one mission slot on the ship. Each anchor waits a random 3 to 13 seconds, picks a mission
 * name from availableMissions, instantiates that prefab from Resources as its child, passes itself
 * to the mission's Init and lights the linked damage zone. Success or Failure moves the ship on
 * the Progression track, ends the shine, hides the arrow and starts the wait again, so each anchor
 * cycles through WaitForSpawn, Spawn and an outcome.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MissionAnchors : MonoBehaviour
{
    public List<string> availableMissions = new List<string>();
    GameObject damageZone;
    Progression progression;
    AudioSource spawnSound;
    Arrow arrow;

    void Awake()
    {
        // Progression is the child named Progression of the anchor's grandparent, so the anchor
        // must sit two levels below that object, or Awake throws.
        progression = transform.parent.parent.Find("Progression").GetComponent<Progression>();
        // Pairs the anchor with a damage sprite by the text after its first underscore: an anchor
        // named Anchor_3 uses Spaceship/Damages/EpicSpaceshipFail_3. A name with no underscore
        // throws on the index.
        var name = "EpicSpaceshipFail_" + (this.name.Split('_')[1]);
        damageZone = GameObject.Find("Spaceship/Damages/" + name);
        spawnSound = GetComponent<AudioSource>();
        arrow = transform.Find("Arrow").GetComponent<Arrow>();
    }
    // Use this for initialization
    void Start()
    {
        WaitForSpawn();
    }

    public void WaitForSpawn()
    {
        // The tween works only as a timer: its updater is empty and its done callback spawns.
        // ProgressionFloat stops without calling done once the game is over, so this also ends the
        // anchor's cycle at game over.
        new ProgressionFloat(0f, 1f, UnityEngine.Random.Range(3f, 13f), (x) =>
        {

        }, () =>
        {
            Spawn();
        });
    }
    void Spawn()
    {
        // While the title screen is up, the spawn is put off by another full random wait instead
        // of being dropped.
        if (TitleScreen.Screen.IsShown)
        {
            WaitForSpawn();
            return;
        }

        // An anchor whose missions all need a missing gamepad or webcam waits again rather than
        // re-rolling for ever.
        if (!availableMissions.Exists(m => (m != "MissionStick" || Devices.gamepadDetected) && (m != "MissionHideCam" || Devices.webcam.isPlaying)))
        {
            // An empty availableMissions list also fails this check, so such an anchor only keeps
            // waiting.
            WaitForSpawn();
            return;
        }

        // Rolls again until a case sets spawned to true. The check above ensures at least one
        // listed mission has its device, so the loop ends once the roll lands on such a mission.
        var spawned = false;
        while (!spawned)
        {
            spawned = true;
            // Integer Random.Range excludes its upper bound, so k runs from 0 to Count - 1.
            var k = UnityEngine.Random.Range(0, availableMissions.Count);
            GameObject go;
            // Each case starts the damage shine, loads Prefabs/Missions/<name> under this anchor,
            // passes this anchor and its arguments to the mission component's Init, and slides the
            // panel in. The cases differ only in component type and arguments.
            switch (availableMissions[k])
            {
                case "MissionButtonMashing":
                    damageZone.GetComponent<DamageDisplay>().startShine();
                    go = Instantiate(Resources.Load("Prefabs/Missions/" + availableMissions[k]), transform) as GameObject;
                    // Both button mashing and screwing use MissionButtonMashing, with one of two
                    // key pairs picked at random.
                    var mashingPatterns = new string[] { "hj", "xy" };
                    var mashingIndex = UnityEngine.Random.Range(0, mashingPatterns.Length);
                    go.GetComponent<MissionButtonMashing>().Init(this, mashingPatterns[mashingIndex], 12, 0f);
                    go.GetComponent<Panel>().Init(Panel.SpawnTypeEnum.SlideDownAndFadeIn);
                    break;
                case "MissionVissezDroite":
                    damageZone.GetComponent<DamageDisplay>().startShine();
                    go = Instantiate(Resources.Load("Prefabs/Missions/" + availableMissions[k]), transform) as GameObject;
                    var screwPatterns = new string[] { "hj", "xy" };
                    var screwIndex = UnityEngine.Random.Range(0, screwPatterns.Length);
                    go.GetComponent<MissionButtonMashing>().Init(this, screwPatterns[screwIndex], 12, 0f);
                    go.GetComponent<Panel>().Init(Panel.SpawnTypeEnum.SlideDownAndFadeIn);
                    break;
                case "MissionCheckup":
                    damageZone.GetComponent<DamageDisplay>().startShine();
                    go = Instantiate(Resources.Load("Prefabs/Missions/" + availableMissions[k]), transform) as GameObject;
                    var password = string.Empty;
                    // Builds a numeric code of 4 to 9 digits, because the bound 10 is excluded.
                    // Each digit is an int from 0 to 9 appended as text, so leading zeros stay, as
                    // in 0719.
                    var n = UnityEngine.Random.Range(4, 10);

                    for (var i = 0; i < n; i++)
                    {
                        password += UnityEngine.Random.Range(0, 10);
                    }
                    go.GetComponent<MissionEntrerCode>().Init(this, password, 12, 0f);
                    go.GetComponent<Panel>().Init(Panel.SpawnTypeEnum.SlideDownAndFadeIn);
                    break;
                case "MissionVirus":
                    damageZone.GetComponent<DamageDisplay>().startShine();
                    go = Instantiate(Resources.Load("Prefabs/Missions/" + availableMissions[k]), transform) as GameObject;
                    go.GetComponent<MissionEntrerCode>().Init(this, "1234567890", 12, 0f);
                    go.GetComponent<Panel>().Init(Panel.SpawnTypeEnum.SlideDownAndFadeIn);
                    break;
                case "MissionWEF":
                    damageZone.GetComponent<DamageDisplay>().startShine();
                    go = Instantiate(Resources.Load("Prefabs/Missions/" + availableMissions[k]), transform) as GameObject;
                    go.GetComponent<MissionEntrerCode>().Init(this, "321", 12, 0f);
                    go.GetComponent<Panel>().Init(Panel.SpawnTypeEnum.SlideDownAndFadeIn);
                    break;
                case "MissionDecrypte1":
                    damageZone.GetComponent<DamageDisplay>().startShine();
                    go = Instantiate(Resources.Load("Prefabs/Missions/" + availableMissions[k]), transform) as GameObject;
                    go.GetComponent<MissionCodeCache>().Init(this, "k", 12, 0f);
                    go.GetComponent<Panel>().Init(Panel.SpawnTypeEnum.SlideDownAndFadeIn);
                    break;
                case "MissionDecrypte2":
                    damageZone.GetComponent<DamageDisplay>().startShine();
                    go = Instantiate(Resources.Load("Prefabs/Missions/" + availableMissions[k]), transform) as GameObject;
                    go.GetComponent<MissionCodeCache>().Init(this, "n", 12, 0f);
                    go.GetComponent<Panel>().Init(Panel.SpawnTypeEnum.SlideDownAndFadeIn);
                    break;
                case "MissionManqueAir":
                    damageZone.GetComponent<DamageDisplay>().startShine();
                    go = Instantiate(Resources.Load("Prefabs/Missions/" + availableMissions[k]), transform) as GameObject;
                    go.GetComponent<MissionButtonMashing>().Init(this, "a", 12, 0f);
                    go.GetComponent<Panel>().Init(Panel.SpawnTypeEnum.SlideDownAndFadeIn);
                    break;
                case "MissionOil":
                    damageZone.GetComponent<DamageDisplay>().startShine();
                    go = Instantiate(Resources.Load("Prefabs/Missions/" + availableMissions[k]), transform) as GameObject;
                    go.GetComponent<MissionOil>().Init(this, 12, 0f);
                    go.GetComponent<Panel>().Init(Panel.SpawnTypeEnum.SlideDownAndFadeIn);
                    break;
                case "MissionPriseElec":
                    damageZone.GetComponent<DamageDisplay>().startShine();
                    go = Instantiate(Resources.Load("Prefabs/Missions/" + availableMissions[k]), transform) as GameObject;
                    go.GetComponent<MissionDnD>().Init(this, 12, 0f, "Prefabs/DnDContainer", "Panel/Branche_Prise", "Panel/Branche_Plug");
                    go.GetComponent<Panel>().Init(Panel.SpawnTypeEnum.SlideDownAndFadeIn);
                    break;
                case "MissionStick":
                    // Without a gamepad, the break only leaves the switch. spawned stays false, so
                    // the while loop rolls another mission.
                    if (!Devices.gamepadDetected)
                    {
                        spawned = false;
                        break;
                    }
                    damageZone.GetComponent<DamageDisplay>().startShine();
                    go = Instantiate(Resources.Load("Prefabs/Missions/" + availableMissions[k]), transform) as GameObject;
                    go.GetComponent<MissionStick>().Init(this, 12, 0f);
                    go.GetComponent<Panel>().Init(Panel.SpawnTypeEnum.SlideDownAndFadeIn);
                    break;
                case "MissionHideCam":
                    // The same re-roll happens when the webcam is not playing.
                    if (!Devices.webcam.isPlaying)
                    {
                        spawned = false;
                        break;
                    }
                    damageZone.GetComponent<DamageDisplay>().startShine();
                    go = Instantiate(Resources.Load("Prefabs/Missions/" + availableMissions[k]), transform) as GameObject;
                    go.GetComponent<MissionHideCam>().Init(this, 8, 1f);
                    go.GetComponent<Panel>().Init(Panel.SpawnTypeEnum.SlideDownAndFadeIn);
                    break;
            }
        }

        // Picks one alarm clip at random and plays it three times in a row.
        StartCoroutine(PlayAudio(3, Sounds.GetRandomMissionSpawnSound()));
        arrow.Show();
    }

    /// <summary>
    /// Both outcomes end the shine and hide the arrow before WaitForSpawn, so the next mission
    /// comes only after another random wait of 3 to 13 seconds.
    /// </summary>
    public void Success()
    {
        progression.MoveShipForwards();
        damageZone.GetComponent<DamageDisplay>().endShine();
        arrow.Hide();
        WaitForSpawn();
    }

    /// <summary>
    /// Failure adds a camera shake and the damage sound to the same reset, and moves the ship
    /// backwards instead of forwards.
    /// </summary>
    public void Failure()
    {
        Camera.main.GetComponent<CameraController>().Shake();
        spawnSound.PlayOneShot(Sounds.Failure);
        progression.MoveShipBackwards();
        damageZone.GetComponent<DamageDisplay>().endShine();
        arrow.Hide();
        WaitForSpawn();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Waits each clip's length between plays so the repeats follow one another rather than
    /// overlap; a 2-second clip played 3 times lasts about 6 seconds.
    /// </summary>
    IEnumerator PlayAudio(int times, AudioClip sound)
    {
        var i = 0;
        while (i < times)
        {
            spawnSound.PlayOneShot(sound);
            yield return new WaitForSeconds(sound.length);
            i++;
        }
    }
}
