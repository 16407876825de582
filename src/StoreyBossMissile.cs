/*
 * Spawns the missile explosion effect at one of six missile transforms, one method per missile,
 * under the effects layer. Each method does nothing when its transform or the effect prefab is
 * unassigned. Each spawned effect destroys itself through AutoDestroy after a delay of 3.
 */
using UnityEngine;

public class StoreyBossMissile : MonoBehaviour {

	[SerializeField] private GameObject missileExplosionFx;
	
	[SerializeField] private Transform missile1;
	[SerializeField] private Transform missile2;
	[SerializeField] private Transform missile3;
	[SerializeField] private Transform missile4;
	[SerializeField] private Transform missile5;
	[SerializeField] private Transform missile6;
	
	/// <summary>
	/// All six methods follow this same pattern; they differ only in the missile transform used for
	/// the position.
	/// </summary>
	public void MissileExplode1() {
		if (missile1 != null && missileExplosionFx != null) {
			GameObject go = Utils.Instantiate(missileExplosionFx,LayerDefine.Instance.Effects);
			go.transform.position = missile1.position;
			// The delay of 3 is set on an AutoDestroy component, which is added by
			// SafeGetComponent when the effect has none.
			go.SafeGetComponent<AutoDestroy>().delayTime = 3;
		}
	}
	
	public void MissileExplode2() {
		if (missile2 != null && missileExplosionFx != null) {
			GameObject go = Utils.Instantiate(missileExplosionFx,LayerDefine.Instance.Effects);
			go.transform.position = missile2.position;
			go.SafeGetComponent<AutoDestroy>().delayTime = 3;
		}
	}
	
	public void MissileExplode3() {
		if (missile3 != null && missileExplosionFx != null) {
			GameObject go = Utils.Instantiate(missileExplosionFx,LayerDefine.Instance.Effects);
			go.transform.position = missile3.position;
			go.SafeGetComponent<AutoDestroy>().delayTime = 3;
		}
	}
	
	public void MissileExplode4() {
		if (missile4 != null && missileExplosionFx != null) {
			GameObject go = Utils.Instantiate(missileExplosionFx,LayerDefine.Instance.Effects);
			go.transform.position = missile4.position;
			go.SafeGetComponent<AutoDestroy>().delayTime = 3;
		}
	}
	
	public void MissileExplode5() {
		if (missile5 != null && missileExplosionFx != null) {
			GameObject go = Utils.Instantiate(missileExplosionFx,LayerDefine.Instance.Effects);
			go.transform.position = missile5.position;
			go.SafeGetComponent<AutoDestroy>().delayTime = 3;
		}
	}
	
	public void MissileExplode6() {
		if (missile6 != null && missileExplosionFx != null) {
			GameObject go = Utils.Instantiate(missileExplosionFx,LayerDefine.Instance.Effects);
			go.transform.position = missile6.position;
			go.SafeGetComponent<AutoDestroy>().delayTime = 3;
		}
	}
}
