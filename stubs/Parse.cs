// Stand-in for the Parse SDK's remote config: ParseConfig.GetAsync reads a local JSON file instead of
// the server (env var PARSE_CONFIG_FILE, else parse-config.json next to the program); a missing or
// unreadable file gives a faulted task, as a failed request would.
using System;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseConfig
	{
		readonly JsonElement values;

		ParseConfig(JsonElement values) { this.values = values; }

		public static string FilePath
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("PARSE_CONFIG_FILE");
				return string.IsNullOrEmpty(env) ? Path.Combine(AppContext.BaseDirectory, "parse-config.json") : env;
			}
		}

		public static Task<ParseConfig> GetAsync()
		{
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath)))
				{
					if (doc.RootElement.ValueKind != JsonValueKind.Object)
						throw new InvalidDataException("parse config: the file must hold a JSON object");
					return Task.FromResult(new ParseConfig(doc.RootElement.Clone()));
				}
			}
			catch (Exception e)
			{
				return Task.FromException<ParseConfig>(e);
			}
		}

		// False (and default) when the key is missing or its value is not a T. The result is written
		// once, so a field read meanwhile from another thread never sees a passing default.
		public bool TryGetValue<T>(string key, out T result)
		{
			T value = default(T);
			bool found = false;
			JsonElement v;
			if (values.TryGetProperty(key, out v))
			{
				try
				{
					value = v.Deserialize<T>();
					found = true;
				}
				catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is FormatException)
				{
				}
			}
			result = value;
			return found;
		}
	}
}
