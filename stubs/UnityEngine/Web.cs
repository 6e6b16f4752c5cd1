// Stand-in for the Unity engine (not rebuilt here): WWW requests, forms, JSON and PlayerPrefs.
// Requests are real HTTP through HttpClient (which follows the standard http_proxy setting), sent
// at once and awaited so that scripted runs repeat. PlayerPrefs are kept in a file in the
// driver's PrefsFolder, so a restart keeps them as a phone does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>
    /// PlayerPrefs values are read from the prefs folder on first use, and again whenever
    /// Driver.PrefsFolder changes, which drops unsaved values; each value is stored tagged as int,
    /// float or string.
    /// </summary>
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public string text { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return true; } }

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
            Driver.Print("[www] " + request.Method + " " + url + (form == null ? "" : " " + string.Join("&", form.fields.Select(f => f.Key + "=" + f.Value))));
            text = "";
            try
            {
                using (HttpResponseMessage response = client.Send(request))
                {
                    text = response.Content.ReadAsStringAsync().Result;
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
            Driver.Print("[www] " + (error == null ? "-> " + text : "error: " + error));
        }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
        public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Newtonsoft also fills public properties and dictionaries, which Unity's JsonUtility
        /// skips.
        /// </summary>
        public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        static string FilePath { get { return Driver.PrefsFolder == null ? null : Path.Combine(Driver.PrefsFolder, "playerprefs.json"); } }

        internal static Dictionary<string, object> All
        {
            get
            {
                if (values == null || loadedFrom != Driver.PrefsFolder)
                {
                    loadedFrom = Driver.PrefsFolder;
                    values = new Dictionary<string, object>();
                    if (FilePath != null && File.Exists(FilePath))
                        foreach (KeyValuePair<string, string[]> e in JsonConvert.DeserializeObject<Dictionary<string, string[]>>(File.ReadAllText(FilePath)))
                            values[e.Key] = e.Value[0] == "int" ? int.Parse(e.Value[1]) : e.Value[0] == "float" ? float.Parse(e.Value[1], System.Globalization.CultureInfo.InvariantCulture) : (object)e.Value[1];
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return All.ContainsKey(key); }
        public static void DeleteKey(string key) { All.Remove(key); }
        public static void SetInt(string key, int value) { All[key] = value; }
        public static void SetFloat(string key, float value) { All[key] = value; }
        public static void SetString(string key, string value) { All[key] = value; }
        public static int GetInt(string key) { return Get(key, 0); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static string GetString(string key) { return Get(key, ""); }

        static T Get<T>(string key, T otherwise)
        {
            object value;
            return All.TryGetValue(key, out value) && value is T ? (T)value : otherwise;
        }

        public static void Save()
        {
            if (FilePath == null) return;
            Directory.CreateDirectory(Driver.PrefsFolder);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(All.ToDictionary(e => e.Key,
                e => new[] { e.Value is int ? "int" : e.Value is float ? "float" : "string", Convert.ToString(e.Value, System.Globalization.CultureInfo.InvariantCulture) })));
        }

        /// <summary>For the driver's users: each stored key and value.</summary>
        public static IEnumerable<string> Lines() { return All.OrderBy(e => e.Key).Select(e => e.Key + " = " + e.Value); }

        /// <summary>For the driver's users: forgets the stored values, as a fresh install.</summary>
        public static void DeleteAll() { All.Clear(); Save(); }
    }
}
