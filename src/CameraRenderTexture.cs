/*
 * Chooses which texture this object's material shows. When enabled, it shows the captured custom
 * image if one exists, otherwise the fallback texture. The static customImage and hasCustomImage
 * are shared by all instances. DefinedTargetListener fills them after a capture. CopyBGCamera
 * clones the "TextureBufferCamera" object into a camera that draws into the render texture made in
 * Start, so it must not run before Start.
 */
using UnityEngine;
using System.Collections;

public class CameraRenderTexture : MonoBehaviour {
    private RenderTexture mRenderTexture;
    public Texture2D questionableTexture;
    /// <summary>
    /// Static, so one capture is shared by every instance; DefinedTargetListener destroys the old
    /// texture before storing a new one.
    /// </summary>
    public static Texture2D customImage;
    public GameObject myCustomCamera;
    public static bool hasCustomImage = false;

    private ResizeByScreen mResizer;

    void OnEnable() {
        if (hasCustomImage) {           
            renderer.material.mainTexture = customImage;
            // ResizeByScreen sets x scale to Screen.width * scaleFactor * 0.02 - widthPadding, so
            // the custom image is drawn as a narrow strip.
            transform.GetComponent<ResizeByScreen>().percentWidth = 0.02f;
        } else {
            renderer.material.mainTexture = questionableTexture;
        }
    }

    void OnDisable() {
        Destroy(myCustomCamera);
    }

    void Awake() {
        mResizer = GetComponent<ResizeByScreen>();
    }

    void Start() {
        // 512x512 colour buffer with a 16-bit depth buffer; CopyBGCamera assigns it as the cloned
        // camera's target.
        mRenderTexture = new RenderTexture(512, 512, 16);
    }

    void OnDestroy() {
        // Frees the render texture made in Start together with this component.
        Destroy(mRenderTexture);
    }

    IEnumerator CopyBGCamera() {
        yield return QCARRenderer.Instance.IsVideoBackgroundInfoAvailable();
        GameObject bgCam = GameObject.Find("TextureBufferCamera");
        GameObject myCameraCopy = Instantiate(bgCam) as GameObject;
        Camera myCam = myCameraCopy.GetComponent<Camera>();
        myCam.targetTexture = mRenderTexture;
        // Removes the clone's first child so only the camera itself is kept.
        Destroy(myCam.transform.GetChild(0).gameObject);

        // A 180 degree roll about Z turns the rendered picture upside down.
        myCam.transform.rotation = Quaternion.Euler(0, 0, 180);

        myCam.enabled = true;

        renderer.material.mainTexture = mRenderTexture;
    }


    void DoStuff() {
    }

    void Update() {
    }
}
