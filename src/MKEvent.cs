/*
 * Builds colon-separated analytics event strings by chaining calls on one mutable instance, then
 * sends them through GA.API.Design.NewEvent. A static category property creates a fresh instance
 * holding only the category name. Each later getter or method appends a separator and its own
 * reflected name to EventString and returns the same instance, so segments appear in call order.
 */
using UnityEngine;
using System;
using System.Reflection;

/// <summary>
/// MKEvent is the base class for event generation. Starting an event generates a string with the format 'EventName:Property:Value'.
/// 
/// Usage:
/// 	MKEvent.Race.TimeTrial.Started;
/// 
/// Produces:
/// 	"Race:TimeTrial:Started"
/// 
/// Usage:
/// 	MKEvent.Race.Lap(2).FinishPlace(1);
/// 
/// Produces:
/// 	"Race:Lap#2:FinishPlace:1"
/// </summary>
public class MKEvent {
	/// <summary>
	/// Property getters compile to methods named "get_" plus the property name, and that is the
	/// name reflection reports inside a getter.
	/// </summary>
	private const string CONST_CSHARP_GETTER_PREFIX = "get_";
	private const string CONST_RACE_EVENT_CATEGORY = "Race";
	private const string CONST_TUTORIAL_EVENT_CATEGORY = "Tutorial";
	private const string CONST_STORE_EVENT_CATEGORY = "Store";
	private const string CONST_SETTINGS_EVENT_CATEGORY = "Settings";
	private const string CONST_TRACK_BEACON_EVENT = "Track Beacon";
	protected const string CONST_SEPARATOR = ":";
	
	public MKEvent(string name) {
		EventString = name;
	}
	
	protected string EventString { get; set; }
	protected string Event() {	return EventString;	}
	
	/// <summary>
	/// Removes the first "get_" found anywhere in the name, not only at the start; e.g.
	/// "get_Finished" gives index 0, so Remove(0, 4) yields "Finished", while "Lap" gives -1 and is
	/// returned unchanged.
	/// </summary>
	protected string StripGetterPrefix(string theProperty) {
		var index =  theProperty.IndexOf(CONST_CSHARP_GETTER_PREFIX);
		string strippedString = (index < 0) ? theProperty : theProperty.Remove(index, CONST_CSHARP_GETTER_PREFIX.Length);
		return strippedString;
	}
	
	///////////////////////////////////
	//
	// Event Category List
	//
	///////////////////////////////////

	public static SMRaceEvent Race { get { return new SMRaceEvent(CONST_RACE_EVENT_CATEGORY);	} }
	/// <summary>
	/// Each access returns a new instance, so separate chains never share accumulated segments.
	/// </summary>
	public static SMTutorialEvent Tutorial { get { return new SMTutorialEvent(CONST_TUTORIAL_EVENT_CATEGORY); } }
	public static SMStoreEvent Store { get { return new SMStoreEvent(CONST_STORE_EVENT_CATEGORY); } }
	public static SMSettingsEvent Settings { get { return new SMSettingsEvent(CONST_SETTINGS_EVENT_CATEGORY); } }
	/// <summary>
	/// Constructed as SMSettingsEvent but typed as MKEvent, so callers see only the common members
	/// such as Started and Finished.
	/// </summary>
	public static MKEvent TrackBeacon { get { return new SMSettingsEvent(CONST_TRACK_BEACON_EVENT); } }
	
	///////////////////////////////////
	//
	// Common Property List
	//
	///////////////////////////////////
	public MKEvent Started {
		// Reading this property changes the instance: every read appends another segment, so two
		// reads leave the suffix twice.
		get {
			var currentEventName = MethodInfo.GetCurrentMethod().Name;
			EventString += CONST_SEPARATOR + StripGetterPrefix(currentEventName);
			return this;
		}
	}
	
	public MKEvent Finished {
		get {
			var currentEventName = MethodInfo.GetCurrentMethod().Name;
			EventString += CONST_SEPARATOR + StripGetterPrefix(currentEventName);
			return this;
		}
	}

	///////////////////////////////////
	//
	// Sending
	//
	///////////////////////////////////
	
	public static void TrackEvent(MKEvent theEvent) {
		// Sends whatever has accumulated so far; nothing here resets EventString afterwards.
		MKEvent.TrackEvent(theEvent.EventString);
	}
	
	public static void TrackEvent(MKEvent theEvent, Vector3 trackPosition)	{
		MKEvent.TrackEvent(theEvent.EventString, trackPosition); }
	
	public static void TrackEvent(string theEvent, Vector3 trackPosition)	{
		BFDebug.Assert(theEvent);
		GA.API.Design.NewEvent(theEvent, trackPosition); 
	}
	
	public static void TrackEvent(string theEvent) {
		BFDebug.Assert(theEvent);
		GA.API.Design.NewEvent(theEvent);
	}
}
