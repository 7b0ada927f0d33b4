/*
 * Loads the scene named by the static nextlevel, or Menu when it is null or empty, starting 0.1 s
 * after Start, and updates a progress bar and label every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour {
	public static string nextlevel;
	public Image fillBar;
	[HideInInspector]
	public AsyncOperation AsyncOperationObj;
	float progressScaleValue;

	public static Loading instance;
	public Text progressTxt;
	private static Loading _instance;
	public static Loading Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<Loading>();
			}
			return _instance;
		}
	}

	public GameObject loadingObj1,loadingObj2;
	int randomNum;
	void Awake () {
		
	}
	// Use this for initialization
	void Start () {
		instance = this;
		Invoke ("NextScene", 0.1f);
		progressScaleValue = 0;
		if (nextlevel == null || nextlevel == string.Empty) {
			nextlevel = "Menu";
		}
		// Range(0, 3) gives 0 to 2, so loadingObj2 shows for two of the three values.
		randomNum = Random.Range (0, 3);

		if (randomNum == 1) {
			loadingObj1.SetActive (true);
			loadingObj2.SetActive (false);
		} else {
			loadingObj1.SetActive (false);
			loadingObj2.SetActive (true);
		}
	}

	void NextScene(){ 
		AsyncOperationObj = Application.LoadLevelAsync (nextlevel);
	}
	// Update is called once per frame
	void Update () {
		if (AsyncOperationObj != null) {
			// Progress is scaled so the bar fills as Unity's progress nears 0.9: 0.9 × 1.15 is
			// 1.035, clamped to 1, and the text, scaled by 1.115, rounds to 100%.
			progressScaleValue = AsyncOperationObj.progress*1.15f;
			progressScaleValue = Mathf.Clamp (progressScaleValue, 0, 1);

			fillBar.fillAmount = progressScaleValue;
			progressTxt.text = "LOADING " + (Mathf.Round (AsyncOperationObj.progress *100*1.115f)).ToString () + "%";
		}
	}
}
