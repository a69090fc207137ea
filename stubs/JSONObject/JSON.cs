// Stand-in for the JSONObject library for Unity: a JSON value parsed from text and printed back. The game's files use it
// under two names: JSON, the class here, and JSONObject, an alias that src/Billiards.csproj declares.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

public class JSONList : List<JSON> { }

public class JSON
{
	/// <summary>
	/// The library's Type also has a BAKED member, which this stub lacks.
	/// </summary>
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type = Type.NULL;
	public string str;
	public double n;
	public bool b;
	public JSONList list;
	public List<string> keys;

	public JSON() { }

	public JSON(Type t)
	{
		type = t;
		if (t == Type.OBJECT || t == Type.ARRAY) list = new JSONList();
		if (t == Type.OBJECT) keys = new List<string>();
	}

	public JSON(string json)
	{
		if (string.IsNullOrEmpty(json)) return;
		int pos = 0;
		try
		{
			var parsed = Parse(json, ref pos);
			SkipSpace(json, ref pos);
			if (pos == json.Length) Absorb(parsed);
		}
		catch (System.FormatException) { }
		catch (System.IndexOutOfRangeException) { }
	}

	public static JSON Create(string val)
	{
		return new JSON(val);
	}

	/// <summary>
	/// maxDepth, storeExcessLevels and strict are ignored, and the text is parsed as by the other
	/// Create; the library uses them to limit nesting and to parse strictly.
	/// </summary>
	public static JSON Create(string val, int maxDepth, bool storeExcessLevels, bool strict)
	{
		return new JSON(val);
	}

	public bool IsString { get { return type == Type.STRING; } }
	public bool IsArray { get { return type == Type.ARRAY; } }
	public bool IsObject { get { return type == Type.OBJECT; } }
	public int Count { get { return list == null ? -1 : list.Count; } }

	public JSON this[string name]
	{
		get { return GetField(name); }
		set { SetField(name, value); }
	}

	public JSON this[int index]
	{
		get { return list != null && index >= 0 && index < list.Count ? list[index] : null; }
		set { if (index < Count) list[index] = value; }
	}

	public bool HasField(string name)
	{
		return type == Type.OBJECT && keys.Contains(name);
	}

	public JSON GetField(string name)
	{
		if (type != Type.OBJECT) return null;
		int i = keys.IndexOf(name);
		return i < 0 ? null : list[i];
	}

	public void SetField(string name, JSON val)
	{
		int i = type == Type.OBJECT ? keys.IndexOf(name) : -1;
		if (i < 0) AddField(name, val);
		else list[i] = val ?? new JSON();
	}

	public void AddField(string name, JSON val)
	{
		if (type != Type.OBJECT)
		{
			type = Type.OBJECT;
			keys = new List<string>();
			list = new JSONList();
		}
		keys.Add(name);
		list.Add(val ?? new JSON());
	}

	public void AddField(string name, string val) { AddField(name, val == null ? null : Str(val)); }
	public void AddField(string name, bool val) { AddField(name, new JSON(Type.BOOL) { b = val }); }
	public void AddField(string name, int val) { AddField(name, Num(val)); }
	public void AddField(string name, long val) { AddField(name, Num(val)); }
	public void AddField(string name, float val) { AddField(name, Num(double.Parse(val.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture))); }
	public void AddField(string name, double val) { AddField(name, Num(val)); }

	public void Add(JSON val)
	{
		if (type != Type.ARRAY)
		{
			type = Type.ARRAY;
			keys = null;
			list = new JSONList();
		}
		list.Add(val ?? new JSON());
	}

	public void Add(string val) { Add(Str(val)); }
	public void Add(int val) { Add(Num(val)); }
	public void Add(long val) { Add(Num(val)); }
	public void Add(double val) { Add(Num(val)); }
	public void Add(bool val) { Add(new JSON(Type.BOOL) { b = val }); }

	public string Print(bool pretty = false)
	{
		var sb = new StringBuilder();
		Print(sb, pretty, 0);
		return sb.ToString();
	}

	public override string ToString()
	{
		return Print();
	}

	private static JSON Str(string s) { return new JSON(Type.STRING) { str = s }; }
	private static JSON Num(double d) { return new JSON(Type.NUMBER) { n = d }; }

	private void Absorb(JSON o)
	{
		type = o.type; str = o.str; n = o.n; b = o.b; list = o.list; keys = o.keys;
	}

	private void Print(StringBuilder sb, bool pretty, int depth)
	{
		switch (type)
		{
			case Type.STRING: Quote(sb, str); break;
			case Type.NUMBER:
				if (n == System.Math.Floor(n) && System.Math.Abs(n) < 1e15) sb.Append(((long)n).ToString(CultureInfo.InvariantCulture));
				else sb.Append(n.ToString("R", CultureInfo.InvariantCulture));
				break;
			case Type.BOOL: sb.Append(b ? "true" : "false"); break;
			case Type.OBJECT:
			case Type.ARRAY:
				bool obj = type == Type.OBJECT;
				sb.Append(obj ? '{' : '[');
				for (int i = 0; i < list.Count; i++)
				{
					if (i > 0) sb.Append(',');
					if (pretty) sb.Append('\n').Append('\t', depth + 1);
					if (obj)
					{
						Quote(sb, keys[i]);
						sb.Append(':');
					}
					list[i].Print(sb, pretty, depth + 1);
				}
				if (pretty && list.Count > 0) sb.Append('\n').Append('\t', depth);
				sb.Append(obj ? '}' : ']');
				break;
			default: sb.Append("null"); break;
		}
	}

	private static void Quote(StringBuilder sb, string s)
	{
		sb.Append('"');
		foreach (char c in s)
		{
			switch (c)
			{
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				default:
					if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
					else sb.Append(c);
					break;
			}
		}
		sb.Append('"');
	}

	private static void SkipSpace(string s, ref int p)
	{
		while (p < s.Length && char.IsWhiteSpace(s[p])) p++;
	}

	private static JSON Parse(string s, ref int p)
	{
		SkipSpace(s, ref p);
		char c = s[p];
		if (c == '{' || c == '[')
		{
			bool obj = c == '{';
			var o = new JSON(obj ? Type.OBJECT : Type.ARRAY);
			p++;
			SkipSpace(s, ref p);
			if (s[p] == (obj ? '}' : ']')) { p++; return o; }
			while (true)
			{
				if (obj)
				{
					SkipSpace(s, ref p);
					if (s[p] != '"') throw new System.FormatException();
					o.keys.Add(ParseString(s, ref p));
					SkipSpace(s, ref p);
					if (s[p++] != ':') throw new System.FormatException();
				}
				o.list.Add(Parse(s, ref p));
				SkipSpace(s, ref p);
				c = s[p++];
				if (c == (obj ? '}' : ']')) return o;
				if (c != ',') throw new System.FormatException();
			}
		}
		if (c == '"') return Str(ParseString(s, ref p));
		if (string.CompareOrdinal(s, p, "true", 0, 4) == 0) { p += 4; return new JSON(Type.BOOL) { b = true }; }
		if (string.CompareOrdinal(s, p, "false", 0, 5) == 0) { p += 5; return new JSON(Type.BOOL); }
		if (string.CompareOrdinal(s, p, "null", 0, 4) == 0) { p += 4; return new JSON(); }
		int start = p;
		while (p < s.Length && "+-.eE0123456789".IndexOf(s[p]) >= 0) p++;
		return Num(double.Parse(s.Substring(start, p - start), NumberStyles.Float, CultureInfo.InvariantCulture));
	}

	private static string ParseString(string s, ref int p)
	{
		var sb = new StringBuilder();
		p++;
		while (s[p] != '"')
		{
			char c = s[p++];
			if (c == '\\')
			{
				c = s[p++];
				switch (c)
				{
					case 'n': c = '\n'; break;
					case 'r': c = '\r'; break;
					case 't': c = '\t'; break;
					case 'b': c = '\b'; break;
					case 'f': c = '\f'; break;
					case 'u': c = (char)int.Parse(s.Substring(p, 4), NumberStyles.HexNumber); p += 4; break;
				}
			}
			sb.Append(c);
		}
		p++;
		return sb.ToString();
	}
}
