// Replacement for Easy Save 2: each key is a file in one folder, so values survive a restart.
using System;
using System.IO;
using System.Linq;

public static class ES2
{
    /// <summary>The save folder: the ES2_FOLDER environment variable, else one in the temp folder.</summary>
    public static string folder = Environment.GetEnvironmentVariable("ES2_FOLDER") ?? Path.Combine(Path.GetTempPath(), "es2-save");

    static string PathOf(string key) => Path.Combine(folder, key);

    public static bool Exists(string key) => File.Exists(PathOf(key));

    public static void Save(int value, string key) => Write(key, value.ToString());

    public static void Save(int[] value, string key) => Write(key, string.Join(",", value));

    static void Write(string key, string text)
    {
        Directory.CreateDirectory(folder);
        File.WriteAllText(PathOf(key), text);
    }

    public static T Load<T>(string key) => (T)Convert.ChangeType(int.Parse(File.ReadAllText(PathOf(key))), typeof(T));

    public static T[] LoadArray<T>(string key)
    {
        var text = File.ReadAllText(PathOf(key));
        return text.Length == 0 ? new T[0] : text.Split(',').Select(v => (T)Convert.ChangeType(int.Parse(v), typeof(T))).ToArray();
    }
}
