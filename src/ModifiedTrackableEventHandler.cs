/*
 * Adds this object to CameraController's trackers while its image target is detected or tracked,
 * and removes it on any other status. It starts in the lost state, and the forceON and forceOFF
 * flags let the inspector trigger either path once.
 */
using UnityEngine;


/// <summary>
/// A custom handler that implements the ITrackableEventHandler interface.
/// </summary>
public class ModifiedTrackableEventHandler : MonoBehaviour,
                                        ITrackableEventHandler
{
    #region PRIVATE_MEMBER_VARIABLES
    
    private TrackableBehaviour mTrackableBehaviour;
    /// <summary>
    /// Each flag is acted on in the next Update and then cleared; with both set, the object ends up
    /// removed.
    /// </summary>
    public bool forceON, forceOFF;
    
    #endregion // PRIVATE_MEMBER_VARIABLES



    #region UNTIY_MONOBEHAVIOUR_METHODS
    
    /// <summary>
    /// Without a TrackableBehaviour no status changes arrive, but the initial removal still runs.
    /// </summary>
    void Start()
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }

        OnTrackingLost();
    }

    void Update()
    {
        if (forceON)
            OnTrackingFound();
        if (forceOFF)
            OnTrackingLost();

        forceON = forceOFF = false;
    }
    #endregion // UNTIY_MONOBEHAVIOUR_METHODS



    #region PUBLIC_METHODS
    
    /// <summary>
    /// Implementation of the ITrackableEventHandler function called when the
    /// tracking state changes.
    /// </summary>
    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        // DETECTED and TRACKED count as found; every other status counts as lost.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED)
        {
            OnTrackingFound();
        }
        else
        {
            OnTrackingLost();
        }
    }

    #endregion // PUBLIC_METHODS



    #region PRIVATE_METHODS

    private void OnTrackingFound()
    {
        CameraController.AddTracker(gameObject);
    }
    
    private void OnTrackingLost()
    {
        CameraController.RemoveTracker(gameObject);
    }

    #endregion // PRIVATE_METHODS
}
