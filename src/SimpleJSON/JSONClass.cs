/*
 * Implements the object and string-value nodes of a small JSON model: JSONClass keeps named
 * children in a dictionary and renders them as compact or indented JSON text or as a tagged binary
 * stream. JSONData stores every scalar as a string and, when serialized, picks the narrowest
 * binary tag that reproduces that string. The static JSON class only forwards parsing to JSONNode.
 */
namespace SimpleJSON {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;

	public class JSONClass : JSONNode, IEnumerable {
		private Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode> ();

		public override JSONNode this [string aKey] {
			get {
				// Reading a missing key returns a JSONLazyCreator bound to this object and key
				// rather than null, so chained lookups on absent keys do not throw.
				if (m_Dict.ContainsKey (aKey))
					return m_Dict [aKey];
				else
					return new JSONLazyCreator (this, aKey);
			}
			set {
				if (m_Dict.ContainsKey (aKey))
					m_Dict [aKey] = value;
				else
					m_Dict.Add (aKey, value);
			}
		}

		public override JSONNode this [int aIndex] {
			get {
				// Positional access follows the dictionary's enumeration order; out-of-range
				// indexes read as null, and writes to them are ignored.
				if (aIndex < 0 || aIndex >= m_Dict.Count)
					return null;
				return m_Dict.ElementAt (aIndex).Value;
			}
			set {
				if (aIndex < 0 || aIndex >= m_Dict.Count)
					return;
				string key = m_Dict.ElementAt (aIndex).Key;
				m_Dict [key] = value;
			}
		}

		public override int Count {
			get { return m_Dict.Count; }
		}

		public override void Add (string aKey, JSONNode aItem) {
			// An empty or null key does not fail: the item is stored under a fresh GUID string, so
			// it is kept but in practice reachable only by index or enumeration.
			if (!string.IsNullOrEmpty (aKey)) {
				if (m_Dict.ContainsKey (aKey))
					m_Dict [aKey] = aItem;
				else
					m_Dict.Add (aKey, aItem);
			} else
				m_Dict.Add (Guid.NewGuid ().ToString (), aItem);
		}
		
		public override JSONNode Remove (string aKey) {
			if (!m_Dict.ContainsKey (aKey))
				return null;
			JSONNode tmp = m_Dict [aKey];
			m_Dict.Remove (aKey);
			return tmp;
		}
		
		public override JSONNode Remove (int aIndex) {
			if (aIndex < 0 || aIndex >= m_Dict.Count)
				return null;
			var item = m_Dict.ElementAt (aIndex);
			m_Dict.Remove (item.Key);
			return item.Value;
		}
		
		public override JSONNode Remove (JSONNode aNode) {
			try {
				// First throws when no child matches aNode by ==; the catch turns that case into a
				// null return.
				var item = m_Dict.Where (k => k.Value == aNode).First ();
				m_Dict.Remove (item.Key);
				return aNode;
			} catch {
				return null;
			}
		}

		public override IEnumerable<JSONNode> Childs {
			get {
				foreach (KeyValuePair<string, JSONNode> N in m_Dict)
					yield return N.Value;
			}
		}

		public IEnumerator GetEnumerator() {
			foreach (KeyValuePair<string, JSONNode> N in m_Dict)
				yield return N;
		}

		public override string ToString() {
			string tmp = "{";
			foreach (KeyValuePair<string, JSONNode> N in m_Dict) {
				// Before the first entry tmp is just "{" (length 1), so no comma is written; every
				// later entry is preceded by ", ".
				if (tmp.Length > 2)
					tmp += ", ";
				tmp += "\"" + Escape (N.Key) + "\":" + N.Value.ToString ();
			}
			tmp += "}";
			return tmp;
		}
		
		public override string ToString(string aPrefix) {
			string tmp = "{ ";
			foreach (KeyValuePair<string, JSONNode> N in m_Dict) {
				if (tmp.Length > 3)
					tmp += ", ";
				tmp += "\n" + aPrefix + "   ";
				tmp += "\"" + Escape (N.Key) + "\" : " + N.Value.ToString (aPrefix + "   ");
			}
			tmp += "\n" + aPrefix + "}";
			return tmp;
		}

		public override void Serialize (System.IO.BinaryWriter aWriter) {
			// Binary layout: the Class tag byte, the entry count as an int, then each key string
			// followed by its value's own serialization.
			aWriter.Write ((byte)JSONBinaryTag.Class);
			aWriter.Write (m_Dict.Count);
			foreach (string K in m_Dict.Keys) {
				aWriter.Write (K);
				m_Dict [K].Serialize (aWriter);
			}
		}
	}
	// End of JSONClass
	
	public class JSONData : JSONNode {
		private string m_Data;
		
		public JSONData(string aData) {
			m_Data = aData;
		}

		public JSONData(float aData) {
			AsFloat = aData;
		}
		
		public JSONData(double aData) {
			AsDouble = aData;
		}
		
		public JSONData(bool aData) {
			AsBool = aData;
		}
			
		public JSONData(int aData) {
			AsInt = aData;
		}
		
		public override string Value {
			get { return m_Data; }
			set { m_Data = value; }
		}

		public override string ToString() {
			return "\"" + Escape (m_Data) + "\"";
		}
		
		public override string ToString(string aPrefix) {
			return "\"" + Escape (m_Data) + "\"";
		}

		public override void Serialize (System.IO.BinaryWriter aWriter) {
			var tmp = new JSONData ("");
			
			// Each step writes the value through a typed setter into a scratch node and compares
			// the resulting text with m_Data; a typed tag is chosen only when that round trip
			// gives exactly the same string, and anything that fails every test is written as a
			// plain Value string.
			tmp.AsInt = AsInt;
			if (tmp.m_Data == this.m_Data) {
				aWriter.Write ((byte)JSONBinaryTag.IntValue);
				aWriter.Write (AsInt);
				return;
			}
			
			tmp.AsFloat = AsFloat;
			if (tmp.m_Data == this.m_Data) {
				aWriter.Write ((byte)JSONBinaryTag.FloatValue);
				aWriter.Write (AsFloat);
				return;
			}
			
			tmp.AsDouble = AsDouble;
			if (tmp.m_Data == this.m_Data) {
				aWriter.Write ((byte)JSONBinaryTag.DoubleValue);
				aWriter.Write (AsDouble);
				return;
			}

			tmp.AsBool = AsBool;
			if (tmp.m_Data == this.m_Data) {
				aWriter.Write ((byte)JSONBinaryTag.BoolValue);
				aWriter.Write (AsBool);
				return;
			}

			aWriter.Write ((byte)JSONBinaryTag.Value);
			aWriter.Write (m_Data);
		}
	}

	public static class JSON {
		public static JSONNode Parse(string aJSON) {
			return JSONNode.Parse(aJSON);
		}
	}
	// End of JSON
}
