using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays the pieces of a group end to end from its parent's position, up to Ahead metres before the
/// runner, fills each with its map objects and recycles those the runner has left far behind. The
/// first piece is the Head; with a length above 0, the piece reaching it is the Tail and the last.
/// </summary>
public class PieceController
{
    private const float Ahead = 120;

    private List<ConfigPieceData> m_datas;
    private Transform m_parent;
    private float m_length;
    private List<Piece> m_pieces = new List<Piece>();
    private Dictionary<Piece, Piece.MapObjectParms> m_objects = new Dictionary<Piece, Piece.MapObjectParms>();
    private Vector3 m_next;
    private int m_count;
    private bool m_laying;
    private bool m_show = true;

    public PieceController(int group, Transform parent, float length)
    {
        m_datas = ConfigPieceDataMgr.GetByGroup(group);
        m_parent = parent;
        m_length = length;
    }

    public ConfigPieceData data { get { return m_datas[0]; } }

    public void Create()
    {
        Clear();
        m_next = m_parent.position;
        m_laying = true;
        Update();
    }

    public void Update()
    {
        // A hidden stage neither lays nor recycles while the runner is on another stage.
        if (!m_show)
            return;

        while (m_laying && m_next.z < Player.Instance.cachedTr.position.z + Ahead)
        {
            Lay();
        }

        for (int i = m_pieces.Count - 1; i >= 0; --i)
        {
            if (m_pieces[i].isFar)
                Recycle(m_pieces[i]);
        }
    }

    private void Lay()
    {
        ConfigPieceData d = m_datas[m_count % m_datas.Count];
        GameObject go = ObjectPool.Spawn(Resources.Load(d.view) as GameObject, m_parent);
        go.SetActive(m_show);
        Piece piece = go.GetComponent<Piece>();
        piece.data = d;
        piece.owner = this;
        piece.type = m_count == 0 ? Piece.Types.Head : Piece.Types.Middle;
        piece.startPos = m_next;
        m_next = piece.endPos;
        if (m_length > 0 && m_next.z - m_parent.position.z >= m_length)
        {
            piece.type = Piece.Types.Tail;
            m_laying = false;
        }

        Piece.MapObjectParms parms = piece.GetMapObject(m_count);
        if (parms != null)
            parms.gameObject.SetActive(m_show);
        m_objects[piece] = parms;
        piece.OnSpawn();
        m_pieces.Add(piece);
        ++m_count;
    }

    private void Recycle(Piece piece)
    {
        piece.OnDespawn();
        if (m_objects[piece] != null)
            m_objects[piece].Destroy();
        m_objects.Remove(piece);
        m_pieces.Remove(piece);
        ObjectPool.Recycle(piece.gameObject);
    }

    public void Show(bool show)
    {
        m_show = show;
        foreach (KeyValuePair<Piece, Piece.MapObjectParms> pair in m_objects)
        {
            pair.Key.gameObject.SetActive(show);
            if (pair.Value != null)
                pair.Value.gameObject.SetActive(show);
        }
    }

    public void Clear()
    {
        while (m_pieces.Count > 0)
        {
            Recycle(m_pieces[0]);
        }
        m_count = 0;
        m_laying = false;
    }

    public void OnPieceEnter(Piece piece)
    {
        Logger.Debug("Piece enter {0}", piece.data.id);
    }

    public void OnPieceLeave(Piece piece)
    {
        Logger.Debug("Piece leave {0}", piece.data.id);
        Module<KupaoModeMgr>.Instance.To<KupaoModeInfinite>().OnPieceLeave(this);
    }
}
