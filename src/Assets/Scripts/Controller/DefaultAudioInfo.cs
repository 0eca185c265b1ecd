/*
 * Holds default pitch ranges and gear counts for three engine types in one instance that persists
 * across scenes. GetInstance creates that instance on first use from a Resources prefab. Awake
 * then fills the table in code, so the prefab's serialized array is replaced.
 */
using UnityEngine;

[System.Serializable]
public class CarTypeAudioInfo {
	public EngineType engineType;
	public float minPitch;
	public float maxPitch;
	public int numOfGears;
}

public class DefaultAudioInfo : MonoBehaviour {

	private static DefaultAudioInfo _DefaultAudioInfo;
	public CarTypeAudioInfo[] defaultCarTypeAudioInfo;
	public static string PrefabResourcePath = "prefab/audio/DefaultAudioInfo";

	public static DefaultAudioInfo GetInstance(){
		if( _DefaultAudioInfo == null){
			// Loads and instantiates the prefab the first time it is asked for. Later calls return
			// the cached component.
			_DefaultAudioInfo = (Object.Instantiate(Resources.Load(PrefabResourcePath)) as GameObject).GetComponent<DefaultAudioInfo>();
		}
		return _DefaultAudioInfo;
	}

	
	private void Awake () {
		DontDestroyOnLoad(gameObject);
		
		// Always builds exactly three entries, indexed 0 to 2. Each index is then passed to
		// assignCarDefaultAudio.
		defaultCarTypeAudioInfo = new CarTypeAudioInfo[3];
		for(int i = 0; i < defaultCarTypeAudioInfo.Length; i++) {
			defaultCarTypeAudioInfo[i] = new CarTypeAudioInfo();
			assignCarDefaultAudio(i);
		}
	}
	
	public void assignCarDefaultAudio(int i) {
		// Indexes outside 0 to 2 match no case, so their entry keeps its default values.
		switch (i) {
		  	case 0:
				defaultCarTypeAudioInfo[i].engineType = (EngineType)i;
				defaultCarTypeAudioInfo[i].minPitch = 0.6f;
				defaultCarTypeAudioInfo[i].maxPitch = 1.0f;
				defaultCarTypeAudioInfo[i].numOfGears = 4;
				break;
			case 1:
				defaultCarTypeAudioInfo[i].minPitch = 1f;
				defaultCarTypeAudioInfo[i].maxPitch = 2f;
				defaultCarTypeAudioInfo[i].numOfGears = 6;
				break;
			case 2:
				defaultCarTypeAudioInfo[i].minPitch = 0.3f;
				defaultCarTypeAudioInfo[i].maxPitch = 0.7f;
				defaultCarTypeAudioInfo[i].numOfGears = 5;
				break;
		}
	}
}
