/*
 * Plays the game without input. Each frame, Update steers the player sideways toward the nearest
 * enemy, then presses whichever of the next, start and retry buttons is active. Every three
 * seconds of scaled game time, it appends a status line to a log file. Before pressing start,
 * pushStart equips the highest unlocked weapon and buys one level of the current skill when points
 * allow, moving through skills 1 to 4 across successive starts. The scene objects looked up in
 * Start must exist before Update runs.
 */
using UnityEngine;
using System;
using System.Text;
using System.IO;

public class AutoPlay : MonoBehaviour {
	//
	//	⇒ Inspector Variable

	public bool enabled;
	public float timeScale;
	public bool useStrongestWeapon;
	
	public GameObject playerObject;
	public GameObject enemies;
	public GameObject enemyPool;
	public PlayerController playerController;
	
	public GameObject next;
	private float mLoggingTime;
	
	public GameObject startButton;
	public GameObject subWeapons;
	public GameObject retryButton;
	
	/// <summary>
	/// Skill to try buying at the next start press; it moves 1, 2, 3, 4 and then back to 1,
	/// advancing only after a purchase.
	/// </summary>
	private int mSkillID = 1;
	
	void Start () {
		playerObject = GameObject.Find("Player");
		
		
		enemyPool = GameObject.Find("EnemyPool");
		
		playerController = playerObject.GetComponent<PlayerController>();
		Time.timeScale = timeScale;
		mLoggingTime = Time.time;
	}

	void Update () {
		// When the flag is off, the time scale goes back to 1 so the game runs at normal speed.
		if (!enabled) {
			Time.timeScale = 1;
			return;
		}
		
		DetectNearestEnemy();
		
		pushNext();
		pushStart();
		pushRetry();
		
		Time.timeScale = timeScale;
		
		// Time.time is scaled, so at a timeScale of 4 a line is logged about every 0.75 real
		// seconds.
		if (Time.time - mLoggingTime > 3) {
			loging();
			mLoggingTime = Time.time;
		}
	}
	
	/// <summary>
	/// Builds one comma-separated record of real time, stage, retry, points, weapon and player
	/// stats, ending in a trailing comma, and hands it to logger.
	/// </summary>
	public void loging() {
		string text = String.Empty;
		text = text + Time.realtimeSinceStartup + ",";
		text = text + GameData.GetStage() + ",";
		text = text + GameData.GetRetry() + ",";
		text = text + GameData.GetPoint() + ",";
		text = text + Player.GetWeaponID() + ",";
		text = text + Player.GetHP() + ",";
		text = text + Player.GetMaxHP() + ",";
		text = text + Player.GetAttack() + ",";
		text = text + Player.GetFireSpan() + ",";
		text = text + Player.GetMoveSpeed() + ",";
		text = text + Player.GetKnockBackSpeed() + ",";
		
		logger(text);
	}
	
	public Vector3 DetectNearestEnemy() {
		EnemyController[] enemyCons = enemyPool.GetComponentsInChildren<EnemyController>();
		
		Vector3 position = Vector3.zero;
		for (int index = 0; index < enemyCons.Length; ++index) {
			// The nearest enemy is the one with the smallest z; Vector3.zero stands for none found
			// yet, so with no enemies the target stays at the origin.
			if (position == Vector3.zero || position.z > enemyCons[index].gameObject.transform.position.z) {
				position = enemyCons[index].gameObject.transform.position;
			}
		}
		
		float moveWidth = playerController.MoveWidth * (0.5f);
		
		Vector3 pPos = playerObject.transform.localPosition;
		float length = Player.GetMoveSpeed() * GameManager.GetTimeStep();
		// Each call moves the player at most speed times time step: with a step of 0.5, an enemy
		// at x=3 and the player at x=1, diff is 0.5 and the player ends at x=1.5, kept within half
		// the move width either side of centre.
		float diff = Mathf.Clamp(position.x - pPos.x, -length, length);
		pPos.x = Mathf.Clamp(pPos.x + diff, -moveWidth, moveWidth);
		playerObject.transform.localPosition = pPos;
		
		return position;
	}
	
	public void pushNext() {
		if (next.active) {
			EZGUI_Button nextButton = next.GetComponent<EZGUI_Button>();
			nextButton.PressSimulate();
		}
	}
	
	public void pushRetry() {
		if (retryButton.active) {
			EZGUI_Button button = retryButton.GetComponent<EZGUI_Button>();
			button.PressSimulate();
		}
	}
	
	public void pushStart() {
		
		if (startButton.active) {
			// Counts down from 6 so the highest unlocked weapon ID is the one equipped.
			for (int weaponId = 6; weaponId >= 1; weaponId--) {
				Weapon w = Weapons.GetWeapon(weaponId);
				if (w.IsUnlocked) {
					Player.SetWeaponID(w.GetID());
					break;
				}
			}
			

			Skill skill = Skills.GetSkill(mSkillID);
			int skillIndex = 0;
			int skillLevel = Player.GetSkillLevel(mSkillID);
			Skill.Level level1 = skill.Levels[skillLevel - 1];
			Skill.Level level2 = null;
			bool isUpgradable = false;
			bool isMaxLevel = false;
			
			if (skill != null) {
				// スキルインデックスを探す
				foreach(Skill s in Skills.GetSkills()) {
					if (s.ID == skill.ID) {
						break;
					}
					
					skillIndex++;
				}
				
				// 未取得か判定
				isMaxLevel = skillLevel >= skill.Levels.Length;
				if (!isMaxLevel) {
					level2 = skill.Levels[skillLevel];
					isUpgradable = level2.Cost <= GameData.GetPoint();
				}
			}

			// プレイする
			if (!isUpgradable) {
				startButton.GetComponent<EZGUI_Button>().PressSimulate();
				return;
			}
			
			int skillLv = Player.GetSkillLevel(mSkillID);
			if (Skills.GetSkill(mSkillID).Levels[skillLv].Cost <= GameData.GetPoint()) {
				GameData.AddPoint(-(skill.Levels[skillLv].Cost));
				Player.SetSkillLevel(mSkillID, skillLv + 1);
				
				SoundPool.Play("Purchased");
				
				mSkillID++;
				if (mSkillID == 5) {
					mSkillID = 1;
				}
			}
			
			startButton.GetComponent<EZGUI_Button>().PressSimulate();
		}
	}
	
	/// <summary>
	/// Opens the log file in append mode for each line and closes it afterwards, writing the line
	/// as UTF-16 text.
	/// </summary>
	public static void logger(String line) {
		Encoding enc = Encoding.GetEncoding("UTF-16");
		StreamWriter sw = new StreamWriter(Property.logfile, true, enc);
	    sw.WriteLine(line);
	    sw.Close();
	}
}
