/*
 * Runs one race. ToNextLevel calls Setup, which builds the track by aligning a level template
 * between the fixed start and end pieces, places racers 0–4 in shuffled lanes and racer 5 at the
 * end, and dresses the AI racers; it then calls TitleSceneToGameScene, which swaps scenes and
 * plays a timed intro before starting the racers and the wall cycle. While raceActive is set,
 * Update drives the progress bar and turns any touch into players[0]'s halt flag, and LateUpdate
 * eases the camera after players[0]. NotifyFinish fills finishOrder, whose count
 * PlayerPlayerFinish shows as the place before a camera sweep reveals the victory page. Small
 * coroutines run the tweens, eased through Tools.Juice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

public class Course : MonoBehaviour
{
	[Header("Scenes")]
	public GameObject titleSceneObject;
	public GameObject gameSceneObject;

	[Header("Pre game page")]
	public GameObject preGamePage;
	public Text preGameLevelTitleText;
	/// <summary>
	/// Two markers giving the start (index 0) and end (index 1) position and scale of the level
	/// title slide; both are hidden once the intro starts, and the tween only reads their
	/// transforms.
	/// </summary>
	public Transform[] preGameLevelTitleTextPath;
	public Text preGameGoText;
	public GameObject tutText;

	[Header("Game ui page")]
	public SimpleProgressBar raceProgressBar;

	[Header("Victory page")]
	public Text winText;
	public TextMeshProUGUI finishNumberText;
	public SnazText victoryText;
	public EndProgressBar endProgressBar;
	public Page victoryPage;

	[Header("Race settings")]
	public float playerSeparation;
	public float playerZDistFromStart;
	public float playerVertDistFromStart;

	[Header("Race state")]
	public bool raceActive;

	[Header("Generate")]
	public GameObject[] levelTemplates;
	public GameObject startObject;
	/// <summary>
	/// Only startSpan[1]'s position is used to align the level; both entries are hidden after
	/// Setup.
	/// </summary>
	public GameObject[] startSpan;
	public GameObject endObject;
	/// <summary>
	/// endSpan[0] is the marker the end piece is aligned by; both entries are hidden after Setup.
	/// </summary>
	public GameObject[] endSpan;
	public GameObject finishLine;
	public GameObject level;

	[Header("Cam")]
	public Camera cam;
	public Vector3 camStartOffset;
	public Vector3 camFollowOffset;
	public Vector3 camStartEulerAngles;
	/// <summary>
	/// Fraction of the remaining gap the camera covers each LateUpdate, so 0 freezes it, 1 snaps
	/// it, and the speed depends on frame rate.
	/// </summary>
	public float camFollowAmount;

	[Header("Players")]
	public GameObject playerTemplate;
	public Player[] players;
	/// <summary>
	/// Inverse of the shuffled lane order: lane number to player index, filled by Setup and read by
	/// GetPlayerAtLane.
	/// </summary>
	public int[] playerIndicesByLane;
	/// <summary>
	/// Players in the order NotifyFinish received them; its count at PlayerPlayerFinish is the
	/// place shown on the victory text.
	/// </summary>
	public List<Player> finishOrder;

	[Header("Wall")]
	public Wall wall;
	public GameObject wallObject;

	[Header("Fluff")]
	public GameObject[] confettis;
	public Color[] floorColors;
	public Material[] floorMats;
	public Color[] dangerColors;
	public Material dangerMat;

	[Header("io stuff")]
	public string[] names;

	[Header("Haptic")]
	public int hapticFeedbackConstantsKey;
	/// <summary>
	/// Set by HapticSetup and used by Haptic for the feedback call.
	/// </summary>
	public AndroidJavaObject unityPlayer;

	/// <summary>
	/// Vibration is on unless the saved "vib_on" value is something other than 1; a missing value
	/// counts as on.
	/// </summary>
	private bool vibeOn {
		get {
			return Saver.GetInt("vib_on", 1) == 1;
		}
	}

	/// <summary>
	/// Hides the confetti from the previous win, rebuilds the track, then replays the intro.
	/// </summary>
	public void ToNextLevel () {
		Debug.Log("to next level");
		confettis[0].SetActive(false);
		confettis[1].SetActive(false);
		Setup();
		TitleSceneToGameScene();
	}

	/// <summary>
	/// A repeated index is appended again and raises the finish count.
	/// </summary>
	public void NotifyFinish (int playerIndex) {
		finishOrder.Add(players[playerIndex]);
	}

	public void TitleSceneToGameScene () {
		Debug.Log("title to game");
		// A fresh list drops finishers from the previous race; ActivatePlayers clears it again
		// once the racers start.
		finishOrder = new List<Player>();
		// Persona 4 when the saved gender is 1, which is also the default, otherwise persona 0.
		players[0].SetPersona((Saver.GetInt("player_gender", 1) == 1)? 4 : 0, "");
        Debug.Log("kkkkkkk");
		raceProgressBar.Set(0f);
		titleSceneObject.SetActive(false);
		gameSceneObject.SetActive(true);
		preGamePage.SetActive(true);
		preGameLevelTitleText.text = "关卡 " + GetTotalLevelNum();
		preGameLevelTitleText.gameObject.SetActive(true);
		preGameLevelTitleText.color = Color.white;
		preGameGoText.gameObject.SetActive(false);
		wallObject.GetComponent<MeshRenderer>().enabled = true;
		// camStart is captured here so the local coroutine can use it as the origin of the camera
		// zoom.
		Vector3 camStart = players[0].transform.position + camStartOffset;
		cam.transform.position = camStart;
		cam.transform.eulerAngles = camStartEulerAngles;
		StartCoroutine(slideTitleIn());
		preGameLevelTitleTextPath[0].gameObject.SetActive(false);
		preGameLevelTitleTextPath[1].gameObject.SetActive(false);

		// Intro timeline: the title slides for 1 s, then shrinks while, 0.1 s later, the camera
		// moves to the follow offset over 0.7 s; 0.5 s after that the race starts, and on levels
		// other than 1 the "go" text pops, holds and fades.
		IEnumerator slideTitleIn () {
			yield return MoveAndScale(preGameLevelTitleText.transform, preGameLevelTitleTextPath, 1f, Tools.Flavor.SIN);
			StartCoroutine(ZoomOut(preGameLevelTitleText.transform, 0.3f, 0.2f, Tools.Flavor.COS));
			yield return new WaitForSeconds(0.1f);
			// zoom cam in
			Vector3 camEnd = players[0].transform.position + camFollowOffset;
			StartCoroutine(Move(cam.transform, camStart, camEnd, 0.7f, Tools.Flavor.SMOOTH));
			yield return new WaitForSeconds(0.5f);
			// The tutorial hint appears only on total level 1, which is also the only level that
			// skips the "go" text.
			if (GetTotalLevelNum() == 1) {
				tutText.SetActive(true);
			}
			Broker.Emit("race_start");
			// Setting raceActive turns on progress tracking, touch input and camera following; the
			// racers only move 0.5 s later, through ActivatePlayers.
			raceActive = true;
			StartCoroutine(ActivatePlayers());

			// Only players 0–4 race; players[5] stands at the end piece.
			for (int i = 0; i < 5; ++i) {
				players[i].haltActive = false;
			}
			wall.StartCycle();
			if (GetTotalLevelNum() != 1) {
				// "go" thing
				preGameGoText.gameObject.SetActive(true);
				yield return ZoomIn(preGameGoText.transform, 0.5f, 1f, 0.2f, Tools.Flavor.COS);
				yield return new WaitForSeconds(0.25f);
				StartCoroutine(ZoomOut(preGameGoText.transform, 0.9f, 0.75f, Tools.Flavor.COS));
				yield return new WaitForSeconds(0.5f);
				yield return FadeOut(preGameGoText, 1f, 0f, 0.25f, Tools.Flavor.COS);
			}
		}
	}

	/// <summary>
	/// Starts racers 0–4 after a 0.5 s delay, then empties finishOrder, so any finish reported
	/// before this point is lost.
	/// </summary>
	IEnumerator ActivatePlayers () {
		yield return new WaitForSeconds(0.5f);
		for (int i = 0; i < 5; i++) {
			players[i].StartRace();
		}
		
		finishOrder.Clear();
	}

	/// <summary>
	/// Stops the wall, places the two confetti objects 1.5 units left and right of players[0], and
	/// ends the race. The place is finishOrder.Count at this moment, so players[0] is only counted
	/// if NotifyFinish ran for it first; two earlier finishers plus the player gives "#3".
	/// </summary>
	public void PlayerPlayerFinish () {
		wall.StopCycle();
		confettis[0].transform.position = players[0].transform.position + Vector3.left * 1.5f;
		confettis[1].transform.position = players[0].transform.position + Vector3.right * 1.5f;
		confettis[0].SetActive(true);
		confettis[1].SetActive(true);

		raceActive = false;
		Broker.Emit("player_player_finish");
		winText.text = "胜利!\n#" + finishOrder.Count;
		finishNumberText.text = "#" + finishOrder.Count;
		StartCoroutine(ShowWinText());
		StartCoroutine(MoveVictoryCam());
	}

	/// <summary>
	/// Requests the win ad, pops the text from 0.6 to full scale in 0.1 s, holds 0.25 s, then
	/// shrinks and fades it together over 0.75 s.
	/// </summary>
	IEnumerator ShowWinText () {
		Debug.Log("胜利");
		ADManager.Instance.OpenAd("level_win");
		winText.gameObject.SetActive(true);
		yield return ZoomIn(winText.transform, 0.6f, 1f, 0.1f, Tools.Flavor.COS);
		yield return new WaitForSeconds(0.25f);
		StartCoroutine(ZoomOut(winText.transform, 0.9f, 0.75f, Tools.Flavor.SMOOTH));
		yield return FadeOut(winText, 1f, 0f, 0.75f, Tools.Flavor.SMOOTH);
	}

	/// <summary>
	/// Two phases. First, over 1.5 s linear, the camera moves to 2 units before the finish line's
	/// z, drops 2 units and pitches to 70°. Then the wall mesh is hidden, and over 2.5 s the camera
	/// continues past the line, turns to yaw 180 and returns to its original pitch.
	/// </summary>
	IEnumerator MoveVictoryCam () {
		Vector3 startPos = cam.transform.position;
		Vector3 endPos = startPos;
		endPos.z = finishLine.transform.position.z - 2f;
		endPos.y -= 2f;
		Vector3 startEulerAngles = cam.transform.eulerAngles;
		Vector3 endEulerAngles = startEulerAngles;
		endEulerAngles.x = 70f;
		float time = 0f;
		float dur = 1.5f;

		while (time < dur) {
			time += Time.deltaTime;
			float perc = Tools.Juice(time / dur, Tools.Flavor.LINEAR);
			cam.transform.position = Vector3.Lerp(startPos, endPos, perc);
			cam.transform.eulerAngles = Vector3.Lerp(startEulerAngles, endEulerAngles, perc);
			yield return new WaitForEndOfFrame();
		}

		wallObject.GetComponent<MeshRenderer>().enabled = false;

		Vector3 nextPos = endPos;
		Vector3 lastPos = startPos;
		// Mirrors the first move past the finish line: with start z 0 and end z 10, the camera
		// ends at z 20 − 4 = 16, and 4.67 units below its starting height.
		lastPos.z = (endPos.z - startPos.z) * 2f + lastPos.z - 4f;
		lastPos.y -= 4.67f;
		Vector3 nextEulerAngles = endEulerAngles;
		nextEulerAngles.y = 180f;
		Vector3 lastEulerAngles = nextEulerAngles;
		lastEulerAngles.x = startEulerAngles.x;

		time = 0f;
		dur = 2.5f;

		bool endScreenTriggered = false;
		while (time < dur) {
			time += Time.deltaTime;
			float perc = Tools.Juice(time / dur, Tools.Flavor.SIN);

			// Fires once, when eased progress passes 0.9, so the victory page appears while the
			// camera is still settling.
			if (!endScreenTriggered && perc > 0.9f) {
				endScreenTriggered = true;
				victoryPage.Present();
				endProgressBar.Show();
				preGamePage.SetActive(false);
			}

			cam.transform.position = Vector3.Lerp(nextPos, lastPos, perc);
			cam.transform.eulerAngles = Vector3.Lerp(nextEulerAngles, lastEulerAngles, perc);
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// Tweens obj from path[0]'s pose to path[1]'s, then sets the exact end pose, because the last
	/// eased frame may not land on it.
	/// </summary>
	IEnumerator MoveAndScale (Transform obj, Transform[] path, float dur, Tools.Flavor flavor) {
		Vector3 startPos = path[0].position;
		Vector3 startScale = path[0].localScale;
		Vector3 endPos = path[1].position;
		Vector3 endScale = path[1].localScale;
		float time = 0f;
		
		while (time < dur) {
			time += Time.deltaTime;
			float complete = Tools.Juice(time / dur, flavor);
			obj.position = Vector3.Lerp(startPos, endPos, complete);
			obj.localScale = Vector3.Lerp(startScale, endScale, complete);
			yield return new WaitForEndOfFrame();
		}
		
		obj.position = endPos;
		obj.localScale = endScale;
	}

	/// <summary>
	/// Position-only version of the same tween, ending exactly at end.
	/// </summary>
	IEnumerator Move (Transform obj, Vector3 start, Vector3 end, float dur, Tools.Flavor flavor) {
		float time = 0f;
		
		while (time < dur) {
			time += Time.deltaTime;
			float complete = Tools.Juice(time / dur, flavor);
			obj.position = Vector3.Lerp(start, end, complete);
			yield return new WaitForEndOfFrame();
		}
		
		obj.position = end;
	}

	/// <summary>
	/// Both scalars apply to the scale obj has on entry, so calls compound: a scale of 2 with 0.5 →
	/// 1 animates from 1 to 2.
	/// </summary>
	IEnumerator ZoomIn (Transform obj, float startScalar, float endScalar, float dur, Tools.Flavor flavor) {
		Vector3 startScale = obj.localScale * startScalar;
		Vector3 endScale = obj.localScale * endScalar;
		float time = 0f;
		
		while (time < dur) {
			time += Time.deltaTime;
			float complete = Tools.Juice(time / dur, flavor);
			obj.localScale = Vector3.Lerp(startScale, endScale, complete);
			yield return new WaitForEndOfFrame();
		}
		
		obj.localScale = endScale;
	}

	/// <summary>
	/// Shrinks to scalar × the entry scale, then restores the entry scale and deactivates the
	/// object, so the next time it is shown it starts at full size.
	/// </summary>
	IEnumerator ZoomOut (Transform obj, float scalar, float dur, Tools.Flavor flavor) {
		Vector3 startScale = obj.localScale;
		Vector3 endScale = startScale * scalar;
		float time = 0f;
		
		while (time < dur) {
			time += Time.deltaTime;
			float complete = Tools.Juice(time / dur, flavor);
			obj.localScale = Vector3.Lerp(startScale, endScale, complete);
			yield return new WaitForEndOfFrame();
		}
		
		obj.localScale = startScale;
		obj.gameObject.SetActive(false);
	}

	/// <summary>
	/// startAlpha is only reached through the lerp on the first frame. Afterwards alpha is reset to
	/// 1 and the object hidden, so the text is opaque the next time it is activated.
	/// </summary>
	IEnumerator FadeOut (Text text, float startAlpha, float endAlpha, float dur, Tools.Flavor flavor) {
		float time = 0f;
		
		while (time < dur) {
			time += Time.deltaTime;
			float complete = Tools.Juice(time / dur, flavor);
			float alpha = Mathf.Lerp(startAlpha, endAlpha, complete);
			Color color = text.color;
			color.a = alpha;
			text.color = color;
			yield return new WaitForEndOfFrame();
		}
		
		Color finalColor = text.color;
		finalColor.a = 1f;
		text.color = finalColor;
		text.gameObject.SetActive(false);
	}

	/// <summary>
	/// Clones six racers. The template is deactivated only after cloning, so the clones keep the
	/// template's active state. Index 0 is marked as the player.
	/// </summary>
	public void Make () {
		this.players = new Player[6];
		for (int i = 0; i < 6; i++) {
			var playerObj = Instantiate(playerTemplate);
			players[i] = playerObj.GetComponent<Player>();
		}
		playerTemplate.SetActive(false);
		players[0].isPlayer = true;
		players[0].playerIndex = 0;
	}

	/// <summary>
	/// Fisher–Yates shuffle: each slot swaps with a random slot from i to the end, because the
	/// integer Random.Range excludes its upper bound.
	/// </summary>
	void Reshuffle (ref int[] arr) {
		for (int i = 0; i < arr.Length; i++) {
			int temp = arr[i];
			int index = Random.Range(i, arr.Length);
			arr[i] = arr[index];
			arr[index] = temp;
		}
	}

	/// <summary>
	/// Three sublevels per level, counted from 1: level 2, sublevel 1 gives 4.
	/// </summary>
	int GetTotalLevelNum() {
		int levelNum = Saver.GetInt("current_level", 1);
		int sublevelNum = Saver.GetInt("current_sublevel", 1);
		return (levelNum - 1) * 3 + sublevelNum;
	}

	public bool IsVisionOn() {
		return wall.visionOn;
	}

	public void Setup () {
		Debug.Log("setup");
		var levelNum = Saver.GetInt("current_level", 1);
		// The colour cycles with the level: with 4 colours, level 5 uses index 0. The same index
		// reads dangerColors, so that array needs at least as many entries.
		var colChos = (levelNum - 1) % floorColors.Length;
		// Every material except the last two gets the base colour; the second-to-last gets it at
		// 70% brightness and the last at 65%, with alpha unchanged.
		for (int i = 0; i < floorMats.Length - 2; i++) {
			floorMats[i].color = floorColors[colChos];
		}
		
		Color temp = floorColors[colChos];
		float sideDarkScalar = 0.7f;
		temp.r *= sideDarkScalar;
		temp.g *= sideDarkScalar;
		temp.b *= sideDarkScalar;
		floorMats[floorMats.Length - 2].color = temp;

		temp = floorColors[colChos];
		float bottomDarkScalar = 0.65f;
		temp.r *= bottomDarkScalar;
		temp.g *= bottomDarkScalar;
		temp.b *= bottomDarkScalar;
		floorMats[floorMats.Length - 1].color = temp;

		dangerMat.color = dangerColors[colChos];

		finishOrder.Clear();

		// Zero-based template index; past the last template, a random one is chosen each time.
		int currLevel = GetTotalLevelNum() - 1;
		if (currLevel >= levelTemplates.Length) {
			currLevel = Random.Range(0, levelTemplates.Length);
		}
		GameObject levelObj = levelTemplates[currLevel];
		// The previous level copy is destroyed; Unity defers the actual removal to the end of the
		// frame.
		if (level) {
			Destroy(level);
		}
		level = Instantiate(levelObj);
		
		level.SetActive(true);

		Level levelComp = level.GetComponent<Level>();
		// The net result is level = startSpan[1] + (level − span[0]), which moves the new level so
		// its span[0] lands exactly on startSpan[1].
		Vector3 levelFromSpanStart = level.transform.position - levelComp.span[0].transform.position;
		Vector3 startFinishSpanDiff = startSpan[1].transform.position - startObject.transform.position;
		Vector3 synthesizedStart = startObject.transform.position + startFinishSpanDiff + levelFromSpanStart;
		level.transform.position = synthesizedStart;
		
		level.SetActive(true);

		// Read after the move, so span[1] is at its final place. endObject is then offset from
		// span[1] by the same vector it had from endSpan[0].
		Vector3 spanEndFromLevel = levelComp.span[1].transform.position - level.transform.position;
		Vector3 endSpanDiff = endObject.transform.position - endSpan[0].transform.position;
		Vector3 synthesizedEnd = level.transform.position + spanEndFromLevel + endSpanDiff;
		endObject.transform.position = synthesizedEnd;
		
		levelObj.SetActive(false);
		
		startSpan[0].SetActive(false);
		startSpan[1].SetActive(false);
		endSpan[0].SetActive(false);
		endSpan[1].SetActive(false);
		levelComp.span[0].SetActive(false);
		levelComp.span[1].SetActive(false);
		startSpan[0].SetActive(false);
		
		// arr[i] becomes the lane of racer i, and playerIndicesByLane records the reverse mapping.
		int[] arr = {0, 1, 2, 3, 4};
		playerIndicesByLane = new int[5];
		Reshuffle(ref arr);
		// With a start x of 0 and a separation of 2, the lanes fall at −4, −2, 0, 2 and 4.
		float firstPlayerX = startObject.transform.position.x - 2f * playerSeparation;
		for (int i = 0; i < 5; i++) {
			int lane = arr[i];
			Vector3 playerPos = new Vector3(firstPlayerX + lane * playerSeparation, startObject.transform.position.y + playerVertDistFromStart, startObject.transform.position.z + playerZDistFromStart);
			players[i].transform.position = playerPos;
			playerIndicesByLane[lane] = i;
		}
		// players[5] stands on the end piece, raised by the same vertical offset as the racers.
		players[5].transform.position = endObject.transform.position + Vector3.up * playerVertDistFromStart;

		// Up to 50 random draws look for 4 distinct names. If too few distinct names turn up, the
		// loop below pads the list with names that may repeat.
		List<string> names = new List<string>();
		for (int i = 0; i < 50; i++) {
			if (names.Count == 4) {
				break;
			}
			var name = this.names[Random.Range(0, this.names.Length)];
			if (!names.Contains(name)) {
				names.Add(name);
			}
		}
		while (names.Count < 4) {
			names.Add(this.names[Random.Range(0, this.names.Length)]);
		}
		// Only AI racers 1–4 are dressed here; players[0]'s persona is set in
		// TitleSceneToGameScene.
		for (int i = 1; i < 5; i++) {
			players[i].SetPersona(Random.Range(0, players[i].personas.Length), names[i - 1]);
			players[i].playerIndex = i;
		}
		for (int i = 0; i < 5; i++) {
			players[i].ApproachStartingLine();
		}
		players[5].SetPersona(Random.Range(0, players[5].personas.Length), "");
		this.wall.monitorPlayer = players[5];
	}

	/// <summary>
	/// Valid lanes are 0–4, after Setup has filled the mapping.
	/// </summary>
	public Player GetPlayerAtLane (int i) {
		return players[playerIndicesByLane[i]];
	}

	/// <summary>
	/// Overwrites the inspector intro angle with the camera's scene angle, and hides the templates
	/// so only instantiated copies are visible.
	/// </summary>
	void Start () {
		HapticSetup();
		camStartEulerAngles = cam.transform.eulerAngles;
		for (int i = 0; i < levelTemplates.Length; i++) {
			levelTemplates[i].SetActive(false);
		}
	}

	void Update () {
		// Keeps the wall's monitor at a fixed offset from the end piece once all six racers exist.
		if (players.Length > 5) {
			if (endObject) {
				wall.monitor.transform.position = endObject.transform.position + new Vector3(0f, 1.6f, 7.7f);
			}
		}

		if (raceActive) {
			float totalRaceDist = finishLine.transform.position.z - startObject.transform.position.z;
			// Fraction of the start-to-finish distance along z: start 0, finish 100 and player at
			// 25 gives 0.25. Values outside 0–1 are passed on as they are.
			float percComplete = (players[0].transform.position.z - startObject.transform.position.z) / totalRaceDist;
			raceProgressBar.Set(percComplete);

			// The halt flag follows the touch: it is on while any finger is down. The tutorial
			// hint goes away at the first touch past 20% progress.
			if (Input.touchCount > 0) {
				players[0].haltActive = true;
				
				if (tutText.active && percComplete > 0.2f) {
					tutText.SetActive(false);
				}
			}
			else {
				players[0].haltActive = false;
			}
		}
	}

	void LateUpdate () {
		
		// Runs after the frame's movement and pauses while players[0].gettingRagged is set.
		if (raceActive && !players[0].gettingRagged) {
			Vector3 camFollowPos = players[0].transform.position + camFollowOffset;
			Vector3 camCurrentPos = cam.transform.position;
			cam.transform.position = Vector3.Lerp(camCurrentPos, camFollowPos, camFollowAmount);
		}
	}

	/// <summary>
	/// Uses JNI to read Android's VIRTUAL_KEY feedback constant and the current activity's
	/// mUnityPlayer field.
	/// </summary>
	void HapticSetup () {
		var javaClass = new AndroidJavaClass("android.view.HapticFeedbackConstants");
		hapticFeedbackConstantsKey = javaClass.GetStatic<int>("VIRTUAL_KEY");

		var unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var currentActivity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
		unityPlayer = currentActivity.Get<AndroidJavaObject>("mUnityPlayer");
	}

	/// <summary>
	/// Returns false when vibration is off; otherwise returns the result of the Java
	/// performHapticFeedback call.
	/// </summary>
	public bool Haptic () {
		if (!vibeOn) {
			return false;
		}
		return unityPlayer.Call<bool>("performHapticFeedback", hapticFeedbackConstantsKey);
	}
}
