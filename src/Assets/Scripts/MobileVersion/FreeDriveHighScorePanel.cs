/*
 * Shows free-drive scores of one scoreType: a personal best kept in PlayerPrefs, an online best,
 * and a per-section score on a panel that slides in while recording. Start loads the stored best,
 * caches the original scales and panel position, and builds the iTween hashes that later calls
 * reuse. A section calls startRecordSectionScore, then setSectionHighestScore repeatedly, with
 * startBreakRecordEffect on a new best. It ends with stopRecordSectionScore, which fades the score
 * out, submits any pending online record through racingGame and slides the panel back.
 */
using UnityEngine;
using System.Collections;

public class FreeDriveHighScorePanel : MonoBehaviour {
	public Racing_GameScene racingGame;
	
	public FreeDriveScoreType scoreType;
	public Texture2D icon;
	public Renderer icon_highScore;
	public Renderer icon_sectionScore;
	public TextMesh scoreMesh;
	public TextMesh scoreMesh_shadow;
	
	public TextMesh scoreMesh_personalBest;
	public TextMesh scoreMesh_personalBest_shadow;
	
	public TextMesh scoreMesh_online;
	public TextMesh scoreMesh_online_shadow;
	
	public Transform sectionScorePanel;
	public GameObject scorePanelMoveOutAgent;
	
	public string suffix;
	public float minimumScoreToShowSectionScorePanel;
	public bool sectionScoreScaleUpWithScore = false;
	
	public float maxScaleUpFactor = 1.1f;
	public float maxScaleScore = 800;
	
	[System.NonSerialized]
	public bool _canRecordScore;
	/// <summary>
	/// Reset to 0 when recording starts and overwritten by each setSectionHighestScore.
	/// </summary>
	[System.NonSerialized]
	public float _thisScoreSessionHighestScore;
	
	/// <summary>
	/// Mirrors the value last passed to setPersonalHighestScore, which also writes it to
	/// PlayerPrefs.
	/// </summary>
	[System.NonSerialized]
	public float _highestScoreReached;
	
	/// <summary>
	/// Built once in Start; the move-out hash has its "from" entry filled in by
	/// stopRecordSectionScore just before use.
	/// </summary>
	private Hashtable _sessionScorePanelMoveInHash;
	private Hashtable _sessionScorePanelMoveOutHash;
	
	private Vector3 _originalSessionScorePanelPos;
	
	private Hashtable _breakRecordedScoreHash;
	private Hashtable _startScoreRecordHash;
	private Hashtable _finishScoreRecordBreakHash;
	
	private Vector3 _originalPersonalBestScoreMeshScale;
	private Vector3 _originalSessionScoreMeshScale;

	/// <summary>
	/// Stops startBreakRecordEffect from stacking scale tweens. The scale tween's oncomplete or
	/// stopRecordSectionScore clears it.
	/// </summary>
	private bool _isScoreMeshScaling = false;
	
	/// <summary>
	/// Highest online record reported during the current section, and 0 when none is waiting to be
	/// sent.
	/// </summary>
	private int _newOnlineScoreRecord;
	
	[ContextMenu("Reset Local Best Record")]
	public void resetLocalBestRecord() {
		// Only an existing key is zeroed, so a type with no stored best is left without a key.
		if(PlayerPrefs.HasKey("highestScore_" + scoreType)) {
			PlayerPrefs.SetFloat("highestScore_" + scoreType, 0);
		}
	}

	void Start () {
		// The key holds the enum's name, for example "highestScore_" plus the scoreType name, so
		// renaming an enum member loses that stored best.
		if(PlayerPrefs.HasKey("highestScore_" + scoreType)) {
			_highestScoreReached = PlayerPrefs.GetFloat("highestScore_" + scoreType, 0);
		}
		else if(PlayerPrefs.HasKey("largestHeightReached") && scoreType == FreeDriveScoreType.FreeDriveScoreType_HeightPoint) {
			_highestScoreReached = PlayerPrefs.GetFloat("largestHeightReached", 0);
		}
		else {
			_highestScoreReached = 0;
		}
		
		// Truncates to int and saves under the highestScore_ key, so a value read from the
		// fallback key is written to the per-type key from then on.
		setPersonalHighestScore((int)_highestScoreReached);

		icon_highScore.material.mainTexture = icon_sectionScore.material.mainTexture = icon;
		
		_originalSessionScoreMeshScale = scoreMesh.transform.localScale;
		_originalPersonalBestScoreMeshScale = scoreMesh_personalBest.transform.localScale;
		_originalSessionScorePanelPos = sectionScorePanel.localPosition;
		
		// Grows the best-score mesh to 1.1 times its Start scale in 0.1 s; the oncomplete callback
		// clears _isScoreMeshScaling.
		_breakRecordedScoreHash = iTween.Hash("x", scoreMesh_personalBest.transform.localScale.x * 1.1f, "y", scoreMesh_personalBest.transform.localScale.y * 1.1f, "z", scoreMesh_personalBest.transform.localScale.z * 1.1f, "time", 0.1, "oncomplete", "onHeightMeshScaleComplete", "oncompletetarget", gameObject);
		// Fades the section score, children included, to full alpha in 0.1 s; the hash below fades
		// it to zero over 0.7 s.
		_startScoreRecordHash = iTween.Hash("a", 1, "time", 0.1f, "includechildren", true);
		_finishScoreRecordBreakHash = iTween.Hash("a", 0, "time", 0.7, "includechildren", true);
		
		// Slides the panel to local x 0 over 0.5 s after a 0.3 s delay, and calls
		// onScorePanelMoveInStart when the motion begins.
		_sessionScorePanelMoveInHash = iTween.Hash("x", 0, "time", 0.5, "delay", 0.3f, "islocal", true, "onstarttarget", gameObject, "onstart", "onScorePanelMoveInStart");
		// A value tween rather than a move: each update passes the current x to
		// _onSessionScorePanelMove, which changes x alone.
		_sessionScorePanelMoveOutHash = iTween.Hash("to", _originalSessionScorePanelPos.x, "time", 0.7f, "islocal", true, "onupdate", "_onSessionScorePanelMove", "onupdatetarget", gameObject);
	}
	
	private void onScorePanelMoveInStart() {
		iTween.Stop(scorePanelMoveOutAgent);
	}
	
	private void _onSessionScorePanelMove(float v) {
		sectionScorePanel.localPosition = new Vector3(v, sectionScorePanel.localPosition.y, sectionScorePanel.localPosition.z);
	}
	
	public void setOnlineHighestScore(int s) {
		scoreMesh_online.text = scoreMesh_online_shadow.text = s + suffix;
	}
	
	public void setNewOnlineHighestScore(int s) {
		Debug.Log("New world record: " + s);
		scoreMesh_online.text = scoreMesh_online_shadow.text = s + suffix;
		
		// Display and pending record differ: reports of 120 then 90 show 90 but leave 120 to be
		// submitted.
		if(_newOnlineScoreRecord < s) {
			_newOnlineScoreRecord = s;
		}
	}
	
	public void setPersonalHighestScore(int s) {
		_highestScoreReached = s;
		scoreMesh_personalBest.text = scoreMesh_personalBest_shadow.text = s + suffix;
		
		// Writes on every call, including a value lower than the stored one.
		PlayerPrefs.SetFloat("highestScore_" + scoreType, s);
	}
	
	// Called when record button is hit and during the course of the rail
	public void setSectionHighestScore(int s) {
		_thisScoreSessionHighestScore = s;
		scoreMesh.text = scoreMesh_shadow.text = s + suffix;
		
		// With maxScaleUpFactor 1.1 and maxScaleScore 800, a score of 400 scales the mesh by 1 +
		// 1.1 × 0.5 = 1.55. Scores of 800 or more stop at 2.1.
		scoreMesh.transform.localScale = _originalSessionScoreMeshScale * (1 + maxScaleUpFactor * Mathf.Clamp(s/maxScaleScore, 0, 1));
	}
	
	public void enable(bool b) {
		scoreMesh_personalBest_shadow.renderer.enabled = scoreMesh_personalBest.renderer.enabled = scoreMesh_online_shadow.renderer.enabled = scoreMesh_online.renderer.enabled = b;
		// Passing true shows the four meshes but does not reactivate an object that an earlier
		// false deactivated.
		if(!b) gameObject.SetActiveRecursively(false);
	}
	
	// Called when record button is hit
	public void startRecordSectionScore() {
		_thisScoreSessionHighestScore = 0;
		scoreMesh_shadow.renderer.enabled = scoreMesh.renderer.enabled = true;
		
		// Stops any tween still running on the score mesh, such as the 0.7 s fade-out, before
		// fading it back in.
		iTween.Stop(scoreMesh.gameObject);
		iTween.ColorTo(scoreMesh.gameObject, _startScoreRecordHash);
		iTween.MoveTo(sectionScorePanel.gameObject, _sessionScorePanelMoveInHash);
	}
	
	public void stopRecordSectionScore() {
		scoreMesh_personalBest.transform.localScale = _originalPersonalBestScoreMeshScale;
		iTween.Stop(scoreMesh_personalBest.gameObject);
		// Cleared here because the scale tween was stopped above, before its completion callback
		// could clear it.
		_isScoreMeshScaling = false;
		iTween.ColorTo(scoreMesh.gameObject, _finishScoreRecordBreakHash);

		// The pending record is submitted at most once per section and then reset to 0.
		if(_newOnlineScoreRecord != 0) {
			racingGame.setMyBestScore(scoreType, _newOnlineScoreRecord);
			StartCoroutine(racingGame.sendOnlineScore());
			_newOnlineScoreRecord = 0;
		}

		iTween.Stop(sectionScorePanel.gameObject);
		// Starts the slide-out from wherever the panel is now, even partway through the slide-in.
		_sessionScorePanelMoveOutHash["from"] = sectionScorePanel.localPosition.x;
		iTween.ValueTo(sectionScorePanel.gameObject, _sessionScorePanelMoveOutHash);
	}
	
	public void startBreakRecordEffect() {
		// The scale is reset on every call, but a new tween starts only when none is marked as
		// running.
		scoreMesh_personalBest.transform.localScale = _originalPersonalBestScoreMeshScale;

		
		if(!_isScoreMeshScaling) {
			iTween.ScaleTo(scoreMesh_personalBest.gameObject, _breakRecordedScoreHash);
			_isScoreMeshScaling = true;
		}
	}
	
	public void enableScoreRecord(bool b) {
		_canRecordScore = b;
	}
	
	private void onHeightMeshScaleComplete() {
		_isScoreMeshScaling = false;
	}
}
