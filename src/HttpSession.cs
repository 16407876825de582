using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using CodeTitans.JSon;

/// <summary>
/// The session with the game server. SendPost posts a packet's GetRequire() body to
/// GameDef.ServerUrl + the packet's action and waits for the answer; the answers wait in a queue
/// until Update (called each frame by GameMgr) turns each into a packet through the factory
/// registered for its action and gives it to the handle registered for that action.
/// A failed post (no connection, no JSON answer) is logged and handled as an answer with
/// error_code -1, so that the handle can close what waits on it (the busy window). A factory
/// gets an answer whose error_code is not 0 as that code alone, every other member reading
/// as 0 or an empty list.
/// </summary>
public class HttpSession : Singleton<HttpSession>
{
    public const int ErrorNoAnswer = -1;

    private static readonly HttpClient client_ = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };

    private readonly Dictionary<string, HttpPacketFactory> factorys_ = new Dictionary<string, HttpPacketFactory>();
    private readonly Dictionary<string, HttpHandleBase> handles_ = new Dictionary<string, HttpHandleBase>();
    private readonly Queue<Answer> answers_ = new Queue<Answer>();

    private class Answer
    {
        public string action;
        public string text;   // null when the post failed
        public string error;
    }

    public HttpSession()
    {
        RegisterFactory(new SyncTimePktFactory());
        RegisterHandle(new SyncTimeHandle());
        RegisterFactory(new ExchangePktFactory());
        RegisterHandle(new ExchangeHandle());
        RegisterFactory(new RankPktFactory("rank/score"));
        RegisterHandle(new RankHandle("rank/score"));
        RegisterFactory(new RankPktFactory("rank/get"));
        RegisterHandle(new RankHandle("rank/get"));
    }

    public void RegisterFactory(HttpPacketFactory factory)
    {
        factorys_[factory.GetPacketAction()] = factory;
    }

    public void RegisterHandle(HttpHandleBase handle)
    {
        handles_[handle.GetAction()] = handle;
    }

    public void SendPost(HttpPacketBase packet)
    {
        string action = packet.Action;
        string url = GameDef.ServerUrl + action;
        string body = packet.GetRequire();
        Logger.Debug("HttpSession post {0} {1}", url, body);
        Answer answer = new Answer();
        answer.action = action;
        try
        {
            using (StringContent content = new StringContent(body, Encoding.UTF8, "application/json"))
            using (HttpResponseMessage response = client_.PostAsync(url, content).Result)
            {
                answer.text = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode)
                    answer.error = "HTTP " + (int)response.StatusCode;
            }
        }
        catch (Exception e)
        {
            answer.text = null;
            answer.error = e.Message;
        }
        lock (answers_)
        {
            answers_.Enqueue(answer);
        }
    }

    public void Update()
    {
        while (true)
        {
            Answer answer;
            lock (answers_)
            {
                if (answers_.Count == 0)
                    return;
                answer = answers_.Dequeue();
            }
            Dispatch(answer);
        }
    }

    private void Dispatch(Answer answer)
    {
        IJSonObject json = null;
        if (answer.text != null)
        {
            try
            {
                json = new JSonReader().ReadAsJSonObject(answer.text);
                if (json["error_code"] == null)
                    json = null;
                else if (json["error_code"].Int32Value != 0)
                    json = new FailedAnswer(json["error_code"].Int32Value);
            }
            catch (FormatException)
            {
                json = null;
            }
        }
        if (json == null)
        {
            Logger.Error("HttpSession {0} failed: {1} {2}", answer.action, answer.error, answer.text);
            json = new FailedAnswer(ErrorNoAnswer);
        }

        HttpPacketFactory factory;
        if (!factorys_.TryGetValue(answer.action, out factory))
        {
            Logger.Error("HttpSession: no factory for {0}", answer.action);
            return;
        }
        HttpPacketBase packet;
        try
        {
            packet = factory.Create(json);
        }
        catch (Exception e)
        {
            Logger.Error("HttpSession: bad answer to {0}: {1}", answer.action, e.Message);
            return;
        }
        packet.error_code = json["error_code"].Int32Value;
        Logger.Debug("HttpSession answer {0} error_code={1}", answer.action, packet.error_code);

        HttpHandleBase handle;
        if (handles_.TryGetValue(answer.action, out handle))
            handle.Excute(packet);
    }

    /// <summary>
    /// An answer of error_code only: {"error_code":code}, any other member reading as 0 or an empty
    /// list, so that a factory can build its packet from it.
    /// </summary>
    private class FailedAnswer : IJSonObject
    {
        private readonly int code_;
        private readonly bool root_;

        public FailedAnswer(int code) : this(code, true) { }

        private FailedAnswer(int code, bool root)
        {
            code_ = code;
            root_ = root;
        }

        public IJSonObject this[string name] { get { return new FailedAnswer(root_ && name == "error_code" ? code_ : 0, false); } }
        public IEnumerable<IJSonObject> ArrayItems { get { return new IJSonObject[0]; } }
        public int Int32Value { get { return code_; } }
    }
}
