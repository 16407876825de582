/*
 * When a Player-tagged collider enters this trigger, spawns the interlude effect under the GUI
 * root with a 2-second AutoDestroy delay and flips the skybox on or off. A live effect blocks
 * retriggering.
 */
using UnityEngine;

public class MapTunnel : MonoBehaviour {
    [SerializeField]
    private GameObject m_interludeFxPrefab;

    private GameObject m_interludeFx;

    private void OnTriggerEnter(Collider other) {
        if (m_interludeFxPrefab != null && m_interludeFx == null && other.gameObject.CompareTag("Player")) {
            m_interludeFx = Utils.Instantiate(m_interludeFxPrefab, SingletonMonoBehaviour<GameMgr>.Instance.GUIRoot, false);
            Utils.SafeGetComponent<AutoDestroy>(m_interludeFx).delayTime = 2f;

            Skyboxes.Instance.gameObject.SetActive(!Skyboxes.Instance.gameObject.activeSelf);
        }
    }
}
