// Stands in for the phone's Java side (the game's activity: billing, sign-in, ads, share, channel, exit), written from the game's calls; it answers by SendMessage to PluginResponse.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Android
{
    /// <summary>The activity behind UnityPlayer.currentActivity; answers go at once (dropped if PluginResponse is missing). Billing never answers paid.</summary>
    public class PhoneActivity
    {
        /// <summary>The activity the bridge reaches; Reset gives a new one.</summary>
        public static PhoneActivity Current { get; private set; } = new PhoneActivity();

        /// <summary>Every call the game made to the phone's side, "method arg1 arg2 ...".</summary>
        public static readonly List<string> Calls = new List<string>();

        /// <summary>True once a rewarded video is loaded (InitLMAds); the next loads as soon as one has played.</summary>
        public bool VideoLoaded { get; private set; }

        /// <summary>A fresh activity (no video loaded) and an empty Calls list, for a new boot.</summary>
        public static void Reset()
        {
            Current = new PhoneActivity();
            Calls.Clear();
        }

        public void Call(string method, object[] args)
        {
            string line = (method + " " + string.Join(" ", args ?? new object[0])).TrimEnd();
            Calls.Add(line);
            Debug.Log("Phone: " + line);
            switch (method)
            {
                case "onPurchase": // app_product_id, price, name, desc, id: never paid here
                    Answer("PurchaseFail", Convert.ToString(args[4]));
                    break;
                case "LoginQQ":
                    Answer("LoginSuc", "QQ");
                    break;
                case "LoginWeiXin":
                    Answer("LoginSuc", "WeiXin");
                    break;
                case "InitLMAds":
                    VideoLoaded = true;
                    break;
                case "OnShowReward":
                    if (VideoLoaded)
                    {
                        Answer("SendAdRewardSuc", "1");
                    }
                    else
                    {
                        Answer("SendAdRewardFail", "0");
                    }
                    break;
                case "OnQQShare":
                case "OnQQzoneShare":
                case "OnWechatShare":
                case "OnWechatMoments":
                    Answer("ShareSuc", "1");
                    break;
                case "GetOwnChannelId":
                    string[] channel = ReadChannel();
                    Answer("ClassifyChannelId", channel[0]);
                    Answer("ClassifyDefaultInfo", channel[1]);
                    break;
                case "ExitGame":
                    Application.Quit();
                    break;
            }
        }

        public T Call<T>(string method, object[] args)
        {
            Call(method, args);
            if (method == "isRewardedVideoReady" && typeof(T) == typeof(bool))
            {
                return (T)(object)VideoLoaded;
            }
            Debug.LogError("Phone: no " + typeof(T).Name + " answer to " + method);
            return default(T);
        }

        static void Answer(string method, string arg)
        {
            GameObject go = GameObject.Find("PluginResponse");
            if (go == null)
            {
                Debug.Log("Phone: no PluginResponse, " + method + " " + arg + " dropped");
                return;
            }
            go.SendMessage(method, arg);
        }

        // stubs/Android/channel.txt in the output folder: the channel id, then its default-gift settings.
        static string[] ReadChannel()
        {
            string path = Path.Combine(AppContext.BaseDirectory, "stubs", "Android", "channel.txt");
            string[] lines = File.Exists(path) ? File.ReadAllLines(path) : new string[0];
            return new string[] { lines.Length > 0 ? lines[0].Trim() : string.Empty, lines.Length > 1 ? lines[1].Trim() : string.Empty };
        }
    }
}
