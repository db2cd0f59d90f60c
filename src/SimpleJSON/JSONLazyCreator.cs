/*
 * Placeholder node returned for a missing key of an object: it reads as an empty value, and turns
 * into a real array or object under that key of its parent once used as one.
 */
namespace SimpleJSON {
	public class JSONLazyCreator : JSONNode {
		private JSONNode m_Node;
		private string m_Key;

		public JSONLazyCreator (JSONNode aNode, string aKey) {
			m_Node = aNode;
			m_Key = aKey;
		}

		private T Set<T> (T aVal) where T : JSONNode {
			m_Node [m_Key] = aVal;
			return aVal;
		}

		public override JSONNode this [string aKey] {
			get { return new JSONLazyCreator (this, aKey); }
			set { Set (new JSONClass ()) [aKey] = value; }
		}

		public override JSONArray AsArray {
			get { return Set (new JSONArray ()); }
		}

		public override string ToString () {
			return "\"\"";
		}
	}
}
