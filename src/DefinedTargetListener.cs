/*
 * Handles user-defined image target events. Initialisation creates and activates one data set for
 * the custom target. Frame-quality changes update a coloured label. A new trackable source
 * replaces the custom trackable in that data set. Update starts or stops scanning to match whether
 * the picker helper is visible. CaptureCustomImage builds a target only at medium or high quality,
 * then takes a screenshot without the UI into CameraRenderTexture's shared static image.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DefinedTargetListener : MonoBehaviour, IUserDefinedTargetEventHandler {
    public ImageTargetBehaviour customImageTarget;
    /// <summary>
    /// Last quality reported by OnFrameQualityChanged; CaptureCustomImage uses it to decide whether
    /// a capture is allowed.
    /// </summary>
    public ImageTargetBuilder.FrameQuality mQuality;
    private ImageTracker mImageTracker;
    private DataSet customDataSet;
    private UserDefinedTargetBuildingBehaviour mTargetBuildingBehaviour;
    bool isInit = false;

    public GameObject customPickerHelper;
    public GameObject customPickerAlertNegative;
    public UILabel scanningQualityLabel;

    int numTrackers = 0;

    public void OnInitialized() {
        mImageTracker = (ImageTracker)TrackerManager.Instance.GetTracker(Tracker.Type.IMAGE_TRACKER);
        // The data set is only created when an image tracker exists; otherwise mImageTracker stays
        // null.
        if (mImageTracker != null) {
            customDataSet = mImageTracker.CreateDataSet();
            mImageTracker.ActivateDataSet(customDataSet);
            isInit = true;
        }
    }

    public void OnFrameQualityChanged(ImageTargetBuilder.FrameQuality newQuality) {
        mQuality = newQuality;
        // Any quality not listed leaves the label text and colour as they were.
        switch (newQuality) {
            case ImageTargetBuilder.FrameQuality.FRAME_QUALITY_HIGH:
                scanningQualityLabel.text = "PERFECT";
                scanningQualityLabel.color = Color.green;
                break;
            case ImageTargetBuilder.FrameQuality.FRAME_QUALITY_MEDIUM:
                scanningQualityLabel.text = "GOOD";
                scanningQualityLabel.color = Color.yellow;
                break;
            case ImageTargetBuilder.FrameQuality.FRAME_QUALITY_LOW:
                scanningQualityLabel.text = "POOR";
                scanningQualityLabel.color = Color.red;
                break;
        }
    }

    public void OnNewTrackableSource(TrackableSource trackableSource) {
        // The data set is inactive while its trackables change and is activated again after the
        // new trackable is added.
        mImageTracker.DeactivateDataSet(customDataSet);

        // Removes the previous custom trackable so the set holds only the latest capture.
        if (customImageTarget.Trackable != null) {
            customDataSet.Destroy(customImageTarget.Trackable, false);
        }

        customDataSet.CreateTrackable(trackableSource, customImageTarget.gameObject);

        mImageTracker.ActivateDataSet(customDataSet);
        mTargetBuildingBehaviour.StopScanning();
    }

    // Use this for initialization
    void Start() {
        mTargetBuildingBehaviour = GetComponent<UserDefinedTargetBuildingBehaviour>();

        // The handler is registered only when the building behaviour was found on this object.
        if (mTargetBuildingBehaviour) {
            mTargetBuildingBehaviour.RegisterEventHandler(this);
        }
    }

    // Update is called once per frame
    void Update() {
        // Helper visible but not scanning starts a delayed resume; helper hidden while scanning
        // stops it at once.
        if (customPickerHelper.active && !mTargetBuildingBehaviour.mCurrentlyScanning) {
            StartCoroutine(ResumeScanning());
        } else if (mTargetBuildingBehaviour.mCurrentlyScanning && !customPickerHelper.active) {
            mTargetBuildingBehaviour.StopScanning();
        }
    }

    IEnumerator ResumeScanning() {
        yield return new WaitForSeconds(0.5f);
        // Scanning resumes only if no trackers are known once the 0.5 second wait ends.
        if (CameraController.knownTrackers.Count == 0) {
            mTargetBuildingBehaviour.StartScanning();
        }
    }

    public void CaptureCustomImage() {
        // Low quality, or any other value, shows the negative alert instead and makes sure
        // scanning is running.
        if (mQuality == ImageTargetBuilder.FrameQuality.FRAME_QUALITY_MEDIUM || mQuality == ImageTargetBuilder.FrameQuality.FRAME_QUALITY_HIGH) {
            // The name is "CUSTOMTARGET" plus numTrackers, for example "CUSTOMTARGET0" when the
            // count is 0.
            mTargetBuildingBehaviour.BuildNewTarget("CUSTOMTARGET" + numTrackers, customImageTarget.GetSize().x);
            StartCoroutine(ConfirmCustomImage());
        } else {
            customPickerAlertNegative.SetActiveRecursively(true);
            if (!mTargetBuildingBehaviour.mCurrentlyScanning) {
                mTargetBuildingBehaviour.StartScanning();
            }
        }
    }

    public IEnumerator ConfirmCustomImage() {
        UIRoot uiRoot = FindObjectOfType(typeof(UIRoot)) as UIRoot;
        // The UI camera is turned off so the screenshot holds only the scene and not the
        // interface.
        Camera uiCam = uiRoot.GetComponentInChildren<Camera>();

        //Take a Screenshot     
        uiCam.enabled = false;
        // ReadPixels needs the frame to be fully rendered, so the capture waits for the end of the
        // frame.
        yield return new WaitForEndOfFrame();
        Texture2D screenCap = new Texture2D(Screen.width, Screen.height);
        screenCap.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenCap.Apply();


        if (CameraRenderTexture.customImage != null) {
            // The old capture is destroyed before it is replaced, so only one capture texture is
            // kept.
            Destroy(CameraRenderTexture.customImage);
        }
        CameraRenderTexture.customImage = screenCap;

        // CameraRenderTexture reads this flag in OnEnable to show the capture.
        CameraRenderTexture.hasCustomImage = true;
        uiCam.enabled = true;
    }
}
