using UnityEngine;

/// <summary>
/// Round-robins plays across child SCR_sound objects so a new play does not cut off one still
/// sounding.
/// </summary>
public class SCR_soundStack : MonoBehaviour
{

    [HideInInspector]
    public int slot;
    [HideInInspector]
    public SCR_sound[] sound;

    void Awake()
    {
        var childSounds = GetComponentsInChildren(typeof(SCR_sound));
        sound = new SCR_sound[childSounds.Length];
        for (int i = 0; i < childSounds.Length; i++)
        {
            sound[i] = (SCR_sound)childSounds[i];
        }
    }

    //external use to set position for sound. Needs to be passed every time before playback
    public void SetSoundPos(Vector2 soundPos)
    {
        sound[slot].SetSoundPos(soundPos);
    }

    public void Play(int clip)
    {
        sound[slot].Play(clip);
        // Advances after each play and wraps to the first child.
        slot++;
        if (slot == sound.Length)
        {
            slot = 0;
        }
    }
}
