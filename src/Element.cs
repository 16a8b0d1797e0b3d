using System.Collections.Generic;

namespace NeutrinoUIDesigner
{
    /// <summary>
    /// Holds one designer element as a map of property names to text values; the maps below are
    /// read back from text written by Serialize.
    /// </summary>
    class Element
    {
        public Dictionary<string, string> Properties { get; set; }
        public Element()
        {
            Properties = new Dictionary<string, string>();
        }
        public Element(Dictionary<string, string> p)
        {
            Properties = p;
        }
        public string GetProperty(string p)
        {
            if(Properties.ContainsKey(p))
            {
                return Properties[p];
            }
            return "";
        }
        public int GetPropertyInt(string p)
        {
            // Returns -1 both for a missing property and for text that does not parse, so a stored
            // -1 looks the same as either.
            int n = -1;
            if(Properties.ContainsKey(p) && int.TryParse(Properties[p], out n))
            {
                return n;
            }
            return -1;
        }
        public void SetProperty(string p, string v)
        {
            if(Properties.ContainsKey(p))
            {
                Properties[p] = v;
                return;
            }
            Properties.Add(p, v);
        }
        public string Serialize()
        {
            string result = "";
            foreach (var item in Properties)
            {
                // Keys and values are written as they are, with no backslashes added before
                // colons, semicolons or bars.
                result += item.Key + ":" + item.Value + ";";
            }
            return result;
        }
        public static string SerializeView(List<Element> e)
        {
            string result = "";
            foreach (var item in e)
            {
                result += item.Serialize() + "|";
            }
            return result;
        }
        public static Element Deserialize(string s)
        {
            Dictionary<string, string> ec = new Dictionary<string, string>();
            string pn = "", pv = "";
            // The first character always starts the name, so an empty string throws here.
            pn += s[0].ToString();
            bool isValue = false;
            for (int i = 1; i < s.Length; i++)
            {
                // A colon or semicolon right after a backslash is kept as ordinary text, but the
                // backslash itself also stays in the name or value.
                if (s[i] == ':' && (s[i - 1] != '\\'))
                {
                    isValue = true;
                }
                else if (s[i] == ';' && (s[i - 1] != '\\'))
                {
                    isValue = false;
                    // Add throws if the same name appears twice in one element, and text after the
                    // last unescaped semicolon is dropped.
                    ec.Add(pn, pv);
                    pn = "";
                    pv = "";
                }
                else
                {
                    if (!isValue)
                    {
                        pn += s[i].ToString();
                    }else if(isValue)
                    {
                        pv += s[i].ToString();
                    }
                }
            }
            return new Element(ec);
        }
        public static List<Element> DeserializeView(string s)
        {
            List<string> sl = new List<string>();
            string a = "";
            a += s[0].ToString();
            for (int i = 1; i < s.Length; i++)
            {
                // A segment is added only when a separator follows it, so anything after the last
                // unescaped bar is lost.
                if (s[i] == '|' && (s[i-1] != '\\'))
                {
                    sl.Add(a);
                    a = "";
                }
                else
                {
                    a += s[i].ToString();
                }
            }
            List<Element> fe = new List<Element>();
            foreach (var item in sl)
            {
                fe.Add(Deserialize(item));
            }
            return fe;
        }
    }
}
