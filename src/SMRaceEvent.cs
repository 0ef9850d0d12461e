/*
 * Adds race-specific segments to the event string that MKEvent builds. Parameterless properties
 * append ":" plus their own name, methods append ":" plus their name plus ":" plus the argument
 * (Lap uses "#" instead), and each returns the same instance so calls chain. RaceType chooses one
 * of the mode segments from a global race mode.
 */
using System.Reflection;

/// <summary>
/// SMRaceEvent is can be used to log events during a Shape Dog race.
/// See MKEvent for further information.
/// </summary>
public class SMRaceEvent : MKEvent 
{
	/// <summary>
	/// Usually reached through MKEvent.Race, which passes "Race" as the first segment.
	/// </summary>
	public SMRaceEvent(string name) : base(name) {}
	
	public SMRaceEvent TiltSensitivity(string tilt) {
		// Inside an ordinary method reflection reports the plain method name, here
		// "TiltSensitivity", which holds no "get_", so StripGetterPrefix leaves it unchanged.
		var currentEventName = MethodInfo.GetCurrentMethod().Name;
		// With tilt "High" on a fresh Race event this yields "Race:TiltSensitivity:High".
		EventString += CONST_SEPARATOR + StripGetterPrefix(currentEventName) + CONST_SEPARATOR + tilt;
		return this;
	}
	
	public SMRaceEvent Retry {
		get {
			// Reflection reports "get_Retry" here, which is stripped to "Retry".
			var currentEventName = MethodInfo.GetCurrentMethod().Name;
			EventString += CONST_SEPARATOR + StripGetterPrefix(currentEventName);
			return this;
		}
	}

	public SMRaceEvent Quit {
		get {
			var currentEventName = MethodInfo.GetCurrentMethod().Name;
			EventString += CONST_SEPARATOR + StripGetterPrefix(currentEventName);
			return this;
		}
	}
	
	public SMRaceEvent TimeTrial {
		get {
			var currentEventName = MethodInfo.GetCurrentMethod().Name;
			EventString += CONST_SEPARATOR + StripGetterPrefix(currentEventName);
			return this;
		}
	}
	
	public SMRaceEvent GrandPrix {
		get {
			var currentEventName = MethodInfo.GetCurrentMethod().Name;
			EventString += CONST_SEPARATOR + StripGetterPrefix(currentEventName);
			return this;
		}
	}

	public SMRaceEvent Versus {
		get {
			var currentEventName = MethodInfo.GetCurrentMethod().Name;
			EventString += CONST_SEPARATOR + StripGetterPrefix(currentEventName);
			return this;
		}
	}

	public SMRaceEvent ControlType(string controlType) {
		var currentEventName = MethodInfo.GetCurrentMethod().Name;
		EventString += CONST_SEPARATOR + StripGetterPrefix(currentEventName) + CONST_SEPARATOR + controlType;
		return this;
	}
	
    /// <summary>
    /// The argument is appended verbatim, so any ":" inside it reads as one more separator in the
    /// resulting string.
    /// </summary>
    public SMRaceEvent CharacterSelected(string character) {
		var currentEventName = MethodInfo.GetCurrentMethod().Name;
		EventString += CONST_SEPARATOR + StripGetterPrefix(currentEventName) + CONST_SEPARATOR + character;
		return this;
	}

    public SMRaceEvent VehicleSelected(string vehicle) {
		var currentEventName = MethodInfo.GetCurrentMethod().Name;
		EventString += CONST_SEPARATOR + StripGetterPrefix(currentEventName) + CONST_SEPARATOR + vehicle;
		return this;
	}
	
	public SMRaceEvent Lap(int lap)	{
		var currentEventName = MethodInfo.GetCurrentMethod().Name;
		// No separator sits between name and number: Lap(3) appends ":Lap#3".
		EventString += CONST_SEPARATOR + StripGetterPrefix(currentEventName) + "#" + lap;
		return this;
	}

	public SMRaceEvent RocketBoostUsed {
		get {
			var currentEventName = MethodInfo.GetCurrentMethod().Name;
			EventString += CONST_SEPARATOR + StripGetterPrefix(currentEventName);
			return this;
		}
	}
	
	/// <summary>
	/// Track and TrackSelected differ only in the reflected name, producing ":Track:name" and
	/// ":TrackSelected:name" respectively.
	/// </summary>
	public SMRaceEvent Track(string trackName) {
		var currentEventName = MethodInfo.GetCurrentMethod().Name;
		EventString += CONST_SEPARATOR + StripGetterPrefix(currentEventName) + CONST_SEPARATOR + trackName;
		return this;		
	}

	public SMRaceEvent TrackSelected(string trackName) {
		var currentEventName = MethodInfo.GetCurrentMethod().Name;
		EventString += CONST_SEPARATOR + StripGetterPrefix(currentEventName) + CONST_SEPARATOR + trackName;
		return this;		
	}
	
	public SMRaceEvent FinishPlace(int finishPlace) {
		var currentEventName = MethodInfo.GetCurrentMethod().Name;
		// The int is converted by string concatenation, so FinishPlace(1) appends
		// ":FinishPlace:1".
		EventString += CONST_SEPARATOR + StripGetterPrefix(currentEventName) + CONST_SEPARATOR + finishPlace;
		return this;
	}
	
	public SMRaceEvent PowerUpPickedUp(string powerUp) {
		var currentEventName = MethodInfo.GetCurrentMethod().Name;
		EventString += CONST_SEPARATOR + StripGetterPrefix(currentEventName) + CONST_SEPARATOR + powerUp;
		return this;
	}
	
	public SMRaceEvent PlayerWasHit {
		get {
			var currentEventName = MethodInfo.GetCurrentMethod().Name;
			EventString += CONST_SEPARATOR + StripGetterPrefix(currentEventName);
			return this;
		}
	}

	public SMRaceEvent RaceType {
		get {
			// Mode 0 maps to GrandPrix, 1 to Versus and 2 to TimeTrial, and the chosen getter
			// appends its own name, not "RaceType". Any other value calls BFDebug.Assert(false)
			// and, if execution continues, returns null, so a further chained call would throw
			// NullReferenceException.
			switch( SCR_main.raceMode ) {
				case 0: return GrandPrix;
				case 1: return Versus;
				case 2: return TimeTrial;
				default: BFDebug.Assert(false); return null; 	
			}	
		}
	}
	
	public SMRaceEvent CoinPickedUp {
		get {
			var currentEventName = MethodInfo.GetCurrentMethod().Name;
			EventString += CONST_SEPARATOR + StripGetterPrefix(currentEventName);
			return this;
		}
	}
	
	public SMRaceEvent PowerUpUsed(string powerUp) {
		var currentEventName = MethodInfo.GetCurrentMethod().Name;
		EventString += CONST_SEPARATOR + StripGetterPrefix(currentEventName) + CONST_SEPARATOR + powerUp;
		return this;
	}

	public SMRaceEvent PlayerDied {
		get {
			var currentEventName = MethodInfo.GetCurrentMethod().Name;
			EventString += CONST_SEPARATOR + StripGetterPrefix(currentEventName);
			return this;
		}
	}

	/// <summary>
	/// Like the other getters, reading Paused twice on one instance appends ":Paused" twice.
	/// </summary>
	public SMRaceEvent Paused {
		get {
			var currentEventName = MethodInfo.GetCurrentMethod().Name;
			EventString += CONST_SEPARATOR + StripGetterPrefix(currentEventName);
			return this;
		}
	}
}
