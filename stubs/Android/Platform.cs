// Stand-in for the Android platform (Mono.Android): activities, contexts, intents, bundles, sounds
// and the log, as far as the app calls them. The host in Host.cs plays the part of the system.
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using System;
using System.Collections.Generic;

namespace Android.App
{
    /// <summary>
    /// Android's ActivityAttribute carries many more options than these five. This stub keeps only
    /// Label, MainLauncher, Icon, Theme and NoHistory, and it does not act on any of them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool NoHistory { get; set; }
    }

    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }

    public class Activity : Context
    {
        internal bool Finishing;
        internal View Content;

        public Intent Intent { get; internal set; }
        public LayoutInflater LayoutInflater => new LayoutInflater(this);

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnResume() { }
        protected internal virtual void OnPause() { }
        protected internal virtual void OnDestroy() { }
        protected internal virtual void OnSaveInstanceState(Bundle outState) { }
        protected internal virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }

        public void SetContentView(int layoutResID) => Content = LayoutInflater.Inflate(layoutResID, null);
        public View FindViewById(int id) => Content?.Find(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        /// <summary>Runs after the current handler, as Android does.</summary>
        public void StartActivity(Intent intent) => Host.Post(() => Host.Launch(intent));

        public void Finish()
        {
            Finishing = true;
            Host.Post(() => Host.Close(this));
        }

        public void RunOnUiThread(Action action) => Host.OnUiThread(action);
    }
}

namespace Android.Content
{
    public class Context
    {
        public Java.IO.File FilesDir => new Java.IO.File(Host.DataDir);
        public string PackageName => Host.PackageName;
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        internal readonly Type Activity;
        internal readonly Android.Net.Uri Data;

        public Intent(Context packageContext, Type type) { Activity = type; }
        /// <summary>
        /// The action argument is dropped, so this intent keeps only its URI, whereas Android's
        /// Intent keeps the action as well.
        /// </summary>
        public Intent(string action, Android.Net.Uri uri) { Data = uri; }
    }

    public class DialogClickEventArgs : EventArgs { }
}

namespace Android.Net
{
    public class Uri
    {
        private readonly string _text;
        private Uri(string text) { _text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public override string ToString() => _text;
    }
}

namespace Android.OS
{
    /// <summary>
    /// Only boolean values can be stored here, unlike Android's Bundle, which holds many value
    /// types.
    /// </summary>
    public class Bundle
    {
        private readonly Dictionary<string, bool> _booleans = new Dictionary<string, bool>();
        public void PutBoolean(string key, bool value) => _booleans[key] = value;
        public bool GetBoolean(string key, bool defaultValue) => _booleans.TryGetValue(key, out var v) ? v : defaultValue;
    }
}

namespace Android.Media
{
    public class MediaPlayer
    {
        private readonly string _name;
        private bool _released;
        private MediaPlayer(string name) { _name = name; }

        /// <summary>The raw resource must exist, as on Android.</summary>
        public static MediaPlayer Create(Context context, int resid) => new MediaPlayer(Res.Name(resid, "raw"));

        public void Start()
        {
            if (_released)
                throw new InvalidOperationException("MediaPlayer used after Release");
            Host.Event("sound played: " + _name);
        }

        public void Release() => _released = true;
    }
}

namespace Android.Util
{
    public static class Log
    {
        /// <summary>
        /// This always returns 0, whereas Android's Log.w returns the number of bytes written.
        /// </summary>
        public static int Warn(string tag, string msg)
        {
            Host.Event("log W/" + tag + ": " + msg);
            return 0;
        }
    }
}

namespace Java.IO
{
    public class File
    {
        public File(string path) { AbsolutePath = path; }
        public string AbsolutePath { get; }
    }
}

namespace Android
{
    /// <summary>Android's own resources, with Android's values.</summary>
    public static class Resource
    {
        public static class String
        {
            public const int Cancel = 0x01040000;
            public const int Ok = 0x0104000a;
        }

        public static class Color
        {
            public const int Transparent = 0x0106000d;
        }

        internal static readonly Dictionary<int, string> Texts = new Dictionary<int, string> { [String.Cancel] = "Cancel", [String.Ok] = "OK" };
    }
}
