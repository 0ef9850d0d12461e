/*
 * Holds the game's global sound state in statics. This covers the effect and music toggles, the
 * pause volume that each sound fades toward, the listener targets for distance attenuation and the
 * current music object. `StartUp` loads the shared effect prefabs and creates the menu sound stack
 * under this object. `InitiateStage` must supply the targets before `GetDistMult` is called. Music
 * changes go through `PlayMusic`, which fades out the old track and instantiates the new one.
 * `musicStr` stops the same track from restarting.
 */
using UnityEngine;

public class SCR_soundControl : MonoBehaviour
{
    public static int fxOn = 1;
    public static int musOn = 1;
    public static float soundPauseVol = 1;
    public static float soundPauseSpeed = 0;

    static Transform[] target;
    /// <summary>
    /// The first value is the distance up to which volume stays full. The second is the further
    /// span over which it falls to zero.
    /// </summary>
    static float[] range = new[] { 1.65f, 63.0f };
    static float rangeMult;
    /// <summary>
    /// Scales multiplayer volume by target count, indexed by count minus one, so it covers one to
    /// four targets.
    /// </summary>
    static float[] volMult = new[] { 1f, 0.85f, 0.7f, 0.55f };
    static float distMult;
    static SCR_music music;
    static string musicStr = "";

    public static GameObject SND_bash;
    public static GameObject SND_land;
    public static GameObject SND_impact;
    public static GameObject SND_jump;
    public static GameObject SND_item;
    public static GameObject SND_chime;
    public static GameObject SND_launchItem;
    public static GameObject SND_splash;
    public static GameObject SND_countDown;
    public static GameObject SND_bashVehicle;
    public static GameObject[] SND_engine;
    static SCR_soundStack SND_menu;

    public void StartUp()
    {
        int i;
        // Cached reciprocal of the fade span, used in `GetDistMult`.
        rangeMult = (1f / range[1]);

        //Load sound objects
        string soundFilePath = "Objects/Sound/SND_";

        SND_bash = Resources.Load(soundFilePath + "bash", typeof(GameObject)) as GameObject;
        SND_land = Resources.Load(soundFilePath + "land", typeof(GameObject)) as GameObject;
        SND_impact = Resources.Load(soundFilePath + "impact", typeof(GameObject)) as GameObject;
        SND_jump = Resources.Load(soundFilePath + "jump", typeof(GameObject)) as GameObject;
        SND_item = Resources.Load(soundFilePath + "item", typeof(GameObject)) as GameObject;
        SND_chime = Resources.Load(soundFilePath + "chime", typeof(GameObject)) as GameObject;
        SND_launchItem = Resources.Load(soundFilePath + "launchItem", typeof(GameObject)) as GameObject;
        SND_splash = Resources.Load(soundFilePath + "splash", typeof(GameObject)) as GameObject;
        SND_countDown = Resources.Load(soundFilePath + "countDown", typeof(GameObject)) as GameObject;
        SND_bashVehicle = Resources.Load(soundFilePath + "bashVehicle", typeof(GameObject)) as GameObject;

        SND_engine = new GameObject[2];
        var engineNames = new[] { "engineIdle", "engine" };
        for (i = 0; i < 2; i++)
        {
            SND_engine[i] = Resources.Load(soundFilePath + engineNames[i], typeof(GameObject)) as GameObject;
        }

        var menu = Object.Instantiate(Resources.Load(soundFilePath + "menu", typeof(GameObject)), Vector3.zero,
                                      Quaternion.identity) as GameObject;
        // Parented under this controller so the menu sounds share its transform hierarchy.
        menu.transform.parent = transform;
        SND_menu = menu.GetComponent<SCR_soundStack>();
    }

    public static void InitiateStage(Transform[] _target)
    {
        target = _target;
    }

    public static float GetDistMult(Vector2 soundPos, float distAdjust, bool useMultiplayerDist)
    {
        int i;
        var dist = new float[target.Length];
        for (i = 0; i < target.Length; i++)
        {
            dist[i] = Vector2.Distance(soundPos, new Vector2(target[i].transform.position.x, target[i].transform.position.z));
            // Gives 1 minus (distance minus range[0] plus distAdjust) divided by range[1]. For
            // example, distance 33.15 with adjust 0 gives 1 − 31.5/63 = 0.5, and the clamp keeps
            // results in 0 to 1.
            dist[i] = ((dist[i] - range[0] + distAdjust) * -1 + range[1]) * rangeMult;
            dist[i] = Mathf.Clamp(dist[i], 0, 1);
        }

        // With one target its value is used as is. With several, the loudest (nearest) target wins
        // and may be scaled by count; for example, two targets with loudest 0.8 give 0.8 × 0.85 =
        // 0.68.
        if (dist.Length == 1)
        {
            distMult = dist[0];
        }
        else
        {
            float loudest = 0;
            for (i = 0; i < dist.Length; i++)
            {
                if (dist[i] > loudest)
                {
                    loudest = dist[i];
                }
            }

            distMult = loudest;
            if (useMultiplayerDist)
            {
                distMult *= volMult[dist.Length - 1];
            }
        }

        return distMult;
    }

    public static void ChangeSoundSetting(int com)
    {
        if (com == 0)
        {
            fxOn++;
            // Flips the setting between 0 and 1.
            if (fxOn == 2)
            {
                fxOn = 0;
            }
        }
        if (com == 1)
        {
            musOn++;
            if (musOn == 2)
            {
                musOn = 0;
            }
            if (musOn == 0)
            {
                FadeOutMusic(0);
                // Clearing the name lets a later `PlayMusic` start any track, even the one that
                // just stopped.
                musicStr = "";
            }
            else
            {
                // Cleared first so `PlayMusic` does not skip "menu" when it was the last name
                // played.
                musicStr = "";
                PlayMusic("menu");
            }
        }

        // Preferences are saved after every toggle.
        MKSingleton<MKPlayerPreferences>.Instance.Save();
    }

    public static void SetSoundPauseSpeed(int com)
    {
        if (com == 0)
        {
            // Sets the per-step rate at which each `SCR_sound` moves toward `soundPauseVol`; that
            // step is also multiplied by `SCR_main.counterMult`.
            soundPauseSpeed = 0.2f;
        }
        else
        {
            soundPauseSpeed = 0.085f;
        }
    }

    public static void PlayMenuSound(int com)
    {
        SND_menu.Play(com);
    }

    public static void PlayMusic(string musName)
    {
        if (musName != musicStr)
        {
            musicStr = musName;
            if (music)
            {
                // The old track is told to fade at speed 0 before the new one is instantiated.
                music.FadeOut(0);
            }
            var musicObj = Object.Instantiate(Resources.Load("Objects/Sound/Music/MUS_" + musName, typeof(GameObject)), Vector3.zero,
                         Quaternion.identity) as GameObject;
            music = musicObj.GetComponent<SCR_music>();
        }
    }

    public static void FadeOutMusic(int fadeSpeed)
    {
        if (music)
        {
            // The name is cleared only when a track exists, so with no music the last name is
            // kept.
            musicStr = "";
            music.FadeOut(fadeSpeed);
        }
    }

    public static void Paused(bool com)
    {
        if (music)
        {
            music.Paused(com);
        }
    }
}
