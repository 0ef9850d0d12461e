/*
 * Wraps an `AudioSource` with smoothed volume and pitch. Each array keeps the current value at
 * index 0 and its target at index 1, and `Update` eases one toward the other. `Update` also fades
 * toward the global pause volume and, for looping sounds that use distance, recomputes attenuation
 * each frame. Playback sets the clip slot, refreshes distance and random pitch, and only starts
 * when effects are switched on. All volume factors meet in `UpdateVolume`.
 */
using UnityEngine;

public class SCR_sound : MonoBehaviour {
	public AudioClip[] audioClip = new AudioClip[1];
	public float[] volMult = new float[] {1};
	public float[] vol = new float[] {1,1};
	float volSpeed = 2.1f;
	public float[] pitch = new float[] {1,1};
	public bool useDist = true;
	public bool useMultiplayerDist;
	public float distAdjust;
	float distMult = 1;
	bool updateDist;
	bool useSoundPos;
	Vector2 soundPos;
	public bool useSoundPause = true;
	float soundPauseMult = 1;
	public float randomPitch;
	int slot = 0;
	
	void Awake () {
		// Only looping, distance-aware sounds follow the listener continuously. One-shots take
		// their distance once, in `PlayClip`.
		if (audio.loop && useDist) {updateDist = true;}
	}

	void Update () {
		if (useSoundPause && soundPauseMult != SCR_soundControl.soundPauseVol) {
			soundPauseMult = Mathf.MoveTowards(soundPauseMult, SCR_soundControl.soundPauseVol , SCR_main.counterMult * SCR_soundControl.soundPauseSpeed);
			UpdateVolume();

		}

		if (vol[0] != vol[1]) {
			vol[0] = Mathf.MoveTowards(vol[0], vol[1], volSpeed * Time.deltaTime);
			UpdateVolume();
		}
		
		if (pitch[0] != pitch[1]) {
			// Pitch eases at 30% of the volume rate.
			pitch[0] =  Mathf.MoveTowards(pitch[0], pitch[1], volSpeed * Time.deltaTime * 0.3f);
			UpdatePitch();
		}

		if (updateDist && vol[0] > 0) {
			GetDistMult();
			UpdateVolume();
		}

	}

	public void Play (int clip) {
		PlayClip(clip);
	}
	
	public void PlayRandom () {
		int clip = Random.Range(0, audioClip.Length);
		PlayClip(clip);
	}

	void PlayClip (int clip) {
		if (SCR_soundControl.fxOn == 1) {
			slot = clip;
			if (useDist) {
				GetDistMult();
			}
			if (randomPitch > 0) {
				// Random pitch is written straight to the source. `UpdatePitch` overwrites it only
				// when the pitch targets differ or `SetPitch` is called.
				audio.pitch = pitch[0] + Random.Range(-randomPitch, randomPitch);
			}
			audio.clip = audioClip[slot];
			UpdateVolume();
			audio.Play();
		}
	}

	//external use to set position for sound. Needs to be passed every time before playback
	public void SetSoundPos (Vector2 _soundPos) {
		useSoundPos = true;
		soundPos = _soundPos;
	}

	void GetDistMult () {
		// Without a position from `SetSoundPos`, the object's own x and z are used.
		if (!useSoundPos) {
			soundPos = new Vector2(transform.position.x, transform.position.z);
		}
		distMult = SCR_soundControl.GetDistMult (soundPos, distAdjust, useMultiplayerDist);
	}

	public void SetPitch (float newPitch) {
		// Setting current and target together skips the easing, so the change is immediate.
		pitch = new float[] {newPitch,newPitch};
		UpdatePitch();
	}

	void UpdateVolume () {
		// `volMult` is indexed by the clip slot, so it needs an entry for every clip that is
		// played. For example, vol 0.8, volMult 0.5, distMult 1 and pause 1 give a volume of 0.4.
		audio.volume = vol[0] * volMult[slot] * distMult * soundPauseMult;
	}

	void UpdatePitch () {
		audio.pitch = pitch[0];
	}

	public void SetVolSpeed (float _volSpeed) {
		volSpeed = _volSpeed;
	}

}
