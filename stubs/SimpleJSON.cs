// Stand-in for the SimpleJSON library: JSON.Parse and the node members that LoadUserData calls,
// handed on to Newtonsoft.Json.
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JToken token;
        public JSONNode(JToken token) { this.token = token; }
        public JSONNode this[string key]
        {
            get { JObject o = token as JObject; return new JSONNode(o == null ? null : o[key]); }
        }
        public JSONNode this[int i]
        {
            get { JArray a = token as JArray; return new JSONNode(a != null && i >= 0 && i < a.Count ? a[i] : null); }
        }
        public int Count { get { return token is JContainer ? ((JContainer)token).Count : 0; } }
        public int AsInt
        {
            get
            {
                int r;
                return token != null && token.Type == JTokenType.Integer ? (int)token
                    : token != null && int.TryParse(token.ToString(), out r) ? r : 0;
            }
        }
        // A string reads back quoted, as SimpleJSON writes it.
        public override string ToString()
        {
            return token == null ? "" : token.ToString(Newtonsoft.Json.Formatting.None);
        }
    }

    public static class JSON
    {
        public static JSONNode Parse(string text) { return new JSONNode(JToken.Parse(text)); }
    }
}
