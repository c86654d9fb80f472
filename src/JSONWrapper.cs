/*
 * Gives read-only access to one parsed JSON object. Each typed Get looks up a top-level key, and
 * only when the value has a fitting kind does it write through ref and return true; otherwise the
 * caller's value is left untouched. GetInt and GetBool wrap this for callers that want a value
 * back, and nested objects are read by wrapping their raw text again.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

public class JSONWrapper
{
	private JsonElement root;
	private bool isObject = false;

	/// <summary>
	/// Empty text, or text that is not a JSON object, reads as an empty object.
	/// </summary>
	public JSONWrapper(string json)
	{
		if (string.IsNullOrEmpty(json))
		{
			return;
		}

		try
		{
			using (JsonDocument document = JsonDocument.Parse(json))
			{
				// Clone copies the root out of the document so that it stays valid after the using
				// block disposes the document.
				root = document.RootElement.Clone();
			}
			isObject = root.ValueKind == JsonValueKind.Object;
		}
		catch (JsonException)
		{
			// Malformed text such as "{a:1}" also reads as an empty object instead of throwing.
			isObject = false;
		}
	}

	private bool TryGetElement(string key, out JsonElement element)
	{
		element = default(JsonElement);
		// isObject is checked first because TryGetProperty cannot be called on a root that is not
		// an object.
		return isObject && root.TryGetProperty(key, out element);
	}

	/// <summary>
	/// Numbers written as JSON strings ("123") are read too.
	/// </summary>
	public bool Get(string key, ref int value)
	{
		JsonElement element;
		if (!TryGetElement(key, out element))
		{
			return false;
		}

		int result;
		// TryGetInt32 fails for fractions and values past int range, so 1.5 and 3000000000 both
		// return false.
		if (element.ValueKind == JsonValueKind.Number && element.TryGetInt32(out result))
		{
			value = result;
			return true;
		}
		// NumberStyles.Integer allows surrounding spaces and a sign, so " -12 " reads as -12.
		if (element.ValueKind == JsonValueKind.String && int.TryParse(element.GetString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
		{
			value = result;
			return true;
		}
		return false;
	}

	public bool Get(string key, ref float value)
	{
		JsonElement element;
		if (!TryGetElement(key, out element))
		{
			return false;
		}

		float result;
		// Only real JSON numbers are read here; a quoted "1.5" returns false.
		if (element.ValueKind == JsonValueKind.Number && element.TryGetSingle(out result))
		{
			value = result;
			return true;
		}
		return false;
	}

	public bool Get(string key, ref bool value)
	{
		JsonElement element;
		if (!TryGetElement(key, out element))
		{
			return false;
		}

		if (element.ValueKind == JsonValueKind.True || element.ValueKind == JsonValueKind.False)
		{
			value = element.GetBoolean();
			return true;
		}
		return false;
	}

	/// <summary>
	/// A number or bool is read as its JSON text.
	/// </summary>
	public bool Get(string key, ref string value)
	{
		JsonElement element;
		if (!TryGetElement(key, out element) || element.ValueKind == JsonValueKind.Null)
		{
			return false;
		}

		// An object or array comes back as raw text, so [1,2] gives "[1,2]".
		value = element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
		return true;
	}

	public bool Get(string key, ref string[] value)
	{
		JsonElement element;
		if (!TryGetElement(key, out element) || element.ValueKind != JsonValueKind.Array)
		{
			return false;
		}

		List<string> items = new List<string>();
		foreach (JsonElement item in element.EnumerateArray())
		{
			// Non-string items keep their raw text, so [1,"a",null] gives "1", "a", "null".
			items.Add(item.ValueKind == JsonValueKind.String ? item.GetString() : item.GetRawText());
		}
		value = items.ToArray();
		return true;
	}

	/// <summary>
	/// Replaces the list with one new T per array element, each filled by its PopulateFromJSON.
	/// </summary>
	public bool Get<T>(string key, ref List<T> value) where T : IJSONEntity, new()
	{
		JsonElement element;
		if (!TryGetElement(key, out element) || element.ValueKind != JsonValueKind.Array)
		{
			return false;
		}

		List<T> items = new List<T>();
		foreach (JsonElement item in element.EnumerateArray())
		{
			T entity = new T();
			// Each element is wrapped again from its raw text; an element that is not an object
			// yields a T left at its defaults.
			entity.PopulateFromJSON(new JSONWrapper(item.GetRawText()));
			items.Add(entity);
		}
		// The caller's list is replaced, not appended to; when the key fails, the list keeps what
		// it held.
		value = items;
		return true;
	}

	public int GetInt(string key, int defaultValue)
	{
		int value = defaultValue;
		// The result of Get is ignored, so a missing or unreadable key returns defaultValue.
		Get(key, ref value);
		return value;
	}

	public bool GetBool(string key, bool defaultValue)
	{
		bool value = defaultValue;
		Get(key, ref value);
		return value;
	}
}
