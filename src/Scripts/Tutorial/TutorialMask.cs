/*
 * Builds a tutorial highlight from a prefab: a rectangle over a screen or world region, an arrow
 * turned to point at it from the camera's vertical line, and a text label. Both GetInstance
 * overloads load the prefab, place and scale it, set the text and then call ComputeAssetsPosition,
 * which unparents the arrow content and text so they keep their own scale. Because of that,
 * Destroy and setLayer handle those pieces one by one. Static state keeps the mode flag and the
 * prefab's original arrow and text transforms.
 */
using UnityEngine;

public class TutorialMask : MonoBehaviour {

	/// <summary>
	/// Kept in memory; EnableTutorialMaskMode also writes the started and completed keys, always as
	/// opposites of each other.
	/// </summary>
	public static bool IsTutorialMaskModeEnabled = false;
	
	[ContextMenu("DisableTutorialMaskMode")]
	public void DisableTutorialMaskMode()
	{
		EnableTutorialMaskMode(false);
	}
	
	public static void EnableTutorialMaskMode(bool isEnabled)
	{
		IsTutorialMaskModeEnabled = isEnabled;

        PlayerPrefs.SetInt("IsTutorialMaskModeStarted", isEnabled ? 1 : 0);
        PlayerPrefs.SetInt("IsTutorialMaskModeCompleted", isEnabled ? 0 : 1);
	}
	
	public static string DefaultResourcesPath = "prefab/UI/TutorialMask";
	
	/// <summary>
	/// Filled in Awake and shared by every instance; ComputeAssetsPosition restores these scales
	/// after detaching pieces.
	/// </summary>
	static Vector3 _OriginalArrowScale;
	static Vector3 _OriginalTextScale;
	static Vector3 _OriginalTextLocalPos;
	static Vector3 _OriginalArrowContentOffset;
    public string[] tutorialMasksDonePlayerPrefs;
	void Awake()
	{
		_OriginalArrowScale = content_arrow.localScale;
		_OriginalTextScale = container_text.localScale;
		_OriginalTextLocalPos = container_text.localPosition;
		_OriginalArrowContentOffset = content_arrow.localPosition;
		
		// The last instance to wake is the one ResetTutorialMaskState uses.
		_AnyInstance = this;
	}
	
	public Transform container_arrow;
	public Transform content_arrow;
	public Transform container_text;
	public TextMesh textMesh_text;//arrow and text 2 layers upon the same rectangle
	
	//the rect area that will have touchable area, and also the focus area
	public float xLeft;
	public float xRight;
	public float yTop;
	public float yBottom;

	/// <summary>
	/// Largest vertical shift of the text, reached when the mask is straight to the side of the
	/// camera, at angle 90.
	/// </summary>
	public float textYOffsetAtLeftOrRight = 3.5f;
	
	/// <summary>
	/// screenRect holds x and y in pixels from the top left, with z and w as width and height in
	/// pixels; returns null when no FingerManager is found.
	/// </summary>
	public static TutorialMask GetInstance (Vector4 screenRect, string txt)
	{
		FingerManager fingerManager = GetFingerManager();
		if(!fingerManager)
		{
			Debug.LogWarning("No finger manager for TutorialMask, return");
			return null;
		}
			
		var maskTransform = ((GameObject)Instantiate(Resources.Load(DefaultResourcesPath))).transform;
		var tm = maskTransform.GetComponent<TutorialMask>();
		
		var cam = fingerManager.cam;
		maskTransform.parent = cam.transform;
		
		// Camera-local units per pixel; e.g. a 20-unit span over 1000 pixels gives 0.02, so a
		// 100-pixel width scales the mask to 2.
		float widthPerPixel = (tm.xRight - tm.xLeft) / Screen.width;
		// The position below flips y against Screen.height because screenRect counts rows from the
		// top while yBottom is the low edge.
		float heightPerPixel = (tm.yTop - tm.yBottom) / Screen.height;
		
		//location relative to camera, so that it is seen at the location on screen
		maskTransform.localPosition = new Vector3(screenRect.x * widthPerPixel + tm.xLeft,
			                          (Screen.height - screenRect.y) * heightPerPixel + tm.yBottom,
			                          1);
		// The arrow is unparented while the mask is scaled so it keeps its own size, then
		// reattached.
		tm.container_arrow.parent = null;
		maskTransform.localScale = new Vector3(screenRect.z * widthPerPixel, screenRect.w * heightPerPixel, 1);
		tm.container_arrow.parent = maskTransform;	
		tm.textMesh_text.text = txt;
		
		ComputeAssetsPosition(tm, maskTransform, cam.transform);
		
		return tm;
	}
	
	/// <summary>
	/// World-space variant: position and localScale are used as given, with no pixel conversion.
	/// </summary>
	public static TutorialMask GetInstance (Vector3 worldPosition, Vector3 worldSize, string txt)
	{
		FingerManager fingerManager = GetFingerManager();
		if(!fingerManager)
		{
			Debug.LogWarning("No finger manager for TutorialMask, return");
			return null;
		}
			
		var maskTransform = ((GameObject)Instantiate(Resources.Load(DefaultResourcesPath))).transform;
		var tm = maskTransform.GetComponent<TutorialMask>();
		
		var cam = fingerManager.cam;
		maskTransform.position = worldPosition;
		tm.container_arrow.parent = null;
		maskTransform.localScale = worldSize;
		tm.container_arrow.parent = maskTransform;	
		tm.textMesh_text.text = txt;
		
		ComputeAssetsPosition(tm, maskTransform, cam.transform);
		
		return tm;
	}
	
	/// <summary>
	/// angle lies between the camera-to-mask vector in the xy plane and straight up, so it runs 0
	/// to 180 on either side.
	/// </summary>
	static void ComputeAssetsPosition(TutorialMask tm, Transform maskTransform, Transform relativeCam)
	{
		float angle = Vector2.Angle(new Vector2(maskTransform.position.x - relativeCam.position.x, maskTransform.position.y - relativeCam.position.y), new Vector2(0,1));
		
		Vector3 originalMaskScale = maskTransform.localScale;
		
		// The mask is at unit scale while the arrow is rotated, so a non-uniform parent scale
		// cannot skew the rotation.
		tm.container_arrow.parent = null;	
		maskTransform.localScale = Vector3.one;		
		tm.container_arrow.parent = maskTransform;			
		tm.container_arrow.transform.localEulerAngles = new Vector3(0, 0, angle);
		
		// Vector2.Angle cannot tell left from right, so on the left the turn is mirrored: angle 60
		// gives z = 60 + (180 - 60) * 2 = 300, which is -60.
		if(maskTransform.position.x < relativeCam.position.x)
		{
			tm.container_arrow.transform.localEulerAngles = new Vector3(tm.container_arrow.transform.localEulerAngles.x, 
                                                                      tm.container_arrow.transform.localEulerAngles.y, tm.container_arrow.transform.localEulerAngles.z + (180 - angle) * 2);
		}
		
		//change back scale
		tm.container_arrow.parent = null;	
		maskTransform.localScale = originalMaskScale;	
		tm.container_arrow.parent = maskTransform;	
		
		//logic same to arrow
		tm.container_text.eulerAngles = Vector3.zero;
		
		// Unparented pieces return to their original scale instead of inheriting the mask's.
		tm.content_arrow.parent = null;
		tm.content_arrow.localScale = _OriginalArrowScale;
		//a little closer so move in z
		tm.container_text.Translate(0, 0, -0.1f);
		// Text moves down as the angle nears 90 and up beyond it; with 3.5, angle 45 moves it down
		// 1.75 and angle 135 moves it up 1.75.
		if(angle <= 90)
		{
			tm.container_text.Translate(0, -tm.textYOffsetAtLeftOrRight * angle / 90, 0, Space.World);
		}
		else
		{
			tm.container_text.Translate(0, tm.textYOffsetAtLeftOrRight * (180 - angle) / 90, 0, Space.World);
		}
		tm.container_text.parent = null;		
		tm.container_text.localScale = _OriginalTextScale;
		tm.content_arrow.Translate(0, 0, 0.1f);
	}
	
	/// <summary>
	/// Returns null when no object has the fingerManager tag or it lacks a FingerManager.
	/// </summary>
	static FingerManager GetFingerManager()
	{
		FingerManager fingerManager = null;
		GameObject fingerManagerGO=GameObject.FindWithTag("fingerManager");
		if (fingerManagerGO) {
			fingerManager = fingerManagerGO.GetComponent<FingerManager>();
		}
		return fingerManager;
	}

	/// <summary>
	/// The text and arrow content were left without a parent, so each piece is destroyed
	/// separately.
	/// </summary>
	public static void Destroy(TutorialMask tm)
	{
		Destroy(tm.container_arrow.gameObject);
		Destroy(tm.container_text.gameObject);
		Destroy(tm.content_arrow.gameObject);
		Destroy(tm.gameObject);
    }
    /// <summary>
    /// The detached pieces sit outside this hierarchy, so they are set by hand after the children
    /// loop.
    /// </summary>
    public void setLayer(int layer) {
        foreach (Transform item in this.GetComponentsInChildren<Transform>()) {
            item.gameObject.layer = layer;
        }
        this.container_arrow.gameObject.layer = layer;
        this.container_text.gameObject.layer = layer;
        this.content_arrow.gameObject.layer = layer;
        this.textMesh_text.gameObject.layer = layer;
    }
    [ContextMenu("Reset All Tutorial Mask States")]
    public void resetTutorialMaskState() {
        // Sets every key listed in the inspector back to 0.
        foreach (string item in this.tutorialMasksDonePlayerPrefs) {
            Debug.Log(item);
            PlayerPrefs.SetInt(item, 0);
        }
    }
    /// <summary>
    /// Depends on Awake having run on some instance to set _AnyInstance.
    /// </summary>
    public static void ResetTutorialMaskState() {
         _AnyInstance.resetTutorialMaskState();
    }
    static TutorialMask _AnyInstance;
}
