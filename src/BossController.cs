/*
 * Runs a boss encounter scene whose state is driven by OnShow. Showing it calls OnBegin, which
 * creates the first controller, switches to the field skybox, loads and places the boss, pools its
 * effects and items, and starts music. Hiding it calls OnEnd, which clears everything and puts the
 * earlier skybox back. Update watches the boss script's end flag and starts the Victory coroutine
 * once per boss. Victory runs a timed win sequence and then updates mode or task state.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossController : SceneController {
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it holds the most recently awakened controller
	/// while that object exists.
	/// </summary>
	public static BossController Instance;
	
	private GameObject m_bossObject;
	public Boss bossScript;
	/// <summary>
	/// Records the skybox that was active before OnBegin switched it. OnEnd restores it only when a
	/// boss object existed.
	/// </summary>
	private string m_lastSkybox = string.Empty;
	
	public override Types type { get { return Types.Boss; } }
	/// <summary>
	/// Returns false while no boss object exists, either before the load callback has run or after
	/// OnEnd, so bossScript is not read in those states.
	/// </summary>
	public bool bossIsDead { get { return m_bossObject == null ? false : bossScript.isDead; } }
	
	protected override void Awake() {
		base.Awake();
		
		Instance = this;
	}
	
	void OnDestroy() {
		Instance = null;
	}
	
	protected override void Start() {
		base.Start();
		
		controllers[0].Show(false);
	}
	
	protected override void Update() {
		base.Update();
		
		// Nothing to watch until the load callback in OnBegin assigns m_bossObject.
		if(m_bossObject == null) {
			return;
		}
		
		// Hiding the boss at the same time as starting Victory makes the activeSelf test fail on later
		// frames, so the sequence starts only once per boss.
		if(m_bossObject.activeSelf && bossScript.isEnd) {
			m_bossObject.SetActive(false);
			StartCoroutine(Victory());
		}
	}
	
	private void OnBegin() {
		controllers[0].Create();
		
		m_lastSkybox = Skyboxes.Instance.curSkybox;
		Skyboxes.Instance.ActiveSkybox("Skybox_field");
		
		// Loading happens only when no boss exists, so showing the scene again without an OnEnd in
		// between reuses the boss and does not raise the entry counter.
		if(m_bossObject == null) {
			Singleton<AssetMgr>.Instance.LoadCharacterSync("boss001", delegate(GameObject prefab) {
				m_bossObject = Utils.Instantiate(prefab, LayerDefine.Instance.Roles);
				// The spawn z is 180 when the first controller's data.head is nonzero and 195 when
				// it is zero.
				m_bossObject.transform.position = new Vector3(0, 0, controllers[0].data.head != 0 ? 180 : 195);
				m_bossObject.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
				m_bossObject.transform.localScale = Vector3.one;
				
				// bossScript is assigned only here, alongside m_bossObject, so Update and
				// bossIsDead read the script of the current boss.
				bossScript = m_bossObject.SafeGetComponent<Boss>();
				bossScript.Initialize();
			});
			// Each effect and item prefab below only gets a pool through CreatePool; none of them
			// is instantiated here.
			Singleton<AssetMgr>.Instance.LoadEffect("role_guaiwuzhaohuan_effect01", delegate (GameObject prefab) {
				prefab.CreatePool();
			});
			Singleton<AssetMgr>.Instance.LoadEffect("role_jinengpai_effect01", delegate (GameObject prefab) {
				prefab.CreatePool();
			});
			Singleton<AssetMgr>.Instance.LoadEffect("role_jinengshiqu_effect01", delegate (GameObject prefab) {
				prefab.CreatePool();
			});
			
			Singleton<AssetMgr>.Instance.LoadEffect("role_bossfanjijineng_effect001", delegate (GameObject prefab) {
				prefab.CreatePool();
			});
			
			Singleton<AssetMgr>.Instance.LoadEffect("role_bossshouji_effect01", delegate (GameObject prefab) {
				prefab.CreatePool();
			}, false);
			
			Singleton<AssetMgr>.Instance.LoadItem("item_missile_right", delegate (GameObject prefab) {
				prefab.CreatePool();
			});
			Singleton<AssetMgr>.Instance.LoadItem("item_missile_left", delegate (GameObject prefab) {
				prefab.CreatePool();
			});
			Singleton<AssetMgr>.Instance.LoadItem("item_missile_mid", delegate (GameObject prefab) {
				prefab.CreatePool();
			});
			
			Singleton<AssetMgr>.Instance.LoadEffect("role_daodanyujing_right", delegate (GameObject prefab) {
				prefab.CreatePool();
			});
			Singleton<AssetMgr>.Instance.LoadEffect("role_daodanyujing_left", delegate (GameObject prefab) {
				prefab.CreatePool();
			});
			Singleton<AssetMgr>.Instance.LoadEffect("role_daodanyujing_mid", delegate (GameObject prefab) {
				prefab.CreatePool();
			});
			
			// Counted once per boss load, because it sits inside the same null check as the load.
			++Singleton<KupaoData>.Instance.infinteEnterBossCnt;
		}
		
		AudioManager.PlayMusic(47);
	}
	
	private void OnEnd() {		
		// Dynamic objects and the controller are cleared before the boss itself is destroyed.
		ClearDynamicObjects();
		
		controllers[0].Clear();
		
		if(m_bossObject != null) {
			GameObject.Destroy(m_bossObject);
			m_bossObject = null;
			Skyboxes.Instance.ActiveSkybox(m_lastSkybox);
		}
		
		// Cleared even when no boss was loaded, which keeps it paired with the null m_bossObject.
		bossScript = null;
	}
	
	protected override void OnShow(bool show) {
		base.OnShow(show);
		
		if(show) {
			OnBegin();
		} else {
			OnEnd();
		}
	}
	
	/// <summary>
	/// Timeline: after 1 s a GUI effect spawns and destroys itself after 1.5 s. After 1 s more the
	/// HUD is told of the win. After 3 s more the music changes and the mode is updated, 5 s after
	/// start.
	/// </summary>
	private System.Collections.IEnumerator Victory() {
		yield return new WaitForSeconds(1.0f);
		Singleton<AssetMgr>.Instance.LoadEffect("ui_jituicg_effect001", delegate(GameObject prefab) {
			GameObject go = Utils.Instantiate(prefab, SingletonMonoBehaviour<GameMgr>.Instance.GUIRoot);
			go.SafeGetComponent<AutoDestroy>().delayTime = 1.5f;
		}, false);
		
		yield return new WaitForSeconds(1.0f);
		
		SingletonWindow<HUDWindow>.Instance.OnBossWin();
		yield return new WaitForSeconds(3.0f);
		AudioManager.PlayMusic(46);
		
		// In infinite mode the transmit type is reset to None; in any other mode a task boss kill
		// is counted instead.
		if(Module<KupaoModeMgr>.Instance.infiniteMode) {
			Module<KupaoModeMgr>.Instance.KupaoMode.transmit = IKupaoMode.TransmitTypes.None;
		} else {
			++Singleton<KupaoData>.Instance.taskKillBossCnt;
		}
	}
}
