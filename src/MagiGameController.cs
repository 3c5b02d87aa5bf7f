/*
 * Runs a four-slot game in which objects gain EXP, merge and level up, and keeps its state in
 * PlayerPrefs. Awake fills in missing PlayerPrefs defaults, then FirstSetter rebuilds ObjectList
 * from the "GameStatus" string. Each frame, Update animates the point gauge, adds points for
 * elapsed real time, runs the bonus-mode clock and, only in the Play state, handles press, tap,
 * drag and drop through DragCheck. Each ObjectList entry is either that slot's placeholder from
 * ob[] or a generated object, and the slot number is kept in MagiObjectStatus.index. Most changes
 * end with GameStateSaver, which writes the slot string and LastSaveTime.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;                  //UIパーツを使うのに必要
using System.Collections;

public class MagiGameController : MonoBehaviour {

	private Camera mainCam;

	/// <summary>
	/// Set when Fire1 goes down and cleared when it comes up; DragCheck returns it, so Play drags
	/// only while the button is held.
	/// </summary>
	private bool tap_flg;

	/// <summary>
	/// Holds the result of the latest AreaCheckReply call, whichever object that call tested,
	/// including the checks made by DropAreaCheck.
	/// </summary>
	private bool area_flg;

	/// <summary>
	/// While true, each Play frame adds to TappingTimer; TappingItem sets it only for items whose
	/// TappingPossible is set.
	/// </summary>
	private bool tappingTimer_flg;

	/// <summary>
	/// The ob[] placeholder of the slot the pressed item came from. It is where a returned item
	/// moves back to and what goes back into ObjectList when the item leaves that slot.
	/// </summary>
	private GameObject BaseObject;

	/// <summary>
	/// The slot object that accepts the drop at release, or DeleteArea when the item is released
	/// over it.
	/// </summary>
	private GameObject DropObject;

	/// <summary>
	/// The object found under the pointer on press; cleared once a tap or drop has been handled.
	/// </summary>
	private GameObject DragItem;

	/// <summary>
	/// Seconds the current press has lasted; below TappingMargin a release counts as a tap, above
	/// it ObjectDrag moves the item.
	/// </summary>
	private float TappingTimer;

	/// <summary>
	/// ObjectList position of DragItem; DropIndex below is the position of the target slot.
	/// </summary>
	private int DragIndex;

	private int DropIndex;

	private Vector3 TouchPosition;

	/// <summary>
	/// Whole seconds left in bonus mode, shown through TimeText.
	/// </summary>
	private int AutoTime;

	/// <summary>
	/// True while bonus mode runs: Update then calls BonusTime each frame, and the flag is passed
	/// to MagiPointSaver.SubtractionPoint and picks the tap effect.
	/// </summary>
	public bool AutoFlg;

	/// <summary>
	/// Collects Time.deltaTime so that bonus ticks happen at fixed intervals rather than every
	/// frame.
	/// </summary>
	private float AutoUpDateTime;

	/// <summary>
	/// Update runs Play only in the Play state, so every other state stops input handling.
	/// </summary>
	private enum State{Play,Picture,Trade,Message,Ready}

	private State state;

	public MagiObjectManager ObjectManager;

	public AdMob adMob;

	public Text PointText;

	public Text AutoTimeText;

	public Text RebootTimeText;

	/// <summary>
	/// One placeholder per slot, indexed by slot number; they mark empty slots and give the home
	/// positions.
	/// </summary>
	public GameObject[] ob;

	/// <summary>
	/// One Animator per slot, driven by the "Number" integer (MagicNum) and the "loopFlg" bool.
	/// </summary>
	public GameObject[] magic;

	public GameObject[] menu;

	public GameObject MessagePnl;

	/// <summary>
	/// Particle prefabs: [0] crystal opened, [1] crystal discarded, [2] level-up below level 40,
	/// [3] level-up at 40 and above.
	/// </summary>
	public GameObject[] CrystalPar;
	/// <summary>
	/// The crystal whose choice panel is open; TapToCrystal sets it and ChangeMonster or
	/// DestroyCrystal consumes it.
	/// </summary>
	private GameObject CrystalObject;
	/// <summary>
	/// Marks that the message panel is showing a crystal choice, so CancelButton also discards the
	/// crystal.
	/// </summary>
	private bool CrystalFlg;

	public GameObject ParParent;

	public GameObject DeleteArea;

	public GameObject InjectionNumber;

	/// <summary>
	/// Set by DropAreaCheck when the release lands on a slot that does not accept the drop; the
	/// other three fields hold that slot's occupant, its position and whether the delete area was
	/// hit.
	/// </summary>
	private bool ReplacementFlg;
	private GameObject ReplaceItem;
	private Vector3 ReplacePos;
	private bool DeleteFlg;

	private int AutoCount;

	/// <summary>
	/// One-based slot number of the object carrying the injection effect; 0 means no slot is
	/// marked.
	/// </summary>
	private int injectionIndex;

	/// <summary>
	/// Points granted by the last welcome panel, kept so DoublePoint can grant the same amount
	/// again.
	/// </summary>
	private float AddPoint;

	/// <summary>
	/// Always four entries in slot order once FirstSetter has run.
	/// </summary>
	public ArrayList ObjectList = new ArrayList();

	void Awake()
	{

		// デバッグ用
		Debug.Log(PlayerPrefs.GetString("GameStatus"));

		// MainBGM is muted and unmuted by the bonus-mode methods.
		MainBGM = GameObject.Find("SoundController");

        // 最初は準備状態
        state = State.Ready;

        // タイムアタック開始日がなかったら当日に設定
        if (!PlayerPrefs.HasKey("TimeAttack")) {
            // Stores the first-launch time under "TimeAttack"; later launches keep it.
            PlayerPrefs.SetInt("TimeAttack", MagiTimer.GetUnixTime(System.DateTime.Now));
        }

        // 魔力がなかったら魔力を付与
        if (!PlayerPrefs.HasKey("magiPoint")){
            PlayerPrefs.SetFloat("magiPoint", MagiNumberSetting.FirstPoint());
        }

        // 到達レベルを未到達に設定
        if (!PlayerPrefs.HasKey("MaxLevel"))
        {
            PlayerPrefs.SetInt("MaxLevel", 1);
        }

		// ダイヤ出現から経過した時間がない場合リセット
		if (!PlayerPrefs.HasKey("LastCrystalTime")) {
			// Starts the crystal clock one full respawn period in the past, so the wait is already
			// over once the first second has passed.
			PlayerPrefs.SetInt("LastCrystalTime", MagiTimer.GetUnixTime(DateTime.Now)- MagiNumberSetting.CrystalRespawnTime);
		}

        // 100レベル到達で課題達成ボタン表示
        if (PlayerPrefs.GetInt("MaxLevel") >= 100)
        {
            CompBt.SetActive(true);
        }else{
            CompBt.SetActive(false);
        }

		if (PlayerPrefs.GetInt("MaxLevel") < 100) {
			// The division is integer division before FloorToInt, so MaxLevel 1–10 gives 0, 37
			// gives 36/10 = 3 and 99 gives 9; level 100 and above is held at 9.
			MagicNum = Mathf.FloorToInt((PlayerPrefs.GetInt("MaxLevel")-1)/10);
		} else {
			MagicNum = 9;
		}
		for (int i = 0; i < magic.Length; i++) {
			magic[i].GetComponent<Animator> ().SetInteger ("Number", MagicNum);
		}

		injectionIndex = 0;

		AutoTime = 0;
		mainCam = Camera.main;
		tap_flg = false;
		area_flg = false;
        tappingTimer_flg = false;
		AutoFlg = false;

		DragItem = null;

		TappingTimer = 0;

		// Gives PointUp a base time on first launch so no time-based points are granted at once.
		if (!PlayerPrefs.HasKey("LastUpdateTime")) {
			PlayerPrefs.SetInt("LastUpdateTime", MagiTimer.GetUnixTime(DateTime.Now));
		}

		// ゲームの状態を生成
		FirstSetter();
	}

    /// <summary>
    /// On resume the state is forced back to Play, whatever panel or menu had changed it.
    /// </summary>
    void OnApplicationPause(bool pauseStatus){
        if (pauseStatus == false){
            ChangeState(0);
        }
    }

	// Update is called once per frame
	void Update ()
	{

		// These three run every frame in every state; only the switch below depends on state.
		PowerView();

		// ポイント上昇
		PointUp();

		// リブート操作
		AutoModeReboot();


		// While bonus mode runs, BonusTime ticks the clock. Otherwise a slot still marked by
		// injectionIndex gets one more InjectionEF call and the mark is cleared, so this runs only
		// once after the mark was last set.
		if (AutoFlg) {
			BonusTime();
		}else if (injectionIndex > 0){
			GameObject obj = (GameObject)ObjectList[injectionIndex-1];
			obj.GetComponent<MagiObjectDestroyer>().DestroyObj.transform.GetChild(0).GetComponent<MagiMButtonMoveController>().InjectionEF();
			injectionIndex = 0;
		}

		// Only Play reads input; Picture, Trade, Message and Ready leave the scene idle.
		switch (state)
		{
		    case State.Play:
		        Play();
		        break;
		    case State.Picture:
		        break;
		    case State.Trade:
		        break;
		    case State.Message:
		        break;
		    case State.Ready:
		        break;
		    default:
		        Play();
		        break;
		}
	}

	void Play(){
		// Escape quits only in the Play state, because Play is the only place it is read.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
		// ドラッグ 移動
		if (DragCheck() && (area_flg) && (DragItem.GetComponent<MagiObjectStatus>().Draggable)) {
				ObjectDrag(DragItem);
		}

		// タッピング可能タイマー操作
		if (tappingTimer_flg) {
			TappingTimerSet();
		}
	}

	/// <summary>
	/// Rebuilds the four slots from "GameStatus". A saved string is used only if it holds exactly
	/// four ':' terminators. Anything else, or no saved key, gives a fresh board with a level-1
	/// object in slot 0 and placeholders in slots 1–3.
	/// </summary>
	void FirstSetter(){
		if (PlayerPrefs.HasKey("GameStatus")) {
		   // Counts colons by comparing the length before and after they are removed; for example
		   // "3,12.5:0:00:1,0:" has 4.
		   if ((PlayerPrefs.GetString("GameStatus").Length - PlayerPrefs.GetString("GameStatus").Replace(':'.ToString(), String.Empty).Length) == 4) {
				int n = 0;
				foreach (string st in GameStateLoader(PlayerPrefs.GetString("GameStatus"))) {
					// The entry kinds follow GameStateSaver: "0" is an empty slot, "00" a crystal
					// (made with Generate(0)), and "level,exp" a levelled object.
					if (st == "0") {
						ObjectList.Add(ob[n]);
					}else if (st == "00"){
						GameObject Obj = ob[n].GetComponent<MagiObjectGenerator>().Generate(0);
						ObjectList.Add(Obj);
						magic[n].GetComponent<Animator>().SetInteger("Number", MagicNum);
						magic[n].GetComponent<Animator>().SetBool("loopFlg", true);
					}else{
						GameObject Obj = ob[n].GetComponent<MagiObjectGenerator>().Generate(int.Parse(st.Substring(0, st.IndexOf(","))));
						// EXP is the text after the comma, so "3,12.5" restores level 3 with EXP
						// 12.5.
						Obj.GetComponent<MagiObjectStatus>().EXP = float.Parse(st.Substring(st.IndexOf(",")+1, st.Length-st.IndexOf(",")-1));
						ObjectList.Add(Obj);
						magic[n].GetComponent<Animator>().SetInteger("Number", MagicNum);
						magic[n].GetComponent<Animator>().SetBool("loopFlg", true);
						GageSetter(n, Obj);
					}
					n++;
				}
			}else{
				for (int i = 0; i < 4; i++) {
					if (i > 0) {
						ObjectList.Add(ob[i]);
					}else{
						ObjectList.Add(ob[i].GetComponent<MagiObjectGenerator>().Generate(1));
					}
				}
			}
		}else{
			for (int i = 0; i < 4; i++) {
				if (i > 0) {
					ObjectList.Add(ob[i]);
				}else{
					ObjectList.Add(ob[i].GetComponent<MagiObjectGenerator>().Generate(1));
				}
			}
		}
		// Input handling starts only after the board is built, since Update skips Play while the
		// state is Ready.
		state = State.Play;
	}

	/// <summary>
	/// Works out bonus-mode time that passed while the game was closed. If the stored end time
	/// already covers a full AutoTimer, only the cooldown display is refreshed. If the window is
	/// still open, the seconds since LastSaveTime are simulated and bonus mode resumes. If the
	/// window has closed, only the part of the window after LastSaveTime is simulated and
	/// AutoEndTime is recorded.
	/// </summary>
	void AutoTimerStateCheck(){
		if (PlayerPrefs.HasKey("AutoStartTime")) {
			if (PlayerPrefs.HasKey("AutoEndTime") && PlayerPrefs.GetInt("AutoEndTime") - PlayerPrefs.GetInt("AutoStartTime") >= MagiNumberSetting.AutoTimer) {
				AutoModeReboot();
			}else if (MagiTimer.GetUnixTime(DateTime.Now) - PlayerPrefs.GetInt("AutoStartTime") < MagiNumberSetting.AutoTimer) {
				bool Duplication = false;
				float ElapsedTime = MagiTimer.GetUnixTime(DateTime.Now) - PlayerPrefs.GetInt("LastSaveTime");
				int n = 0;
				GameObject InjObj = null;
				// Four injections are counted per elapsed second, so AutoCount drops by
				// ElapsedTime * 4 up front.
				PlayerPrefs.SetInt("AutoCount", PlayerPrefs.GetInt("AutoCount") - ((int)ElapsedTime * 4));
				// Each pass picks a target and either spends all remaining time on it or spends
				// the time needed for one level-up and loops again. A target at level 100 or at
				// level 0 ends the loop.
				while (ElapsedTime > 0.0f) {
					// Picks the lowest nonzero level. n keeps its value between passes and is
					// raised with each level-up. When levels tie, Duplication lets only the first
					// tying object seen in a pass take over InjObj.
					foreach (GameObject Obj in ObjectList) {
						if (n == 0) {
							n = Obj.GetComponent<MagiObjectStatus>().Level;
							InjObj = Obj;
						}else if (n == Obj.GetComponent<MagiObjectStatus>().Level) {
							if (!Duplication) {
								Duplication = true;
								InjObj = Obj;
							}
						}else if (n > Obj.GetComponent<MagiObjectStatus>().Level) {
							if (Obj.GetComponent<MagiObjectStatus>().Level != 0) {
								n = Obj.GetComponent<MagiObjectStatus>().Level;
								InjObj = Obj;
							}
						}
					}
					if (InjObj.GetComponent<MagiObjectStatus>().Level > 0) {
						if (InjObj.GetComponent<MagiObjectStatus>().Level != 100) {
							// The injections still due (ElapsedTime * 4 plus the AutoCount % 4
							// remainder) times InjectionPoint are compared with
							// LevelUpEx[Level-1], the EXP needed to leave the current level.
							if (((InjObj.GetComponent<MagiObjectStatus>().EXP + ((ElapsedTime * 4) + (PlayerPrefs.GetInt("AutoCount") % 4)) * MagiNumberSetting.InjectionPoint())) < MagiNumberSetting.LevelUpEx[InjObj.GetComponent<MagiObjectStatus>().Level-1]) {
								InjObj.GetComponent<MagiObjectStatus>().EXP += ((ElapsedTime * 4) + (PlayerPrefs.GetInt("AutoCount") % 4)) * MagiNumberSetting.InjectionPoint();
								PlayerPrefs.SetInt("AutoCount", PlayerPrefs.GetInt("AutoCount") - (PlayerPrefs.GetInt("AutoCount") % 4));
								ElapsedTime = 0;
								GageSetter(InjObj.GetComponent<MagiObjectStatus>().index, InjObj);
							}else if (((InjObj.GetComponent<MagiObjectStatus>().EXP + (ElapsedTime * 4) * MagiNumberSetting.InjectionPoint())) < MagiNumberSetting.LevelUpEx[InjObj.GetComponent<MagiObjectStatus>().Level-1]) {
								if ((InjObj.GetComponent<MagiObjectStatus>().EXP + (PlayerPrefs.GetInt("AutoCount") % 4) * MagiNumberSetting.InjectionPoint()) > MagiNumberSetting.LevelUpEx[InjObj.GetComponent<MagiObjectStatus>().Level-1]) {
									PlayerPrefs.SetInt("AutoCount", PlayerPrefs.GetInt("AutoCount") - (int)Mathf.Ceil((MagiNumberSetting.LevelUpEx[InjObj.GetComponent<MagiObjectStatus>().Level-1]-InjObj.GetComponent<MagiObjectStatus>().EXP)/MagiNumberSetting.InjectionPoint()));
								}else{
									InjObj.GetComponent<MagiObjectStatus>().EXP += (PlayerPrefs.GetInt("AutoCount") % 4) * MagiNumberSetting.InjectionPoint();
									PlayerPrefs.SetInt("AutoCount", PlayerPrefs.GetInt("AutoCount") - (PlayerPrefs.GetInt("AutoCount") % 4));
									// Time is converted back into seconds at four injections per
									// second, so the seconds used are the injections still needed
									// divided by 4.
									ElapsedTime -= Mathf.Ceil((MagiNumberSetting.LevelUpEx[InjObj.GetComponent<MagiObjectStatus>().Level-1] - InjObj.GetComponent<MagiObjectStatus>().EXP)/MagiNumberSetting.InjectionPoint())/4;
								}
								InjObj.GetComponent<MagiObjectStatus>().Level += 1;
								InjObj.GetComponent<MagiObjectStatus>().EXP = 0;
								n += 1;
								InjObj.GetComponent<MagiObjectDestroyer>().DestroyObj.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>(MagiNumberSetting.MonstersPath(InjObj.GetComponent<MagiObjectStatus>().Level));

								if (InjObj.GetComponent<MagiObjectStatus>().Level > PlayerPrefs.GetInt("MaxLevel")) {
									PlayerPrefs.SetInt("MaxLevel", InjObj.GetComponent<MagiObjectStatus>().Level);
								}
								
								GageSetter(InjObj.GetComponent<MagiObjectStatus>().index, InjObj);
							}else{
								// The elapsed time alone crosses the threshold, so only the
								// seconds needed are used. For example, with a threshold of 100,
								// EXP 40 and InjectionPoint 10, Ceil(60 / 10) = 6 injections, and
								// 1.5 seconds are subtracted.
								ElapsedTime -= Mathf.Ceil((MagiNumberSetting.LevelUpEx[InjObj.GetComponent<MagiObjectStatus>().Level-1]-InjObj.GetComponent<MagiObjectStatus>().EXP)/MagiNumberSetting.InjectionPoint())/4;
								InjObj.GetComponent<MagiObjectStatus>().Level += 1;
								InjObj.GetComponent<MagiObjectStatus>().EXP = 0;
								n += 1;
								InjObj.GetComponent<MagiObjectDestroyer>().DestroyObj.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>(MagiNumberSetting.MonstersPath(InjObj.GetComponent<MagiObjectStatus>().Level));

								if (InjObj.GetComponent<MagiObjectStatus>().Level > PlayerPrefs.GetInt("MaxLevel")) {
									PlayerPrefs.SetInt("MaxLevel", InjObj.GetComponent<MagiObjectStatus>().Level);
								}

								GageSetter(InjObj.GetComponent<MagiObjectStatus>().index, InjObj);
							}
						}else{
							ElapsedTime = 0;
						}
					}else{
						ElapsedTime = 0;
					}
					Duplication = false;
				}
				// Remaining bonus seconds are measured from the real start. With AutoTimer 300 and
				// a start 120 seconds ago, AutoTime becomes 180.
				AutoTime = MagiNumberSetting.AutoTimer - (MagiTimer.GetUnixTime(DateTime.Now) - PlayerPrefs.GetInt("AutoStartTime"));
				AutoFlg = true;
			}else{
				bool Duplication = false;
				// Only the part of the window after the last save is simulated. With AutoTimer 300
				// and a save 100 seconds after the start, 200 seconds are replayed.
				float ElapsedTime = MagiNumberSetting.AutoTimer - (PlayerPrefs.GetInt("LastSaveTime") - PlayerPrefs.GetInt("AutoStartTime"));
				int n = 0;
				GameObject InjObj = null;
				PlayerPrefs.SetInt("AutoCount", PlayerPrefs.GetInt("AutoCount") - ((int)ElapsedTime * 4));
				while (ElapsedTime > 0.0f) {
					foreach (GameObject Obj in ObjectList) {
						if (n == 0) {
							n = Obj.GetComponent<MagiObjectStatus>().Level;
							InjObj = Obj;
						}else if (n == Obj.GetComponent<MagiObjectStatus>().Level) {
							if (!Duplication) {
								Duplication = true;
								InjObj = Obj;
							}
						}else if (n > Obj.GetComponent<MagiObjectStatus>().Level) {
							if (Obj.GetComponent<MagiObjectStatus>().Level != 0) {
								n = Obj.GetComponent<MagiObjectStatus>().Level;
								InjObj = Obj;
							}
						}
					}
					if (InjObj.GetComponent<MagiObjectStatus>().Level > 0) {
						if (InjObj.GetComponent<MagiObjectStatus>().Level != 100) {
							// Unlike the branch above, this one adds the whole AutoCount rather
							// than its remainder modulo 4, and then sets AutoCount to zero.
							if ((InjObj.GetComponent<MagiObjectStatus>().EXP + ((ElapsedTime * 4) + PlayerPrefs.GetInt("AutoCount")) * MagiNumberSetting.InjectionPoint()) < MagiNumberSetting.LevelUpEx[InjObj.GetComponent<MagiObjectStatus>().Level-1]) {
								InjObj.GetComponent<MagiObjectStatus>().EXP += ((ElapsedTime * 4) + PlayerPrefs.GetInt("AutoCount")) * MagiNumberSetting.InjectionPoint();
								ElapsedTime = 0;
								PlayerPrefs.SetInt("AutoCount", 0);
								GageSetter(InjObj.GetComponent<MagiObjectStatus>().index, InjObj);
							}else if (((InjObj.GetComponent<MagiObjectStatus>().EXP + (ElapsedTime * 4) * MagiNumberSetting.InjectionPoint())) < MagiNumberSetting.LevelUpEx[InjObj.GetComponent<MagiObjectStatus>().Level-1]) {
								if ((InjObj.GetComponent<MagiObjectStatus>().EXP + (PlayerPrefs.GetInt("AutoCount")) * MagiNumberSetting.InjectionPoint()) > MagiNumberSetting.LevelUpEx[InjObj.GetComponent<MagiObjectStatus>().Level-1]) {
									PlayerPrefs.SetInt("AutoCount", PlayerPrefs.GetInt("AutoCount") - (int)Mathf.Ceil((MagiNumberSetting.LevelUpEx[InjObj.GetComponent<MagiObjectStatus>().Level-1]-InjObj.GetComponent<MagiObjectStatus>().EXP)/MagiNumberSetting.InjectionPoint()));
								}else{
									InjObj.GetComponent<MagiObjectStatus>().EXP += (PlayerPrefs.GetInt("AutoCount")) * MagiNumberSetting.InjectionPoint();
									PlayerPrefs.SetInt("AutoCount", 0);
									ElapsedTime -= Mathf.Ceil((MagiNumberSetting.LevelUpEx[InjObj.GetComponent<MagiObjectStatus>().Level-1] - InjObj.GetComponent<MagiObjectStatus>().EXP)/MagiNumberSetting.InjectionPoint())/4;
								}
								InjObj.GetComponent<MagiObjectStatus>().Level += 1;
								InjObj.GetComponent<MagiObjectStatus>().EXP = 0;
								n += 1;
								InjObj.GetComponent<MagiObjectDestroyer>().DestroyObj.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>(MagiNumberSetting.MonstersPath(InjObj.GetComponent<MagiObjectStatus>().Level));

								if (InjObj.GetComponent<MagiObjectStatus>().Level > PlayerPrefs.GetInt("MaxLevel")) {
									PlayerPrefs.SetInt("MaxLevel", InjObj.GetComponent<MagiObjectStatus>().Level);
								}

								GageSetter(InjObj.GetComponent<MagiObjectStatus>().index, InjObj);
							}else{
								ElapsedTime -= Mathf.Ceil((MagiNumberSetting.LevelUpEx[InjObj.GetComponent<MagiObjectStatus>().Level-1]-InjObj.GetComponent<MagiObjectStatus>().EXP)/MagiNumberSetting.InjectionPoint())/4;
								InjObj.GetComponent<MagiObjectStatus>().Level += 1;
								InjObj.GetComponent<MagiObjectStatus>().EXP = 0;
								n += 1;
								InjObj.GetComponent<MagiObjectDestroyer>().DestroyObj.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>(MagiNumberSetting.MonstersPath(InjObj.GetComponent<MagiObjectStatus>().Level));

								if (InjObj.GetComponent<MagiObjectStatus>().Level > PlayerPrefs.GetInt("MaxLevel")) {
									PlayerPrefs.SetInt("MaxLevel", InjObj.GetComponent<MagiObjectStatus>().Level);
								}

								GageSetter(InjObj.GetComponent<MagiObjectStatus>().index, InjObj);
							}
						}else{
							ElapsedTime = 0;
						}
					}else{
						ElapsedTime = 0;
					}
					Duplication = false;
				}
				// Recording the end time lets AutoModeReboot measure the cooldown from it.
				PlayerPrefs.SetInt("AutoEndTime", PlayerPrefs.GetInt("AutoStartTime") + MagiNumberSetting.AutoTimer);
			}
		}
		GameStateSaver();
		state = State.Play;
	}

	/// <summary>
	/// Finds the first slot whose area contains the pointer and records it as DragItem and
	/// DragIndex. The loop breaks on that hit, so area_flg stays true. BaseObject is not updated
	/// for a levelled object that is still moving (MoveFlg).
	/// </summary>
	void TappingItem(){
		int n = 0;
		foreach(GameObject Obj in ObjectList) {
			if (AreaCheckReply(Obj, TappingPoint())) {
				if (Obj.GetComponent<MagiObjectStatus>().Level > 0) {
					if (!Obj.GetComponent<MagiObjectMoveController>().MoveFlg) {
						BaseObject = ob[Obj.GetComponent<MagiObjectStatus>().index];
					}
				}else{
					BaseObject = ob[Obj.GetComponent<MagiObjectStatus>().index];
				}
				DragItem = Obj;
				DragIndex = n;

				if (DragItem.GetComponent<MagiObjectStatus>().TappingPossible) {
					tappingTimer_flg = true;
				}

				if (DragItem.GetComponent<MagiObjectStatus>().Draggable) {
					// While a draggable item is held, every other object of the same level is
					// marked Dropable, so DropAreaCheck accepts only merge targets.
					LevelUpCheck(true);
				}
				break;
			}
			n++;
		}
	}

  /// <summary>
  /// Sends a tap to one of three handlers by item kind: draggable objects, crystals, and everything
  /// else. The press is then cleared.
  /// </summary>
  void CaseOfTap(){
    if (DragItem.GetComponent<MagiObjectStatus>().Draggable) {
       TapToMonstor();
    }else if (DragItem.GetComponent<MagiObjectStatus>().isCrystal) {
       TapToCrystal();
    }else{
       TapToMagic();
    }
    DragItem = null;
  }

  /// <summary>
  /// Sends the item back to its slot, clears the Dropable marks, and tries to pay InjectionPoint.
  /// If payment succeeds and the level is below 100, the EXP is added. Any EXP above the threshold
  /// is credited back as points (with a threshold of 100, EXP 95 and InjectionPoint 10, EXP 105
  /// returns 5), then EXP is reset and LevelUp runs. SubtractionPoint runs before the level check.
  /// </summary>
  void TapToMonstor(){
    	magic[DragIndex].GetComponent<Animator>().SetInteger("Number", MagicNum);
    	magic[DragIndex].GetComponent<Animator>().SetBool("loopFlg", true);
    	DragItem.GetComponent<MagiObjectMoveController>().Move(BaseObject.transform.position);
    	LevelUpCheck(false);

    	if (MagiPointSaver.SubtractionPoint(MagiNumberSetting.InjectionPoint(), AutoFlg)) {
      		if (DragItem.GetComponent<MagiObjectStatus>().Level < 100) {
            if (AutoFlg) {
              Instantiate(TapEF2, DragItem.GetComponent<MagiObjectDestroyer>().DestroyObj.transform.position + new Vector3(UnityEngine.Random.Range(-0.05f, 0.05f), 0, 0), Quaternion.identity, DragItem.GetComponent<MagiObjectDestroyer>().DestroyObj.transform.parent);
            }else{
              Instantiate(TapEF, DragItem.GetComponent<MagiObjectDestroyer>().DestroyObj.transform.position + new Vector3(UnityEngine.Random.Range(-0.05f, 0.05f), 0, 0), Quaternion.identity, DragItem.GetComponent<MagiObjectDestroyer>().DestroyObj.transform.parent);
            }

			      GameObject GeObj = Instantiate(InjectionNumber, DragItem.GetComponent<MagiObjectDestroyer>().DestroyObj.transform.position + new Vector3(UnityEngine.Random.Range(-0.05f, 0.05f), 0, 0), Quaternion.identity, DragItem.GetComponent<MagiObjectDestroyer>().DestroyObj.transform.parent);
			      GeObj.GetComponent<MagiInjectionNumber>().Show(DragItem.GetComponent<MagiObjectStatus>().Level);

          		DragItem.GetComponent<MagiObjectStatus>().EXP += MagiNumberSetting.InjectionPoint();
          		if (DragItem.GetComponent<MagiObjectStatus>().EXP >= MagiNumberSetting.LevelUpEx[DragItem.GetComponent<MagiObjectStatus>().Level-1]) {
            			// Both values are cast to int, so fractional EXP is truncated before the
            			// surplus is credited.
            			MagiPointSaver.AddPoint((int)DragItem.GetComponent<MagiObjectStatus>().EXP - (int)MagiNumberSetting.LevelUpEx[DragItem.GetComponent<MagiObjectStatus>().Level-1]);
            			DragItem.GetComponent<MagiObjectStatus>().EXP = 0;
            			LevelUp(DragItem);
          		}
        	} else if (AutoFlg) {
            Instantiate(TapEF2, DragItem.GetComponent<MagiObjectDestroyer>().DestroyObj.transform.position + new Vector3(UnityEngine.Random.Range(-0.05f, 0.05f), 0, 0), Quaternion.identity, DragItem.GetComponent<MagiObjectDestroyer>().DestroyObj.transform.parent);
          }else{
            Instantiate(TapEF, DragItem.GetComponent<MagiObjectDestroyer>().DestroyObj.transform.position + new Vector3(UnityEngine.Random.Range(-0.05f, 0.05f), 0, 0), Quaternion.identity, DragItem.GetComponent<MagiObjectDestroyer>().DestroyObj.transform.parent);
          }
        	GageSetter(DragIndex, DragItem);
   	}
    	GameStateSaver();
  }

  /// <summary>
  /// Opens the crystal choice; the panel buttons lead to CrystalToMonster, or through CancelButton
  /// to CrystalCancel.
  /// </summary>
  void TapToCrystal(){
    CrystalObject = DragItem;
    CrystalFlg = true;
    CrystalButton();
  }

  /// <summary>
  /// Counts taps on the object; at TapMax its generator makes a level-1 object, which takes the
  /// slot and is saved.
  /// </summary>
  void TapToMagic(){
    DragItem.GetComponent<MagiObjectStatus>().TapCount++;
    if (DragItem.GetComponent<MagiObjectStatus>().TapCount >= DragItem.GetComponent<MagiObjectGenerator>().TapMax) {
      ObjectList[DragIndex] = DragItem.GetComponent<MagiObjectGenerator>().Generate(1);
      magic[DragIndex].GetComponent<Animator>().SetInteger("Number", MagicNum);
      magic[DragIndex].GetComponent<Animator>().SetBool("loopFlg", true);
      GameStateSaver();
    }
  }

/// <summary>
/// Objects in slot 0 are shown at 1.2 scale and objects in every other slot at 1, so an object
/// moving between slots is rescaled for its new slot.
/// </summary>
void ReScale(GameObject Obj, int index){
    if (index > 0) {
      Obj.transform.localScale = new Vector3(1, 1, 1);
      Obj.GetComponent<MagiObjectDestroyer>().DestroyObj.transform.localScale = new Vector3(1, 1, 1);
    }else{
      Obj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
      Obj.GetComponent<MagiObjectDestroyer>().DestroyObj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
    }
}

/// <summary>
/// Swaps the dragged item with the occupant of the target slot: positions, scales, ObjectList
/// entries, status indexes, gauges and placeholder set-up flags are all exchanged.
/// </summary>
void MonsterReplacement(){
    // The injection mark follows the object that moved. For example, injectionIndex 3 with
    // DropIndex 2 and DragIndex 0 becomes 1.
    if (injectionIndex > 0) {
        if (injectionIndex == (DropIndex+1)) {
            injectionIndex = DragIndex+1;
        }else if (injectionIndex == (DragIndex+1)) {
            injectionIndex = DropIndex+1;
        }
    }
    ReplaceItem.GetComponent<MagiObjectMoveController> ().Move (BaseObject.transform.position);
    DragItem.GetComponent<MagiObjectMoveController> ().Move (ReplacePos);

    ReScale(DragItem, DropIndex);
    ReScale(ReplaceItem, DragIndex);

    GameObject obj = (GameObject)ObjectList[DragIndex];
    ObjectList [DragIndex] = ReplaceItem;
    ObjectList [DropIndex] = obj;
    DragItem.GetComponent<MagiObjectStatus>().index = DropIndex;
    ReplaceItem.GetComponent<MagiObjectStatus>().index = DragIndex;
    // Gauges are found through the placeholders' own index values.
    GageSetter (ob[DropIndex].GetComponent<MagiObjectStatus>().index, DragItem);
    GageSetter (ob[DragIndex].GetComponent<MagiObjectStatus>().index, ReplaceItem);
    ob [DropIndex].GetComponent<MagiObjectStatus> ().isSetUp (DragItem.GetComponent<MagiObjectStatus>().isCrystal);
    ob [DragIndex].GetComponent<MagiObjectStatus> ().isSetUp (ReplaceItem.GetComponent<MagiObjectStatus>().isCrystal);
    ReplaceItem = null;
    ReplacementFlg = false;
    GameStateSaver ();
}

	/// <summary>
	/// Handles press and release for the frame and returns whether the button is still held.
	/// </summary>
	bool DragCheck()
	{
		if (Input.GetButtonDown ("Fire1")) {
			TappingItem();
			tap_flg = true;
		}

	    if (Input.GetButtonUp("Fire1")){
				if (DragItem != null) {

					// A release before TappingMargin on a tappable item is a tap. Because
					// DropAreaCheck sets the drop and replacement fields, it is only evaluated
					// when the release is not a tap.
					if (DragItem.GetComponent<MagiObjectStatus>().TappingPossible && TappingTimer < DragItem.GetComponent<MagiObjectStatus>().TappingMargin) {
						CaseOfTap();
					}else if (!DropAreaCheck()) {
		          		if (DragItem.GetComponent<MagiObjectStatus>().Draggable) {
		            		magic[DragIndex].GetComponent<Animator>().SetInteger("Number", MagicNum);
		            		magic[DragIndex].GetComponent<Animator>().SetBool("loopFlg", true);

                            // The release was over a non-accepting slot, so the items swap;
                            // otherwise the item returns home.
                            if (ReplacementFlg) {
                                MonsterReplacement();
                            }else{
							    DragItem.GetComponent<MagiObjectMoveController>().Move(BaseObject.transform.position);
                            }
		            		LevelUpCheck(false);
		          		}
		          		DragItem = null;
		        	}else if (!DragItem.GetComponent<MagiObjectStatus>().isCrystal) {
                      // Deleting puts the slot back to its placeholder before ObjectDelete credits
                      // points for the level and destroys the item; a mark on this slot is
                      // cleared.
                      if (DeleteFlg) {
                        ObjectList[DragIndex] = BaseObject;
				      	ObjectDelete ();
                        BaseObject.GetComponent<MagiObjectStatus>().NotSetUp ();
                        DeleteFlg = false;

                        if (injectionIndex == DragIndex + 1) {
                            injectionIndex = 0;
                        }
                      }else if (DragItem.GetComponent<MagiObjectStatus>().Draggable) {
		          			Boolean magicFlg = false;
		          			DragItem.GetComponent<MagiObjectMoveController>().Move(DropObject.transform.position);
		            		LevelUpCheck(false);


	            			// Merge: same level and below 100. The dragged item's EXP is added to
	            			// the target, LevelUp may chain several levels, and the dragged item
	            			// is destroyed.
	            			if ((DragItem.GetComponent<MagiObjectStatus>().Level == DropObject.GetComponent<MagiObjectStatus>().Level) && (DragItem.GetComponent<MagiObjectStatus>().Level < 100)) {
		              			if (injectionIndex > 0) {
		              				if (injectionIndex == (DragIndex+1)) {
		              					injectionIndex = DropIndex+1;
		              				}
		              			}
		              			DropObject.GetComponent<MagiObjectStatus>().EXP += DragItem.GetComponent<MagiObjectStatus>().EXP;
		              			LevelUp (DropObject);
		              			ObjectDestroyer ();
		              			GageSetter(DropObject.GetComponent<MagiObjectStatus>().index, DropObject);
								DropObject = null;

		              			// After a merge the emptied slot may receive a crystal, but only
		              			// once CrystalRespawnTime has passed since the last one and
		              			// MagiCrystalLottery agrees.
		              			if ((PlayerPrefs.GetInt("LastCrystalTime") + MagiNumberSetting.CrystalRespawnTime < MagiTimer.GetUnixTime(DateTime.Now))) {
                    	  			if (MagiCrystalLottery.Emergence()) {
                        				// BaseObject becomes the new crystal. It is not reset by
                        				// the isCrystal check below and is placed into
                        				// ObjectList[DragIndex] by the lines that follow.
                        				BaseObject = BaseObject.GetComponent<MagiObjectGenerator> ().Generate (0);
                        				magic[BaseObject.GetComponent<MagiObjectStatus>().index].GetComponent<Animator>().SetInteger("Number", MagicNum);
				      					magic[BaseObject.GetComponent<MagiObjectStatus>().index].GetComponent<Animator>().SetBool("loopFlg", true);
                        				PlayerPrefs.SetInt("LastCrystalTime", MagiTimer.GetUnixTime(DateTime.Now));
                    				}
                    			}	
	              			}else if (DropObject.GetComponent<MagiObjectStatus>().Level > 0) {
	              				DragItem.GetComponent<MagiObjectMoveController>().Move(BaseObject.transform.position);
								magicFlg = true;
		              		}else{

		              			// Otherwise the target is an empty slot: the item moves in, takes
		              			// that slot's index and gauge, and the origin slot falls back to
		              			// its placeholder below.
		              			ReScale (DragItem, DropIndex);

		              			if (injectionIndex > 0) {
				              		if (injectionIndex == (DragIndex+1)) {
				              			injectionIndex = DropIndex+1;
				              		}
		              			}

								magic[DropIndex].GetComponent<Animator>().SetInteger("Number", MagicNum);
		              			magic[DropIndex].GetComponent<Animator>().SetBool("loopFlg", true);
		              			ObjectList [DropIndex] = DragItem;
		              			DragItem.GetComponent<MagiObjectStatus>().index = DropObject.GetComponent<MagiObjectStatus>().index;
		              			GageSetter (DropObject.GetComponent<MagiObjectStatus>().index, DragItem);
		              			DropObject.GetComponent<MagiObjectStatus>().isSetUp (DragItem.GetComponent<MagiObjectStatus>().isCrystal);
		              			DragItem = null;
		              			DropObject = null;
		            		}
		            	if (!BaseObject.GetComponent<MagiObjectStatus>().isCrystal && !magicFlg) {
		              	BaseObject.GetComponent<MagiObjectStatus>().NotSetUp ();
		            	}
		            	if (!magicFlg) {
		              	ObjectList [DragIndex] = BaseObject;
		            	}
		          	}
	          		DragIndex = 0;
		          	BaseObject = null;
		          	GameStateSaver();
		        	}
				}



	      // Every release resets the press state, whatever path ran above.
	      tap_flg = false;
	      area_flg = false;
	      tappingTimer_flg = false;
	      TappingTimer = 0;
	    }
    return tap_flg;
  }

  public Vector3 TappingPoint(){
    // Converts the pointer position to a world point 10 units in front of the camera.
    return mainCam.ScreenToWorldPoint(new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10f));
  }

  /// <summary>
  /// Also clears DragItem, so callers must be finished with it first.
  /// </summary>
  void ObjectDestroyer(){
    DragItem.GetComponent<MagiObjectDestroyer> ().Execution ();
    DragItem = null;
  }

  /// <summary>
  /// Sets Dropable to flg on every other object whose level matches DragItem: true on press, false
  /// on release.
  /// </summary>
  void LevelUpCheck(bool flg){
    foreach (GameObject Obj in ObjectList) {
      if (DragItem != Obj) {
        if (Obj.GetComponent<MagiObjectStatus> ().Level == DragItem.GetComponent<MagiObjectStatus> ().Level) {
          Obj.GetComponent<MagiObjectStatus> ().Dropable = flg;
        }
      }
    }
  }

  bool AreaCheckReply(GameObject obj, Vector3 pos){

    if (obj.GetComponent<MagiObjectAreaChecker> ().Check(pos)) {
      area_flg = true;
    } else {
      area_flg = false;
    }
    return area_flg;
  }

	void ObjectDrag(GameObject Obj)
	{
		// Past TappingMargin the item follows the pointer 0.5 units above it, and the origin
		// slot's loop animation is stopped.
		if (TappingTimer > Obj.GetComponent<MagiObjectStatus>().TappingMargin) {
          Obj.transform.position = TappingPoint() + new Vector3 (0, .5f, 0);
          magic[DragIndex].GetComponent<Animator>().SetBool("loopFlg", false);
		}
	}

	/// <summary>
	/// Checks every slot other than the dragged one. Where areas overlap, the last match wins. A
	/// Dropable slot becomes the drop target; a non-Dropable one is noted for a swap unless a
	/// crystal is being dragged. The delete area is checked last and takes over when the item has a
	/// level above 0.
	/// </summary>
	bool DropAreaCheck()
	{
		bool Dflg = false;
		int n = 0;
		ReplacementFlg = false;
		foreach (GameObject Obj in ObjectList) {
			if ((Obj != DragItem) && AreaCheckReply(Obj, TappingPoint())) {
                if (Obj.GetComponent<MagiObjectStatus>().Dropable) {
			      DropObject = Obj;
			      DropIndex = n;
			      Dflg = true;
                }else if (!DragItem.GetComponent<MagiObjectStatus>().isCrystal) {
                    ReplacementFlg = true;
                    ReplacePos = Obj.transform.position;
                    ReplaceItem = Obj;
                    DropIndex = n;
                }
			}
			n++;
		}

		if (AreaCheckReply(DeleteArea, TappingPoint())) {
            if (DragItem.GetComponent<MagiObjectStatus>().Level > 0) {
			    DeleteFlg = true;
			    DropObject = DeleteArea;
			    Dflg = true;
            }
		}
		return Dflg;
	}

	void TappingTimerSet(){
		TappingTimer += Time.deltaTime;
	}


    /// <summary>
    /// Adds points for real time passed, at UpdatePoint per whole UpdateTime, capped at
    /// UpdatePointLimit. After an absence of at least 180 seconds the gain is shown on the welcome
    /// panel, which offers to double it, and the state becomes Message. Shorter gaps add points
    /// silently.
    /// </summary>
    void PointUp(){
        if ((MagiTimer.GetUnixTime(DateTime.Now) - PlayerPrefs.GetInt("LastUpdateTime")) >= 180f) {

            float Point = Mathf.Floor((((MagiTimer.GetUnixTime(DateTime.Now) - PlayerPrefs.GetInt("LastUpdateTime")))/MagiNumberSetting.UpdateTime))*MagiNumberSetting.UpdatePoint();

            // At or above the cap nothing is added and no panel appears, but the timestamp below
            // still advances.
            if (PlayerPrefs.GetFloat("magiPoint") < MagiNumberSetting.UpdatePointLimit()) {
                ChangeState(1);
				// A failed video may have left the error in the message's place.
				WelcomePnl.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
				WelcomePnl.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
				// If the gain would pass the cap, only the room left is granted; with a cap of
				// 200, a balance of 190 and a gain of 30, 10 is granted and offered for doubling.
				if ((Point + PlayerPrefs.GetFloat("magiPoint")) <= MagiNumberSetting.UpdatePointLimit()) {
					AddPoint = Point;
					string st = "魔力が" + Mathf.FloorToInt(Point).ToString() + "％溜まりました\n動画を見て倍にしますか？\n（魔力貯蔵の上限200％）";
					WelcomePnl.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = st;
					WelcomePnl.SetActive(true);
					MagiPointSaver.AddPoint(Point);
				}else{
					AddPoint = MagiNumberSetting.UpdatePointLimit()-PlayerPrefs.GetFloat("magiPoint");
					string st = "魔力が" + Mathf.FloorToInt(MagiNumberSetting.UpdatePointLimit()-PlayerPrefs.GetFloat("magiPoint")).ToString() + "％溜まりました\n動画を見て倍にしますか？\n（魔力貯蔵の上限200％）";
					WelcomePnl.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = st;
					WelcomePnl.SetActive(true);
					MagiPointSaver.AddPoint(MagiNumberSetting.UpdatePointLimit()-PlayerPrefs.GetFloat("magiPoint"));
				}
            }
        }else{
            // With an UpdateTime of 60 and 150 seconds passed, Floor(150 / 60) = 2 steps of
            // UpdatePoint are added.
            if ((MagiTimer.GetUnixTime(DateTime.Now) - PlayerPrefs.GetInt("LastUpdateTime")) >= MagiNumberSetting.UpdateTime) {

                float Point = Mathf.Floor((((MagiTimer.GetUnixTime(DateTime.Now) - PlayerPrefs.GetInt("LastUpdateTime")))/MagiNumberSetting.UpdateTime))*MagiNumberSetting.UpdatePoint();

                if ((Point + PlayerPrefs.GetFloat("magiPoint")) <= MagiNumberSetting.UpdatePointLimit()) {
					MagiPointSaver.AddPoint(Point);
				}else if (PlayerPrefs.GetFloat("magiPoint") < MagiNumberSetting.UpdatePointLimit()) {
					MagiPointSaver.AddPoint(MagiNumberSetting.UpdatePointLimit()-PlayerPrefs.GetFloat("magiPoint"));
				}
			}
		}
		// The timestamp moves on by the whole UpdateTime steps passed, so the seconds short of a step
		// count toward the next one.
		PlayerPrefs.SetInt("LastUpdateTime", PlayerPrefs.GetInt("LastUpdateTime") + (MagiTimer.GetUnixTime(DateTime.Now) - PlayerPrefs.GetInt("LastUpdateTime")) / MagiNumberSetting.UpdateTime * MagiNumberSetting.UpdateTime);
		PointText.text = Mathf.FloorToInt(PlayerPrefs.GetFloat("magiPoint")).ToString() + "%";
	}

    /// <summary>
    /// A nonzero tmpPoint means the gauge is climbing toward the balance after DoublePoint;
    /// tmpUpdatePoint is the step added per frame.
    /// </summary>
    float tmpPoint;
    float tmpUpdatePoint;
    public GameObject PowerIMG;
    public GameObject PowerIMGR;
    /// <summary>
    /// Draws a 0–200 balance with two 672-unit bars at 6.72 units per point: 0–100 fills PowerIMG
    /// and 100–200 fills PowerIMGR. A balance of 150 leaves PowerIMG at 0 and puts PowerIMGR at
    /// -672 + 50 * 6.72 = -336. Once the animation reaches the balance, both tmp values reset and
    /// the gauge shows the balance directly.
    /// </summary>
    void PowerView(){
		if (tmpPoint != 0) {
			if (tmpPoint < PlayerPrefs.GetFloat("magiPoint")) {
				tmpPoint += tmpUpdatePoint;
				if (tmpPoint <= 100) {
				PowerIMGR.transform.localPosition = new Vector3(-672,0,0);
				PowerIMG.transform.localPosition = new Vector3(-672+(tmpPoint*6.72f),0,0);
			}else{
				PowerIMG.transform.localPosition = new Vector3(0,0,0);
				PowerIMGR.transform.localPosition = new Vector3(-672+((tmpPoint - 100)*6.72f),0,0);
			}
		}else{
			tmpPoint = 0;
			tmpUpdatePoint = 0;
		}
	}else{
		if (PlayerPrefs.GetFloat("magiPoint") <= 100) {
    			PowerIMGR.transform.localPosition = new Vector3(-672,0,0);
    			PowerIMG.transform.localPosition = new Vector3(-672+(PlayerPrefs.GetFloat("magiPoint")*6.72f),0,0);
    }else{
      		PowerIMG.transform.localPosition = new Vector3(0,0,0);
      		PowerIMGR.transform.localPosition = new Vector3(-672+((PlayerPrefs.GetFloat("magiPoint") - 100)*6.72f),0,0);
    }
    }
  }

  /// <summary>
  /// Replaces ASCII digits, ':' and ',' with their full-width forms and leaves every other
  /// character as it is, so "05:09" becomes "０５：０９".
  /// </summary>
  string HalfToFull(string num){
    StringBuilder sb = new StringBuilder ();
    for (int i = 0; i < num.Length; i++) {
      switch(num[i]){
      case ':':
        sb.Append("：");
        break;
      case ',':
        sb.Append("，");
        break;
      case '0':
        sb.Append("０");
        break;
      case '1':
        sb.Append("１");
        break;
      case '2':
        sb.Append("２");
        break;
      case '3':
        sb.Append("３");
        break;
      case '4':
        sb.Append("４");
        break;
      case '5':
        sb.Append("５");
        break;
      case '6':
        sb.Append("６");
        break;
      case '7':
        sb.Append("７");
        break;
      case '8':
        sb.Append("８");
        break;
      case '9':
        sb.Append("９");
        break;
      default:
        sb.Append(num[i].ToString());
        break;
      }
    }
    return sb.ToString();
  }

  /// <summary>
  /// Writes one colon-terminated entry per slot at the object's status index: "level,exp:" for a
  /// levelled object (EXP written as 0 at level 100), "00:" for a crystal, and "0:" for anything
  /// else. The entries are joined in slot order, for example "12,35:0:00:1,0:".
  /// </summary>
  public void GameStateSaver(){
    string[] s = new string[4];
    StringBuilder sb = new StringBuilder();
    foreach (GameObject Obj in ObjectList) {
      if (Obj.GetComponent<MagiObjectStatus> ().Level > 0) {
        sb.Append (Obj.GetComponent<MagiObjectStatus> ().Level.ToString ());
        sb.Append (",");
        if (Obj.GetComponent<MagiObjectStatus> ().Level == 100) {
          sb.Append ("0");
        } else {
          sb.Append (Obj.GetComponent<MagiObjectStatus>().EXP.ToString());
        }
        sb.Append (":");
        s [Obj.GetComponent<MagiObjectStatus>().index] = sb.ToString ();
      } else if (Obj.GetComponent<MagiObjectStatus> ().isCrystal) {
        s [Obj.GetComponent<MagiObjectStatus>().index] = "00:";
      } else {
        s [Obj.GetComponent<MagiObjectStatus>().index] = "0:";
      }
      sb.Length = 0;
    }
    for (int i = 0; i < s.Length; i++) {
      sb.Append (s [i]);
    }
    // LastSaveTime is the point AutoTimerStateCheck replays bonus time from.
    PlayerPrefs.SetInt("LastSaveTime", MagiTimer.GetUnixTime(DateTime.Now));
    PlayerPrefs.SetString("GameStatus", sb.ToString ());
  }

	/// <summary>
	/// Splits the saved string into its four colon-terminated entries. n stays 0 while state is
	/// trimmed past each entry and its colon, so "3,5:0:00:1,0:" gives "3,5", "0", "00" and "1,0".
	/// </summary>
	string[] GameStateLoader(string state){
		string[] s = new string[4];
		int n = 0;
		for (int i = 0; i < 4; i++) {
			s [i] = state.Substring (n, state.IndexOf(":"));
			if (i < 3) {
				state = state.Substring (s[i].Length + 1, state.Length - s[i].Length - 1);
			}
		}
		return s;
	}

	/// <summary>
	/// Below level 100 this writes the fill rate, level, EXP and threshold to the slot's gauge;
	/// with EXP 30 and a threshold of 120 the rate is 0.25. At level 100 only the level is written,
	/// and level 0 leaves the gauge untouched.
	/// </summary>
	void GageSetter(int index, GameObject Obj){
		if (Obj.GetComponent<MagiObjectStatus>().Level > 0) {
			if (Obj.GetComponent<MagiObjectStatus>().Level != 100) {
				ObjectManager.ExpGage[index].GetComponent<MagiExpGageController> ().ExpRate = Obj.GetComponent<MagiObjectStatus>().EXP / MagiNumberSetting.LevelUpEx[Obj.GetComponent<MagiObjectStatus>().Level - 1];
              	ObjectManager.ExpGage[index].GetComponent<MagiExpGageController>().Level = Obj.GetComponent<MagiObjectStatus>().Level;
              	ObjectManager.ExpGage[index].GetComponent<MagiExpGageController>().Molecule = Obj.GetComponent<MagiObjectStatus>().EXP;
              	ObjectManager.ExpGage[index].GetComponent<MagiExpGageController>().Denominator = MagiNumberSetting.LevelUpEx[Obj.GetComponent<MagiObjectStatus>().Level - 1];
			}else{
              ObjectManager.ExpGage[index].GetComponent<MagiExpGageController>().Level = Obj.GetComponent<MagiObjectStatus>().Level;
			}
		}
	}
	

	/// <summary>
	/// Raises MaxLevel only for a new record. Reaching 100 while CompBt is hidden shows it and
	/// opens the TimeAttack modal. MagicNum is then recomputed with the same rule as Awake and
	/// pushed to every slot animator.
	/// </summary>
	void UpdateMaxLevel(int level){
		if (level > PlayerPrefs.GetInt("MaxLevel")) {
			PlayerPrefs.SetInt("MaxLevel", level);
            if (PlayerPrefs.GetInt("MaxLevel") >= 100 && !CompBt.activeSelf) {
                CompBt.SetActive(true);
                TimeAttack();
            }

			if (PlayerPrefs.GetInt("MaxLevel") < 100) {
				MagicNum = Mathf.FloorToInt((PlayerPrefs.GetInt("MaxLevel")-1)/10);
			} else {
				MagicNum = 9;
			}
			for (int i = 0; i < magic.Length; i++) {
				magic[i].GetComponent<Animator> ().SetInteger ("Number", MagicNum);
			}
		}
	}

    public void TimeAttack()
    {
        // Message state keeps input off while the congratulations modal is open.
        state = State.Message;
        GameObject nModal = Instantiate(CongratulationCvs);
        nModal.GetComponent<MagiCongratulationsCanvas>().GameCtrl = this.gameObject;
    }


	/// <summary>
	/// SEPlay also sets the state to Picture, so input stops while the menu is open.
	/// </summary>
	public void PictureButton(){
		SEPlay (2);
		GameObject nModal = Instantiate (menu [0]);
		nModal.transform.GetChild (0).GetComponent<MagiPictureMenuController> ().GameCtrl = this.gameObject;
	}

	public void TradeButton(){
		SEPlay (2);
		// Set after SEPlay, which would otherwise leave the state at Picture.
		state = State.Trade;
		GameObject nModal = Instantiate (menu [1]);
		nModal.transform.GetChild (0).GetComponent<MagiTradeMenuController> ().GameCtrl = this.gameObject;
	}

	// SE再生メソッド
	public AudioClip[] se;
	/// <summary>
	/// Every call forces the state to Picture, so callers that want another state set it after
	/// calling. Volume comes from the "SE" preference.
	/// </summary>
	public void SEPlay(int n) {
		state = State.Picture;
		transform.GetComponent<AudioSource>().clip = se[n];
		transform.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SE");
		transform.GetComponent<AudioSource>().Play();
	}

	public void ReturnPlay(){
		state = State.Play;
	}

  	public GameObject AutoTimeButton;

  	/// <summary>
  	/// True while the post-bonus cooldown runs; AutoButton does nothing then.
  	/// </summary>
  	bool RebootFlg;

	/// <summary>
	/// Opens the shared message panel in its bonus form: child 1 shown, child 2 (the crystal
	/// content) hidden, the cancel label set, and child 4 (the error line) hidden.
	/// </summary>
	public void AutoButton(){
		if (!RebootFlg && !AutoFlg) {
			SEPlay (2);
      			state = State.Message;
      			MessagePnl.SetActive (true);
      			MessagePnl.transform.GetChild (1).gameObject.SetActive (true);
      			MessagePnl.transform.GetChild (2).gameObject.SetActive (false);
      			MessagePnl.transform.GetChild (3).GetChild (0).GetComponent<Text>().text = "キャンセル";
      			MessagePnl.transform.GetChild (4).gameObject.SetActive(false);
		}
	}

  /// <summary>
  /// The same panel in its crystal form, with child 1 hidden and child 2 shown.
  /// </summary>
  public void CrystalButton(){
    state = State.Message;
    MessagePnl.SetActive(true);
    MessagePnl.transform.GetChild(1).gameObject.SetActive(false);
    MessagePnl.transform.GetChild(2).gameObject.SetActive(true);
    MessagePnl.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = "解放しない";
    MessagePnl.transform.GetChild(4).gameObject.SetActive(false);
  }

  /// <summary>
  /// Shows an error where the request came from. On the message panel, CrystalFlg is set again when
  /// the crystal content is showing, because CrystalReward cleared it, so cancelling still discards
  /// the crystal. Otherwise the welcome panel switches from its message child to its error child.
  /// </summary>
  public void ErrMessage(){
    if (MessagePnl.activeSelf) {
      if (MessagePnl.transform.GetChild(2).gameObject.activeSelf) {
        CrystalFlg = true;
      }
      MessagePnl.transform.GetChild(4).gameObject.SetActive(true);
    }else{
      WelcomePnl.SetActive(true);
      WelcomePnl.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
      WelcomePnl.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
    }
  }

  public void CancelButton(){
    SEPlay (2);
    MessagePnl.SetActive(false);
    // Cancelling the crystal panel discards the crystal; cancelling the bonus panel only closes
    // it.
    if (CrystalFlg) {
      CrystalCancel ();
      CrystalFlg = false;
    }
    state = State.Play;
} 

	public void AutoStart(){
      PlayerPrefs.SetInt("AutoStartTime", MagiTimer.GetUnixTime(DateTime.Now));
      // The budget is four injections per second of AutoTimer, matching the replay in
      // AutoTimerStateCheck.
      PlayerPrefs.SetInt ("AutoCount", MagiNumberSetting.AutoTimer * 4);
      GameStateSaver();
      state = State.Play;
      MessagePnl.SetActive(false);
      AutoFlg = true;
      AutoTime = MagiNumberSetting.AutoTimer;

	}

	public void AutoReward(){
		SEPlay (2);
		MessagePnl.transform.GetChild (4).gameObject.SetActive (false);
		//アドモブ再生
    adMob.RewardShow(0);
}

  public void CrystalReward(){
    SEPlay(2);
    // Cleared before the ad so a later cancel does not discard the crystal; ErrMessage sets it
    // again if the ad fails.
    CrystalFlg = false;
    MessagePnl.transform.GetChild(4).gameObject.SetActive(false);
    adMob.RewardShow(1);
  }

  // ダブルボーナス
  public void DoublePointReward(){
    SEPlay(2);
    WelcomePnl.SetActive(false);
    adMob.RewardShow(2);
  }

  // ダブルボーナス
  public void DoublePoint(){
    // The gauge animation starts from the balance before the repeat grant and climbs in about 30
    // frames, since the step is AddPoint / 30.
    tmpPoint = PlayerPrefs.GetFloat("magiPoint");
    tmpUpdatePoint = AddPoint/30;
    MagiPointSaver.AddPoint(AddPoint);
    // Resetting to now means time before the doubling does not count toward the next grant.
    PlayerPrefs.SetInt("LastUpdateTime", MagiTimer.GetUnixTime(DateTime.Now));
    PointText.text = Mathf.FloorToInt(PlayerPrefs.GetFloat("magiPoint")).ToString() + "%";
    state = State.Play;
  }

  // ダブルボーナス
  public void DoublePointCancel(){
    SEPlay(2);
    WelcomePnl.SetActive(false);
    state = State.Play;
  }

  	/// <summary>
  	/// On each quarter-second tick this finds the lowest-level object (the first one on a tie),
  	/// moves the injection mark to it, and adds InjectionPoint, levelling it up at the threshold.
  	/// It then spends one AutoCount and saves. AutoTime drops only when AutoCount % 4 == 1, which
  	/// happens every fourth tick, so the clock counts seconds.
  	/// </summary>
  	void AutoInjection(){

		AutoUpDateTime += Time.deltaTime;
		if (AutoUpDateTime >= 0.25f) {

			if (PlayerPrefs.GetInt("AutoCount") % 4 == 1) {
				AutoTime -= 1;
			}

			if (AutoTime <= 0) {
				AutoFlg = false;
                PlayerPrefs.SetInt("AutoEndTime", PlayerPrefs.GetInt("AutoStartTime") + MagiNumberSetting.AutoTimer);
			}

			AutoUpDateTime = 0;
			GameObject GetObj = null;
			int GetIndex = 0;
			int n = 0;
			foreach (GameObject Obj in ObjectList) {
				if (Obj.GetComponent<MagiObjectStatus> ().Level > 0) {
					if (GetObj == null) {
						GetIndex = n;
						GetObj = Obj;
					}else if (GetObj.GetComponent<MagiObjectStatus>().Level > Obj.GetComponent<MagiObjectStatus>().Level) {
						GetObj = Obj;
						GetIndex = n;
					}
				}
				n++;
			}
			if (GetObj != null) {
				if (injectionIndex > 0) {
					// Calls InjectionEF on the old marked slot and then on the new one when the
					// target changes.
					if (injectionIndex != (GetIndex + 1)) {
						GameObject Obj = (GameObject)ObjectList[injectionIndex-1];
						Obj.GetComponent<MagiObjectDestroyer>().DestroyObj.transform.GetChild(0).GetComponent<MagiMButtonMoveController>().InjectionEF();
						injectionIndex = GetIndex + 1;
						Obj = (GameObject)ObjectList[injectionIndex - 1];
						Obj.GetComponent<MagiObjectDestroyer>().DestroyObj.transform.GetChild(0).GetComponent<MagiMButtonMoveController>().InjectionEF();
					}
				}else{
					injectionIndex = GetIndex + 1;
					GameObject Obj = (GameObject)ObjectList[injectionIndex-1];
					Obj.GetComponent<MagiObjectDestroyer> ().DestroyObj.transform.GetChild (0).GetComponent<MagiMButtonMoveController> ().InjectionEF ();
				}

				GetObj.GetComponent<MagiObjectStatus>().EXP += MagiNumberSetting.InjectionPoint();

				// EXP above the threshold is dropped here, unlike the tap path, which credits it
				// back as points.
				if (GetObj.GetComponent<MagiObjectStatus>().Level < 100 && (GetObj.GetComponent<MagiObjectStatus>().EXP >= MagiNumberSetting.LevelUpEx[GetObj.GetComponent<MagiObjectStatus>().Level-1])) {
					GetObj.GetComponent<MagiObjectStatus>().EXP = 0;
					LevelUp(GetObj);
				}
      			Instantiate(InjectionNumber, GetObj.GetComponent<MagiObjectDestroyer>().DestroyObj.transform.position + new Vector3(UnityEngine.Random.Range(-0.05f, 0.05f), 0, 0), Quaternion.identity, GetObj.GetComponent<MagiObjectDestroyer>().DestroyObj.transform.parent);
				GageSetter(GetObj.GetComponent<MagiObjectStatus>().index, GetObj);
			}else{
				injectionIndex = 0;
			}
		PlayerPrefs.SetInt ("AutoCount", PlayerPrefs.GetInt ("AutoCount") - 1);
		GameStateSaver();
		AutoTimeText.text = TimeText(AutoTime);
		}
	}

  /// <summary>
  /// Forces the Play state every frame while bonus mode runs and ticks AutoTime once per second. At
  /// zero it ends the mode, records AutoEndTime (which starts the cooldown), unmutes the main music
  /// and removes the bonus particles.
  /// </summary>
  void BonusTime(){
		state = State.Play;
	    AutoUpDateTime += Time.deltaTime;
	    if (AutoUpDateTime >= 1.00f) {
	      AutoTime -= 1;

	      if (AutoTime <= 0) {
	        AutoFlg = false;
	                PlayerPrefs.SetInt("AutoEndTime", PlayerPrefs.GetInt("AutoStartTime") + MagiNumberSetting.AutoTimer);
				MainBGM.GetComponent<AudioSource>().mute = false;
				Destroy(TmpBPar);
	      }
	      AutoUpDateTime = 0;
	      GameStateSaver();
	      AutoTimeText.text = TimeText(AutoTime);
	    }
	}

  GameObject TmpBPar;

  public GameObject BonusParticle;
  public GameObject BonusBGM;
  public GameObject MainBGM;

  public void BonusCountDown(){
  	MainBGM.GetComponent<AudioSource>().mute = true;
  	BonusBGM.GetComponent<AudioSource>().Play();
  	MessagePnl.SetActive(false);
  	StartCoroutine(StartBonus());
  }

  /// <summary>
  /// The clock and start time are set at once, but AutoFlg is set only after one second, so
  /// BonusTime starts counting then.
  /// </summary>
  IEnumerator StartBonus(){
    TmpBPar = Instantiate(BonusParticle, ParParent.transform);
    AutoTime = MagiNumberSetting.AutoTimer;
    AutoTimeText.text = TimeText(AutoTime);
    PlayerPrefs.SetInt ("AutoStartTime", MagiTimer.GetUnixTime(DateTime.Now));
    GameStateSaver();
    yield return new WaitForSeconds(1f);
    AutoFlg = true;
    BonusTime ();
  }

  /// <summary>
  /// Raises the level by one, plays the level-up effect and sprite, picks the monster effect from
  /// the MagiObjectManager two parents up, clears the injection mark, and updates MaxLevel. If the
  /// EXP still covers the next threshold, that threshold is subtracted and the method calls itself.
  /// For example, EXP 250 at new level 6 with LevelUpEx[5] = 200 leaves 50 and goes on to level 7.
  /// This stops at level 100.
  /// </summary>
  void LevelUp(GameObject UpObj){
    UpObj.GetComponent<MagiObjectStatus>().Level++;
    if (UpObj.GetComponent<MagiObjectStatus>().Level < 40) {
      Instantiate(CrystalPar[2], UpObj.transform.position, Quaternion.identity, UpObj.GetComponent<MagiObjectDestroyer>().DestroyObj.transform.parent);
    }else{
      Instantiate(CrystalPar[3], UpObj.transform.position, Quaternion.identity, UpObj.GetComponent<MagiObjectDestroyer>().DestroyObj.transform.parent);
    }
    UpObj.GetComponent<MagiObjectDestroyer>().DestroyObj.transform.GetChild(0).GetComponent<Animator>().SetBool("UnionFlg", true);
    UpObj.GetComponent<MagiObjectDestroyer>().DestroyObj.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>(MagiNumberSetting.MonstersPath(UpObj.GetComponent<MagiObjectStatus>().Level));


      UpObj.GetComponent<MagiObjectDestroyer>().DestroyObj.transform.GetChild(0).GetComponent<MagiMButtonMoveController>().MonsterEF = UpObj.transform.parent.parent.GetComponent<MagiObjectManager>().MonsterEF[MagiNumberSetting.MonsterEF(UpObj.GetComponent<MagiObjectStatus>().Level)];
      UpObj.GetComponent<MagiObjectDestroyer>().DestroyObj.transform.GetChild(0).GetComponent<MagiMButtonMoveController>().EFCheck();
      injectionIndex = 0;

    UpdateMaxLevel(UpObj.GetComponent<MagiObjectStatus>().Level);

	if (UpObj.GetComponent<MagiObjectStatus>().Level != 100 && UpObj.GetComponent<MagiObjectStatus>().EXP >= MagiNumberSetting.LevelUpEx[UpObj.GetComponent<MagiObjectStatus>().Level-1]) {
	  UpObj.GetComponent<MagiObjectStatus>().EXP -= MagiNumberSetting.LevelUpEx[UpObj.GetComponent<MagiObjectStatus>().Level-1];
      LevelUp(UpObj);
	}
  }

  string TimeText(int n){
    StringBuilder sb = new StringBuilder ();
    int m = n / 60;
    // "{00:00}" formats argument 0 as two digits, so 125 seconds gives m = 2 and "０２：０５".
    sb.Append(HalfToFull(string.Format("{00:00}", m)));
    sb.Append("：");
    sb.Append(HalfToFull(string.Format("{00:00}", n - (m * 60))));
    return sb.ToString ();
  }

   string RebootAutoTimerText(int n){
    StringBuilder sb = new StringBuilder ();
    int m = n / 60;
    sb.Append (HalfToFull(string.Format("{00:00}", m)));
    sb.Append ("：");
    int s = n - (m * 60);
    sb.Append (HalfToFull (string.Format ("{00:00}", s)));
    return sb.ToString ();
  }

  /// <summary>
  /// Plays the crystal-open effect, returns to Play, and turns the crystal into a monster one
  /// second later in ChangeMonster.
  /// </summary>
  public void CrystalToMonster(){
    SEPlay(0);
    DragItem = null;
    state = State.Play;
    MessagePnl.SetActive(false);
    Instantiate(CrystalPar[0], CrystalObject.transform.position, Quaternion.identity, ParParent.transform);
    StartCoroutine(ChangeMonster());
  }

  IEnumerator ChangeMonster(){
    yield return new WaitForSeconds(1f);
    // The new level comes from MagiCrystalLottery based on MaxLevel. EXP is left as it was, and
    // the gauge below is set to rate 0.
    CrystalObject.GetComponent<MagiObjectStatus>().Level = MagiCrystalLottery.LevelLottery(PlayerPrefs.GetInt("MaxLevel"));
    CrystalObject.GetComponent<MagiObjectDestroyer>().DestroyObj.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>(MagiNumberSetting.MonstersPath(CrystalObject.GetComponent<MagiObjectStatus>().Level));
    CrystalObject.GetComponent<MagiObjectStatus>().isCrystal = false;
    CrystalObject.GetComponent<MagiObjectStatus>().Draggable = true;
    ob[CrystalObject.GetComponent<MagiObjectStatus>().index].GetComponent<MagiObjectStatus>().isSetUp(CrystalObject.GetComponent<MagiObjectStatus>().isCrystal);
    CrystalObject.transform.parent.parent.GetComponent<MagiObjectManager>().ExpGage[CrystalObject.GetComponent<MagiObjectStatus>().index].GetComponent<MagiExpGageController>().Level = CrystalObject.GetComponent<MagiObjectStatus>().Level;
    CrystalObject.transform.parent.parent.GetComponent<MagiObjectManager>().ExpGage[CrystalObject.GetComponent<MagiObjectStatus>().index].GetComponent<MagiExpGageController>().Molecule = CrystalObject.GetComponent<MagiObjectStatus>().EXP;
    CrystalObject.transform.parent.parent.GetComponent<MagiObjectManager>().ExpGage[CrystalObject.GetComponent<MagiObjectStatus>().index].GetComponent<MagiExpGageController>().Denominator = MagiNumberSetting.LevelUpEx[CrystalObject.GetComponent<MagiObjectStatus>().Level-1];
    CrystalObject.transform.parent.parent.GetComponent<MagiObjectManager>().ExpGage[CrystalObject.GetComponent<MagiObjectStatus>().index].GetComponent<MagiExpGageController>().ExpRate = 0;
    GameStateSaver();
  }
  
	public void CrystalCancel()
	{
		SEPlay(1);
		Instantiate (CrystalPar[1], CrystalObject.transform.position, Quaternion.identity, ParParent.transform);
		StartCoroutine (DestroyCrystal ());
	}

	/// <summary>
	/// After 0.3 seconds the slot goes back to its placeholder and its loop animation stops. The
	/// crystal is passed through DragItem so ObjectDestroyer can destroy it and clear the
	/// reference.
	/// </summary>
	IEnumerator DestroyCrystal(){
		yield return new WaitForSeconds (0.3f);
		ob[CrystalObject.GetComponent<MagiObjectStatus>().index].GetComponent<MagiObjectStatus>().NotSetUp();
		ObjectList[CrystalObject.GetComponent<MagiObjectStatus>().index] = ob[CrystalObject.GetComponent<MagiObjectStatus>().index];
		magic[CrystalObject.GetComponent<MagiObjectStatus>().index].GetComponent<Animator>().SetBool("loopFlg", false);
      	DragItem = CrystalObject;
      	ObjectDestroyer ();
      	CrystalObject = null;
      	GameStateSaver();
	}

	void ObjectDelete(){
		// Points for deletion depend only on the level, through MonstorToPoint.
		MagiPointSaver.AddPoint(MagiNumberSetting.MonstorToPoint(DragItem.GetComponent<MagiObjectStatus>().Level));
      	ObjectDestroyer ();
	}

	void AutoModeReboot(){
		// The cooldown lasts AutoRebootTime seconds after AutoEndTime. PlayerPrefs.GetInt returns
		// 0 for a missing key, so the cooldown is inactive before bonus mode has ever ended. The
		// button sprite and children change only when RebootFlg flips, while the countdown text is
		// refreshed every frame during the cooldown.
		if (PlayerPrefs.GetInt("AutoEndTime") + MagiNumberSetting.AutoRebootTime > MagiTimer.GetUnixTime(DateTime.Now)) {
			if (!RebootFlg) {
				RebootFlg = true;
				AutoTimeButton.transform.GetChild(0).GetComponent<Image>().sprite = RebootSprite;
				AutoTimeButton.transform.GetChild(2).gameObject.SetActive(false);
				AutoTimeButton.transform.GetChild(3).gameObject.SetActive(true);
			}
			RebootTimeText.text = RebootAutoTimerText(PlayerPrefs.GetInt("AutoEndTime") + MagiNumberSetting.AutoRebootTime - MagiTimer.GetUnixTime(DateTime.Now));
		}else{ 
			if (RebootFlg) {
				AutoTimeButton.transform.GetChild(0).GetComponent<Image>().sprite = BlueFireSprite;
				AutoTimeButton.transform.GetChild(2).gameObject.SetActive(true);
				AutoTimeButton.transform.GetChild(3).gameObject.SetActive(false);
				RebootFlg = false;
			}
		}
	}

	public void ChangeState(int n)
	{
		// Only 0 (Play) and 1 (Message) are handled; any other value leaves the state unchanged.
		switch (n)
		{
			case 0:
				state = State.Play;
				break;
			case 1:
				state = State.Message;
				break;
		}
	}

	public GameObject CompBt;

	public Sprite RebootSprite;
	public Sprite BlueFireSprite;

	// タップエフェクト
	public GameObject TapEF;

	// タップエフェクトボーナスタイム
	public GameObject TapEF2;


public int MagicNum;
public GameObject CongratulationCvs;


public GameObject WelcomePnl;

}
