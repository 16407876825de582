/*
 * Keeps a set of skybox objects under one host and shows the ones whose name matches a request
 * while hiding the rest. The last instance to wake becomes the static Instance.
 */
using UnityEngine;

public class Skyboxes : MonoBehaviour
{
    public static Skyboxes Instance = null;

	public Transform cachedTr;
    public Transform[] skyboxes;

    private string m_curSkybox = string.Empty;
    public string curSkybox
    {
        get { return m_curSkybox; }
    }

    void Awake()
    {
        Instance = this;
    }

    public void ActiveSkybox(string name)
    {
        // A null or empty name leaves the current skybox unchanged. The name is recorded even when
        // no child matches, and in that case every skybox ends up hidden.
        if (string.IsNullOrEmpty(name))
        {
            return;
        }
        if (!gameObject.activeSelf)
        {
			gameObject.SetActive(true); 
        }

        for (int i = 0; i < skyboxes.Length; ++i)
        {
            if (skyboxes[i].name == name)
            {
                skyboxes[i].gameObject.SetActive(true);
            }
            else
            {
                if (skyboxes[i].gameObject.activeSelf)
                {
                    skyboxes[i].gameObject.SetActive(false); 
                }
            }
        }
        m_curSkybox = name;
    }
}
