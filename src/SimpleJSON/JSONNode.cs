/*
 * Base node of the small JSON model: the virtual members that the object (JSONClass), array
 * (JSONArray), value (JSONData) and missing-key (JSONLazyCreator) nodes override, the typed As*
 * views of a node's string value, string escaping, and the text parser that builds the tree.
 */
namespace SimpleJSON {
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Text;

	/// <summary>
	/// Each Serialize override writes one of these values as a single byte before its payload, so
	/// the numbers are part of the binary layout.
	/// </summary>
	public enum JSONBinaryTag {
		Array = 1,
		Class = 2,
		Value = 3,
		IntValue = 4,
		DoubleValue = 5,
		BoolValue = 6,
		FloatValue = 7,
	}

	public class JSONNode {
		/// <summary>
		/// The base members are inert defaults: reads give null, empty or zero, and writes, Add and
		/// Remove do nothing, so each subclass overrides only what applies to it.
		/// </summary>
		public virtual JSONNode this [int aIndex] { get { return null; } set { } }

		public virtual JSONNode this [string aKey] { get { return null; } set { } }

		public virtual string Value { get { return ""; } set { } }

		public virtual int Count { get { return 0; } }

		public virtual IEnumerable<JSONNode> Childs { get { yield break; } }

		public virtual void Add (string aKey, JSONNode aItem) {
		}

		public virtual JSONNode Remove (string aKey) {
			return null;
		}

		public virtual JSONNode Remove (int aIndex) {
			return null;
		}

		public virtual JSONNode Remove (JSONNode aNode) {
			return null;
		}

		public virtual string ToString (string aPrefix) {
			return ToString ();
		}

		public virtual void Serialize (BinaryWriter aWriter) {
		}

		/// <summary>
		/// Text that is not an invariant-culture integer reads as 0, e.g. Value "12" gives 12 but
		/// "1.5" or "" give 0.
		/// </summary>
		public virtual int AsInt {
			get {
				int v;
				return int.TryParse (Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
			}
			set { Value = value.ToString (CultureInfo.InvariantCulture); }
		}

		public virtual float AsFloat {
			get {
				float v;
				return float.TryParse (Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f;
			}
			set { Value = value.ToString (CultureInfo.InvariantCulture); }
		}

		public virtual double AsDouble {
			get {
				double v;
				return double.TryParse (Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0;
			}
			set { Value = value.ToString (CultureInfo.InvariantCulture); }
		}

		/// <summary>
		/// Only text that bool.TryParse accepts as true reads as true, in any letter case; the
		/// setter always writes lowercase "true" or "false".
		/// </summary>
		public virtual bool AsBool {
			get {
				bool v;
				return bool.TryParse (Value, out v) && v;
			}
			set { Value = value ? "true" : "false"; }
		}

		/// <summary>
		/// Null for any node that is not a JSONArray; JSONLazyCreator overrides this to create the
		/// array under its key.
		/// </summary>
		public virtual JSONArray AsArray {
			get { return this as JSONArray; }
		}

		/// <summary>
		/// Lets a plain string stand wherever a node is expected, e.g. node["k"] = "v" stores a
		/// JSONData.
		/// </summary>
		public static implicit operator JSONNode (string s) {
			return new JSONData (s);
		}

		internal static string Escape (string aText) {
			var sb = new StringBuilder ();
			foreach (char c in aText) {
				switch (c) {
				case '\\': sb.Append ("\\\\"); break;
				case '\"': sb.Append ("\\\""); break;
				case '\n': sb.Append ("\\n"); break;
				case '\r': sb.Append ("\\r"); break;
				case '\t': sb.Append ("\\t"); break;
				case '\b': sb.Append ("\\b"); break;
				case '\f': sb.Append ("\\f"); break;
				default:
					if (c < ' ')
						sb.Append ("\\u").Append (((int)c).ToString ("x4"));
					else
						sb.Append (c);
					break;
				}
			}
			return sb.ToString ();
		}

		// Objects become JSONClass, arrays JSONArray, and every scalar a JSONData holding its text
		// (strings unescaped; numbers, true, false and null as written).
		public static JSONNode Parse (string aJSON) {
			int i = 0;
			JSONNode node = ParseValue (aJSON, ref i);
			SkipSpace (aJSON, ref i);
			// Only whitespace may follow the top-level value; "1 2" throws at index 2.
			if (i < aJSON.Length)
				throw new Exception ("JSON Parse: unexpected '" + aJSON [i] + "' at " + i);
			return node;
		}

		static void SkipSpace (string s, ref int i) {
			while (i < s.Length && char.IsWhiteSpace (s [i]))
				i++;
		}

		static void Expect (string s, ref int i, char c) {
			SkipSpace (s, ref i);
			if (i >= s.Length || s [i] != c)
				throw new Exception ("JSON Parse: expected '" + c + "' at " + i);
			i++;
		}

		static JSONNode ParseValue (string s, ref int i) {
			SkipSpace (s, ref i);
			if (i >= s.Length)
				throw new Exception ("JSON Parse: unexpected end");
			char c = s [i];
			// Objects and arrays share one loop: only objects read a quoted key and a colon, and
			// arrays pass a null key, which JSONArray.Add ignores.
			if (c == '{' || c == '[') {
				JSONNode node = c == '{' ? (JSONNode)new JSONClass () : new JSONArray ();
				char close = c == '{' ? '}' : ']';
				i++;
				SkipSpace (s, ref i);
				if (i < s.Length && s [i] == close) {
					i++;
					return node;
				}
				while (true) {
					string key = null;
					if (close == '}') {
						SkipSpace (s, ref i);
						if (i >= s.Length || s [i] != '\"')
							throw new Exception ("JSON Parse: expected key at " + i);
						key = ParseString (s, ref i);
						Expect (s, ref i, ':');
					}
					// A repeated key replaces the earlier value through JSONClass.Add, so the last
					// one wins.
					node.Add (key, ParseValue (s, ref i));
					SkipSpace (s, ref i);
					// After a comma the loop expects another value, so a trailing comma as in [1,]
					// reaches the token branch with an empty token and throws.
					if (i < s.Length && s [i] == ',') {
						i++;
						continue;
					}
					Expect (s, ref i, close);
					return node;
				}
			}
			if (c == '\"')
				return new JSONData (ParseString (s, ref i));
			int start = i;
			// Bare tokens are read as a run of letters, digits, '-', '+' and '.', then kept as the
			// written text, e.g. 1.50 stays "1.50".
			while (i < s.Length && (char.IsLetterOrDigit (s [i]) || s [i] == '-' || s [i] == '+' || s [i] == '.'))
				i++;
			string token = s.Substring (start, i - start);
			double d;
			if (token == "true" || token == "false" || token == "null"
				|| (token.Length > 0 && double.TryParse (token, NumberStyles.Float, CultureInfo.InvariantCulture, out d)))
				return new JSONData (token);
			throw new Exception ("JSON Parse: bad value at " + start);
		}

		static string ParseString (string s, ref int i) {
			var sb = new StringBuilder ();
			// Entered with i on the opening quote and left with i just past the closing one.
			i++;
			while (i < s.Length && s [i] != '\"') {
				char c = s [i++];
				if (c != '\\') {
					sb.Append (c);
					continue;
				}
				if (i >= s.Length)
					break;
				c = s [i++];
				switch (c) {
				case 'n': sb.Append ('\n'); break;
				case 'r': sb.Append ('\r'); break;
				case 't': sb.Append ('\t'); break;
				case 'b': sb.Append ('\b'); break;
				case 'f': sb.Append ('\f'); break;
				case 'u':
					if (i + 4 > s.Length)
						throw new Exception ("JSON Parse: bad \\u escape at " + i);
					sb.Append ((char)int.Parse (s.Substring (i, 4), NumberStyles.HexNumber));
					i += 4;
					break;
				// Any other escaped character is kept as itself, which covers \", \\ and \/.
				default: sb.Append (c); break;
				}
			}
			// Reached when the input ends before a closing quote, including when a backslash is
			// the last character.
			if (i >= s.Length)
				throw new Exception ("JSON Parse: unterminated string");
			i++;
			return sb.ToString ();
		}
	}
}
