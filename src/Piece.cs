/*
 * Handles one track piece of a runner course. Awake gives a box-collider piece a kinematic
 * rigidbody and flags its child items as integrated. A player entering the trigger of a Head or
 * Tail piece is reported to the owning PieceController. The startPos and endPos setters move the
 * piece so that a marker lands on a given point, and isFar tells when the player has passed it.
 * GetMapObject builds a container of configured map objects and counts their pending creations.
 * OnSpawn resets the items and tweens.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Piece : MonoBehaviour {
	public enum Types {
		None,
		Head,
		Middle,
		Tail
	}
	
	/// <summary>
	/// Container for spawned map objects. asyncRef counts Item.Create calls that returned true and
	/// whose callback has not run yet.
	/// </summary>
	public class MapObjectParms {
		public int asyncRef = 0;
		
		public GameObject gameObject;
		public Transform transform;
		
		public MapObjectParms(string name) {
			gameObject = new GameObject(name);
			transform = gameObject.transform;
		}
		
		/// <summary>
		/// True once every pending callback has decremented the count, and also when nothing was
		/// created.
		/// </summary>
		public bool asyncDone { get { return asyncRef == 0; } }
		
		/// <summary>
		/// A second call does nothing more, because both references are already null.
		/// </summary>
		public void Destroy() {
			if(gameObject != null) {
				GameObject.Destroy(gameObject);
				gameObject = null;
			}
			transform = null;
		}
	}

	public Transform cachedTr;
	public Transform startTr;
	public Transform endTr;
	
	public const string PortalName = "Boss_Portal";
	private Rigidbody m_rigidbody;
	
	private ConfigPieceData m_data;
	
	private PieceController m_owner;
	
	private Types m_type;
	public Types type { set { m_type = value; } get { return m_type; } }
	
	private Item[] m_items;
	
	/// <summary>
	/// Static and shared by all pieces; when set, it widens the isFar margin from 10 to 1.5 times
	/// the piece length.
	/// </summary>
	public static bool VeryFar = false;

	[SerializeField] TweenPosition[] m_tweenPositions;
	
	void Awake() {		
		if(cachedTr == null)
			cachedTr = transform;
		
		// Only pieces with a BoxCollider get the rigidbody. It is kinematic with gravity off, so
		// physics never moves the piece.
		BoxCollider bc = gameObject.GetComponent<BoxCollider>();
		if(bc != null) {
			m_rigidbody = gameObject.GetComponent<Rigidbody>();
			if(m_rigidbody == null)
				m_rigidbody = gameObject.AddComponent<Rigidbody>();
			
			m_rigidbody.isKinematic = true;
			m_rigidbody.useGravity = false;
			m_rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
		}
		
		// Items are gathered once here and re-initialized on every OnSpawn.
		m_items = GetComponentsInChildren<Item>();
		for(int i = 0; i < m_items.Length; ++i) {
			m_items[i].isIntegrated = true;
		}
	}
	
	void OnTriggerEnter(Collider other) {
		// Ignores any trigger during a HUD transition, with no player, from a collider that is not
		// the player, or on a piece with no owner.
		if(SingletonWindow<HUDWindow>.Instance.isTransition || Player.Instance == null)
			return;
		
		if(other.transform != Player.Instance.cachedTr)
			return;
		
		if(m_owner == null)
			return;
		
		if(m_type == Types.Head){
			m_owner.OnPieceEnter(this);
		} else if(m_type == Types.Tail) {
			m_owner.OnPieceLeave(this);
		} else if(m_type == Types.Middle) {
			
		}
	}
	
	public ConfigPieceData data {
		set {
			m_data = value;
		}
		get {
			return m_data;
		}
	}
	
	public PieceController owner {
		set {
			m_owner = value;
		}
		get {
			return m_owner;
		}
	}
	
	public Vector3 startPos {
		set {
			// Keeps the root-to-marker offset. Example: root at z=100 and start marker at z=90
			// give an offset of 10, so setting z=200 moves the root to 210 and the marker to 200.
			Vector3 offset = cachedTr.position - startTr.position;
			cachedTr.position = value + offset;
		}
		
		get {
			return startTr.position;
		}
	}
	
	public Vector3 endPos {
		set {
			Vector3 offset = cachedTr.position - endTr.position;
			cachedTr.position = value + offset;
		}
		
		get {
			return endTr.position;
		}
	}
	
	public bool isFar {
		get {
			if(Player.Instance == null)
				return false;
			
			float add = 10;
			if(VeryFar) {
				// For a piece from z=0 to z=40, add is 60, so isFar turns true once the player
				// passes z=100. The default margin gives z=50.
				add = (endPos.z - startPos.z) * 1.5F;
			}
			
			return Player.Instance.cachedTr.position.z > (endPos.z + add);
		}
	}
	
	public MapObjectParms GetMapObject(int schemeIdx) {
		if(m_data.scheme.Length <= 0)
			return null;
		
		int scheme = 0;
		
		List<ConfigMapObjectData> dataList = null;
		// Task mode picks a random scheme and uses the dungeon data. Otherwise schemeIdx wraps:
		// with 3 schemes, an index of 7 selects scheme[1].
		if(Module<KupaoModeMgr>.Instance.taskMode) {
			scheme = m_data.scheme[Utils.Rnd(0, m_data.scheme.Length)];
			dataList = ConfigMapObjectDungeonDataMgr.GetMapObjectDataList(m_data.group, scheme);
		} else {
			scheme = m_data.scheme[schemeIdx % m_data.scheme.Length];
			dataList = ConfigMapObjectDataMgr.GetMapObjectDataList(m_data.group, scheme);
		}
		
		if(dataList.Count <= 0)
			return null;
		
		string name = string.Format("{0} - [{1}, {2}]", gameObject.name, m_data.group, scheme);
		Logger.Debug("GetMapObject name is '{0}'", name);
		MapObjectParms parms = new MapObjectParms(name);
		parms.transform.parent = LayerDefine.Instance.Items;
		// The container takes the piece's x, y and rotation, and its z is shifted by the start
		// marker's local z.
		parms.transform.position = new Vector3(cachedTr.position.x, cachedTr.position.y, cachedTr.position.z + startTr.localPosition.z);
		parms.transform.rotation = cachedTr.rotation;
		parms.transform.localScale = Vector3.one;
		
		// The total distance decides through IsActive which entries are created.
		float d = Singleton<KupaoData>.Instance.GetTotalDistance();
		
		// name begins with gameObject.name, so this tests the piece's object name. The count is
		// drawn twice, the second time with a lower bound of 4, and entries are picked through
		// RndSequences over the list indices.
		if(name.StartsWith("map_award")) {
			int count = Utils.Rnd(dataList.Count / 2, dataList.Count + 1);
			count = Utils.Rnd(4, count + 1);
			
			int[] awards = new int[count];
			List<int> chooser = new List<int>(dataList.Count);
			for(int i = 0; i < dataList.Count; ++i) {
				chooser.Add(i);
			}
			
			Utils.RndSequences<int> c = new Utils.RndSequences<int>(chooser.ToArray());
			
			for(int i = 0; i < count; ++i) {
				ConfigMapObjectData mapObjectData = dataList[c.Gen()];
				if(mapObjectData.IsActive(d)) {
					// asyncRef rises only when Create returns true, which pairs it with the
					// callback's decrement.
					if(Item.Create(mapObjectData, parms.transform, delegate(Item item) {
						--parms.asyncRef;
					}))
						++parms.asyncRef;
				}
			}
		} else {
			for(int i = 0; i < dataList.Count; ++i) {
				ConfigMapObjectData mapObjectData = dataList[i];
				if(mapObjectData.IsActive(d)) {
					if(Item.Create(mapObjectData, parms.transform
					, delegate(Item item) {
						--parms.asyncRef;
					}))
						++parms.asyncRef;
				}
			}
		}
			
		return parms;
	}
	
	public void OnSpawn() {
		for(int i = 0; i < m_items.Length; ++i) {
			m_items[i].Init();
		}
		
		if(m_tweenPositions != null) {
			for(int i = 0; i < m_tweenPositions.Length; ++i) {
				if(m_tweenPositions[i] != null) {
					// Each tween restarts from its beginning, so a reused piece replays its
					// motion.
					m_tweenPositions[i].ResetToBeginning();
					m_tweenPositions[i].PlayForward();
				}
			}
		}
	}
	
	public void OnDespawn() {
	}
}
