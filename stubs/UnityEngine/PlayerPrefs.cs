// Stand-in for the Unity engine: PlayerPrefs, a typed key/value store kept in a text file (one "type<TAB>key<TAB>value"
// a line, invariant culture). It is loaded from PlayerPrefs.FilePath on first use and saved there on every Set.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity, which keeps changes in memory until a call to PlayerPrefs.Save or a normal
	/// quit, each Set here rewrites the whole file at once, and Save is private, so callers cannot
	/// flush by hand.
	/// </summary>
	public static class PlayerPrefs
	{
		static string m_path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PoolGame", "PlayerPrefs.txt");
		static Dictionary<string, object> store;

		// Setting it drops what was loaded, so the next use reads the new file.
		public static string FilePath
		{
			get { return m_path; }
			// Unity's PlayerPrefs has no such property, and its storage place depends on the
			// platform.
			set { m_path = value; store = null; }
		}

		public static bool HasKey(string key) { return Store.ContainsKey(key); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Store.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			return Store.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}
		public static string GetString(string key)
		{
			object v;
			return Store.TryGetValue(key, out v) && v is string ? (string)v : "";
		}

		public static void SetInt(string key, int value) { Store[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Store[key] = value; Save(); }
		public static void SetString(string key, string value) { Store[key] = value ?? ""; Save(); }

		static Dictionary<string, object> Store
		{
			get
			{
				if (store == null) Load();
				return store;
			}
		}

		static void Load()
		{
			store = new Dictionary<string, object>();
			if (!File.Exists(m_path)) return;
			foreach (string line in File.ReadAllLines(m_path, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[1]), value = Unescape(parts[2]);
				int i;
				float f;
				if (parts[0] == "int" && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) store[key] = i;
				else if (parts[0] == "float" && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) store[key] = f;
				else if (parts[0] == "string") store[key] = value;
			}
		}

		static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in store)
			{
				string type, value;
				if (kv.Value is int) { type = "int"; value = ((int)kv.Value).ToString(CultureInfo.InvariantCulture); }
				else if (kv.Value is float) { type = "float"; value = ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture); }
				else { type = "string"; value = (string)kv.Value; }
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			string dir = Path.GetDirectoryName(m_path);
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			File.WriteAllText(m_path, sb.ToString(), Encoding.UTF8);
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
	}
}
