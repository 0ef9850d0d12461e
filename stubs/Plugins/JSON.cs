// Stand-in for the JSON plug-in: a flat JSON object of numbers, written and read through
// System.Text.Json. A missing key reads as 0; an invalid text throws from the constructor.

using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

public class JSON
{
	// Values are int or float when set in code, JsonElement when read from a text.
	private Dictionary<string, object> values = new Dictionary<string, object>();
	private List<string> keys = new List<string>();

	public JSON()
	{
	}

	// Throws System.Text.Json.JsonException on a text that is not JSON, and
	// System.FormatException on one that is not an object.
	public JSON(string text)
	{
		using (JsonDocument document = JsonDocument.Parse(text))
		{
			if (document.RootElement.ValueKind != JsonValueKind.Object)
			{
				throw new System.FormatException("JSON text is not an object");
			}

			foreach (JsonProperty property in document.RootElement.EnumerateObject())
			{
				Set(property.Name, property.Value.Clone());
			}
		}
	}

	// Takes int and float values; its type is object because MKGameData sets values of a generic type.
	public object this[string key]
	{
		get
		{
			object value;
			values.TryGetValue(key, out value);
			return value;
		}
		set
		{
			if (!(value is int || value is float))
			{
				throw new System.ArgumentException("JSON takes int and float values only: " + key);
			}

			Set(key, value);
		}
	}

	private void Set(string key, object value)
	{
		if (!values.ContainsKey(key))
		{
			keys.Add(key);
		}

		values[key] = value;
	}

	public string serialized
	{
		get
		{
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream))
				{
					writer.WriteStartObject();
					foreach (string key in keys)
					{
						object value = values[key];
						writer.WritePropertyName(key);
						if (value is int)
						{
							writer.WriteNumberValue((int)value);
						}
						else if (value is float)
						{
							writer.WriteNumberValue((float)value);
						}
						else
						{
							((JsonElement)value).WriteTo(writer);
						}
					}

					writer.WriteEndObject();
				}

				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}
	}

	public int ToInt(string key)
	{
		object value = this[key];
		if (value == null)
		{
			return 0;
		}

		if (value is int)
		{
			return (int)value;
		}

		if (value is float)
		{
			return (int)(float)value;
		}

		return ((JsonElement)value).GetInt32();
	}

	public float ToFloat(string key)
	{
		object value = this[key];
		if (value == null)
		{
			return 0f;
		}

		if (value is int)
		{
			return (int)value;
		}

		if (value is float)
		{
			return (float)value;
		}

		return ((JsonElement)value).GetSingle();
	}
}
