/*
 * Reports its world position once as a track beacon event when the object starts.
 */
using UnityEngine;

public class MKTrackBeacon : MonoBehaviour 
{
    #region structure
	public MKTrackBeacon()
	{
	}
	#endregion
	
	#region Unity
	void Start ()
	{
		MKEvent.TrackEvent(MKEvent.TrackBeacon, this.gameObject.transform.position);
	}
    #endregion
}
