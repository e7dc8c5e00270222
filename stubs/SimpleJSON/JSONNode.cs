// Stand-in for SimpleJSON's SimpleJSON.JSONNode: only Parse, handing on to Newtonsoft.Json.
using Newtonsoft.Json.Linq;

namespace SimpleJSON {
    public class JSONNode {
        // The parsed tree.
        readonly JToken token;

        JSONNode(JToken token) {
            this.token = token;
        }

        public static JSONNode Parse(string aJSON) {
            return new JSONNode(JToken.Parse(aJSON));
        }

        public override string ToString() {
            return token.ToString(Newtonsoft.Json.Formatting.None);
        }
    }
}
