/*
 * Keeps the boss object at relativeDistance from the player every frame, starts the player's
 * running animation and its own missile attack. PlayLeave cross-fades into the leave state unless
 * that state is already playing.
 */
using UnityEngine;

public class StoreyBoss : MonoBehaviour {
	
	public static StoreyBoss Instance;
	
	private Transform _cachedTr;
	
	[SerializeField] private Animator _animator;
	[SerializeField] private Animator _missileAnimator;
	public Vector3 relativeDistance = new Vector3(0, 0, 150F);
	
	public void PlayLeave() {
		if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.leave")){
			_animator.CrossFade("Base Layer.leave", 0.1F);
			// Updating by zero applies the cross-fade at once, so the state check sees it on the
			// next call.
			_animator.Update(0);
		}
	}
	
	void Start() {
		Instance = this;
		
		_cachedTr = transform;
		
		_cachedTr.position = Player.Instance.cachedTr.position + this.relativeDistance;
		Player.Instance.PlayAnim("Base Layer.running");
		
		_missileAnimator.Play("Base Layer.attack");
	}
	
	void Update() {
		_cachedTr.position = Player.Instance.cachedTr.position + this.relativeDistance;
	}
}
