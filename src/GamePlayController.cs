/*
 * Runs one gameplay scene using shared state in GameManager. OnEnable resets the per-round
 * counters. Start picks the skill icons, background and weather from the current stage, and Update
 * copies player level, coins and health counts into text meshes each frame. Win runs a coroutine
 * that advances and unlocks the next stage, waits, saves, shows the win panel and pays the stage
 * bonus, while Lose places a lose panel under pointMid. Button handlers pause, resume, change
 * speed or reload scenes, and localTimeScale keeps the chosen speed so resuming restores it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class GamePlayController : MonoBehaviour {
	public GameObject systemPause;
	public GameObject systemWin;
	public GameObject HandTutorial;
	public GameObject DOG;
	public tk2dTextMesh texhMeshlevelPlayer;
	public tk2dTextMesh texhMeshTotalcoin;
	public tk2dTextMesh[] texhMeshWinLose;
	public tk2dTextMesh texhMeshnumberHealth;
	public tk2dTextMesh texhMeshnumberBigHeath;
	public tk2dSprite skill1;
	public tk2dSprite skill2;
	public tk2dTextMesh texhMeshStage;
	private int localBonus;
	private int Bonus;
	private int localStage;
	private int idBG;
	public Transform pointBg;
	public Transform pointWeather;
	/// <summary>
	/// Bonus per stage, read at index stage minus one, with 60 entries for stages 1 to 60; stage 10
	/// reads index 9 and pays 3000.
	/// </summary>
	private int[] tienthuong = new int[]{500,500,500,500,500,1000,1000,1500,1500,3000,1500,1500,2000,2000,2500,2500,2500,2500,2500,5000,3000,3000,3000,3000,3000,3000,3000,3000,3000,8000,3500,3500,3500,3500,3500,4000,4000,4000,4000,10000,4500,4500,5000,5000,5500,5500,6000,6500,7000,15000,8500,8500,8500,9000,9500,10000,11000,15000,20000,30000};
	private GameObject AudioC;
	public AudioClip[] AudioClipClip;
	public SpawnEnemy _spawn;
	private int randomMusic;
	public Transform pointMid;
	private string[] nameSkill1 = new string[]{"BT_skill1_none","BT_skill1_gay","BT_skill1_vuot","BT_skill1_daoto","BT_skill1_kiem","BT_skill1_daonho","BT_skill1_cung","BT_skill1_kich","BT_skill1_axe","BT_skill1_zed"};
	private string[] nameSkill2 = new string[]{"BT_skill2_none","BT_skill2_gay","BT_skill2_vuot","BT_skill2_daoto","BT_skill2_kiem","BT_skill2_daonho","BT_skill2_cung","BT_skill2_kich","BT_skill2_axe","BT_skill2_zed"};
	/// <summary>
	/// Start disables entries 1 to 4 and 6 during the first play, and StopGame disables entry 5
	/// after the first win.
	/// </summary>
	readonly string[] gameobjectname = new string[] {"Attack","Skill1","Skill2","HelpHealth","Pause","replay","Slide","HelpBigHealth"};
	private float localTimeScale = 1;

	void Awake(){
		// The integer Random.Range excludes its maximum, so this yields 0, 1 or 2 and
		// AudioClipClip needs at least three clips.
		randomMusic = Random.Range (0, 3);
		AudioC = GameObject.FindGameObjectWithTag ("Audio");
		AudioC.GetComponent<AudioSource> ().clip = AudioClipClip [randomMusic];
		AudioC.GetComponent<AudioSource> ().Play ();
		// The matching removal in OnDestroy stops the rating singleton from calling back into a
		// destroyed controller.
		UniRate.Instance.OnUserAttemptToRate += OnUserAttemptToRate;
	}
	void OnEnable(){
		AdsVideoController.RequestInterstitial ();
		// Pausing sets the time scale to 0 and the map button loads a scene without restoring it,
		// so it is reset here.
		Time.timeScale = 1;
		GameManager.AllEnemy.Clear ();
		GameManager.AllBoom.Clear ();
		GameManager.numberKill = 0;
		GameManager.TotalgoldStage = 0;
		GameManager.CoinBonusEnemyDie = 0;
		GameManager.hesotangdame = 1;
		GameManager.isBossDeath = false;
		GameManager.isWin = false;
	}

	void OnDestroy(){
		UniRate.Instance.OnUserAttemptToRate -= OnUserAttemptToRate;
	}

	// Use this for initialization
	void Start () {
		// StopGame counts this per-play counter in threes to choose between the rating prompt and
		// an ad.
		GameManager.numberRate++;
		skill1.SetSprite (nameSkill1 [GameManager.indexVukhi]);
		skill2.SetSprite (nameSkill2 [GameManager.indexVukhi]);
		if (GameManager.Dog > 0) {
			DOG.SetActive (true);
		}
		localStage = GameManager.stage;
		// Stages 1 to 60 use ten stages per background, so stage 1 to 10 gives 0 and stage 51 to
		// 60 gives 5. Stage 61 is the endless mode, which picks a background from 0 to 5 and
		// leaves Bonus at 0.
		if (localStage < 61) {
			idBG = (localStage - 1) / 10;
			Bonus = tienthuong [localStage - 1];
			localBonus = Bonus;
			texhMeshStage.text = localStage.ToString ();
		}
		if (localStage == 61) {
			idBG = Random.Range (0, 6);
			texhMeshStage.text = "Endless" ;
		}
		RandomWeather ();
		InstanceBackground ();
		if (GameManager.Tutorial == 0) {
			GameObject.Find (gameobjectname [1]).GetComponent<Collider> ().enabled = false;
			GameObject.Find (gameobjectname [2]).GetComponent<Collider> ().enabled = false;
			GameObject.Find (gameobjectname [3]).GetComponent<Collider> ().enabled = false;
			GameObject.Find (gameobjectname [4]).GetComponent<Collider> ().enabled = false;
			GameObject.Find (gameobjectname [6]).GetComponent<Collider> ().enabled = false;
		}
	}
	void RandomWeather(){
		// A value of 3 spawns no weather, so one play in four has none.
		int ws = Random.Range (0, 4);
		if (ws < 3) {
			GameObject W = (GameObject)Instantiate (Resources.Load ("Weather/" + ws));
			W.transform.parent = pointWeather;
			W.transform.localPosition = Vector3.zero;
		}
	}
	// Update is called once per frame
	void Update () {
		texhMeshlevelPlayer.text = GameManager.levelPlayer.ToString();
		texhMeshTotalcoin.text = GameManager.TotalCoin.ToString();
		texhMeshnumberHealth.text = GameManager.numberHealth.ToString();
		texhMeshnumberBigHeath.text = GameManager.numberBigHealth.ToString();
	}
	void OnUserAttemptToRate(){
		GameManager.rate = 1;
	}
	void InstanceBackground(){
		GameObject bg = (GameObject)Instantiate(Resources.Load("BG/"+idBG));
		bg.transform.parent = pointBg;
		bg.transform.localPosition = Vector3.zero;
	}
	public void SinhStage1(){
		_spawn.InstanceEnemy ();
	}
	public void Win(){
		StartCoroutine (StopGame ());
	}
	public void Lose(){
		GameObject sysLose = Instantiate (Resources.Load ("systemLose")) as GameObject;
		sysLose.transform.parent = pointMid;
		sysLose.transform.localPosition = Vector3.zero;
	}

	//---------- cac ham onclick-------------/

	public void OnclickPause(){
		systemPause.SetActive (true);
		Time.timeScale = 0;
	}
	public void OnclickContinue(){
		systemPause.SetActive (false);
		Time.timeScale = localTimeScale;
	}
	public void OnclickMap(){
		SceneManager.LoadScene("SelectMap");
	}
	public void OnclickNext(){
		GameManager.stage = localStage + 1;
		SceneManager.LoadScene("GamePlay");
	}
	public void OnclickRestart(){
		GameManager.stage = localStage;
		SceneManager.LoadScene("GamePlay");
	}
	public void MyTimeScale(tk2dUIItem item){
		// This toggles only between exactly 1 and 1.3. While paused at 0 neither branch runs.
		if (Time.timeScale == 1) {
			Time.timeScale = 1.3f;
			localTimeScale = 1.3f;
			item.GetComponent<tk2dSprite>().SetSprite("x2");
		}
		else if(Time.timeScale == 1.3f){
			Time.timeScale = 1;
			localTimeScale = 1;
			item.GetComponent<tk2dSprite>().SetSprite("x1");
		}
	}
	// END ---------- cac ham onclick-------------/ 
	IEnumerator StopGame(){
		AudioController.Instance.SoundWinner ();
		if (GameManager.Tutorial == 0) {
			GameManager.Tutorial++;
		}
		// Stage is advanced before the wait and the save so the unlock check and the save see the
		// following level; the cap keeps it at 60.
		if (GameManager.stage < 60) {
			GameManager.stage++;
		}
		if (!GameManager.isHard) {
			if (GameManager.stage > GameManager.key_stage) {
				GameManager.key_stage = GameManager.stage;
			}
		} else {
			if (GameManager.stage > GameManager.key_stageHard) {
				GameManager.key_stageHard = GameManager.stage;
			}
		}
		// WaitForSeconds counts scaled time, so at 1.3 speed the delay is shorter in real time.
		yield return new WaitForSeconds (2.5f);
		SaveGameController.SaveGame ();
		Time.timeScale = 1;
		systemWin.SetActive (true);
		// A player who has not rated gets a prompt when numberRate is a multiple of 3. Otherwise
		// an ad shows once numberRate reaches 3, so an unrated player at 4 sees an ad and at 6
		// sees the prompt.
		if (GameManager.rate < 1 && GameManager.numberRate % 3 == 0)
			UniRate.Instance.PromptIfNetworkAvailable ();
		else if (GameManager.numberRate >= 3) {
			AdsVideoController.ShowAdFull ();
		}
		//---- hiển thị tiền thưởng của stage---------------//
		texhMeshWinLose[0].text = GameManager.numberKill.ToString();
		texhMeshWinLose[0].Commit();
		texhMeshWinLose[1].text = GameManager.TotalgoldStage.ToString();
		texhMeshWinLose[1].Commit();
		if (!GameManager.isHard) {
			// Indexed by the stage just played, localStage, since stage has already moved on.
			if (GameManager.BonusStage [localStage - 1] == -1) {
				GameManager.BonusStage [localStage - 1]++;
			}
			else {
				Bonus = localBonus / 5;
			}
		}
		else{ // chế độ khó
			if(GameManager.BonusStageHard[localStage - 1] == -1){
				GameManager.BonusStageHard[localStage - 1]++;
			}else{
				Bonus = localBonus / 5;
			}
		}
		texhMeshWinLose[2].text = Bonus.ToString();
		texhMeshWinLose[2].Commit();
		GameManager.TotalCoin += Bonus;
		//---- end hiển thị tiền thưởng của stage---------------//
		if (GameManager.Tutorial == 1) {
			GameObject.Find (gameobjectname [5]).GetComponent<Collider> ().enabled = false;
			HandTutorial.SetActive (true);
		}
	}
}
