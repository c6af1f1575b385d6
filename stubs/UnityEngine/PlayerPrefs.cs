// Stand-in for the Unity engine: PlayerPrefs, kept in a text file (one "key<TAB>value" a line) written on every change.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string path;
		static Dictionary<string, string> values;

		public static string FilePath
		{
			get
			{
				if (path != null) return path;
				string env = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
				return !string.IsNullOrEmpty(env) ? env
					: Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "sniper-game", "playerprefs.txt");
			}
			set { path = value; values = null; }
		}

		internal static void Reload() { values = null; }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
					}
				return values;
			}
		}

		/// <summary>
		/// Private in this stub, unlike Unity's public PlayerPrefs.Save, so callers cannot write
		/// the file on demand.
		/// </summary>
		static void Save()
		{
			string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
			Directory.CreateDirectory(dir);
			List<string> lines = new List<string>();
			foreach (var kv in Values) lines.Add(Escape(kv.Key) + "\t" + Escape(kv.Value));
			File.WriteAllLines(FilePath, lines);
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string v; int i;
			return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
		}
		/// <summary>
		/// Writes the whole file on each set, unlike Unity, which keeps changes in memory until
		/// Save or application quit.
		/// </summary>
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); Save(); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
	}
}
