/*
 * Array node of the small JSON model: an ordered list of child nodes, rendered as JSON text or
 * as a tagged binary stream (Array tag, count, then each child).
 */
namespace SimpleJSON {
	using System.Collections.Generic;
	using System.IO;

	public class JSONArray : JSONNode {
		private List<JSONNode> m_List = new List<JSONNode> ();

		public override JSONNode this [int aIndex] {
			get {
				if (aIndex < 0 || aIndex >= m_List.Count)
					return null;
				return m_List [aIndex];
			}
		}

		public override int Count {
			get { return m_List.Count; }
		}

		// The key is ignored: array items are only appended.
		public override void Add (string aKey, JSONNode aItem) {
			m_List.Add (aItem);
		}

		public override string ToString () {
			return "[" + string.Join (", ", m_List) + "]";
		}

		public override void Serialize (BinaryWriter aWriter) {
			aWriter.Write ((byte)JSONBinaryTag.Array);
			aWriter.Write (m_List.Count);
			foreach (JSONNode N in m_List)
				N.Serialize (aWriter);
		}
	}
}
