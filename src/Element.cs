/*
 * Stores an element's properties as a string-to-string dictionary and converts lists of elements
 * to and from a single text form. Serialize writes each pair as key, colon, value, semicolon, and
 * SerializeView ends each element with a bar. DeserializeView splits that text at unescaped bars
 * and hands each piece to Deserialize, which rebuilds the dictionary. For example, one element
 * with "a" set to "x;y" becomes "a:x\;y;|" and reads back the same.
 */
using System.Collections.Generic;

namespace NeutrinoUIDesigner
{
    class Element
    {
        public Dictionary<string, string> Properties { get; set; }
        public Element()
        {
            Properties = new Dictionary<string, string>();
        }
        public Element(Dictionary<string, string> p)
        {
            // The given dictionary is stored itself, so later changes made to it by the caller
            // show in this element.
            Properties = p;
        }
        public string GetProperty(string p)
        {
            if(Properties.ContainsKey(p))
            {
                return Properties[p];
            }
            // A missing key gives an empty string, so a key set to "" looks the same as one never
            // set.
            return "";
        }
        public int GetPropertyInt(string p)
        {
            // Missing keys and values that don't parse as an integer both give -1, so a stored
            // "-1" can't be told apart from them.
            int n = -1;
            if(Properties.ContainsKey(p) && int.TryParse(Properties[p], out n))
            {
                return n;
            }
            return -1;
        }
        public void SetProperty(string p, string v)
        {
            // Keeps one entry per key: an existing key is overwritten, a new one added.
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
                // A backslash is written before each backslash, colon, semicolon and bar in keys
                // and values, so that they read back as written.
                result += Escape(item.Key) + ":" + Escape(item.Value) + ";";
            }
            return result;
        }
        static string Escape(string t)
        {
            return t.Replace("\\", "\\\\").Replace(":", "\\:").Replace(";", "\\;").Replace("|", "\\|");
        }
        public static string SerializeView(List<Element> e)
        {
            string result = "";
            foreach (var item in e)
            {
                // Every element, the last included, is followed by a bar; an empty list gives an
                // empty string.
                result += item.Serialize() + "|";
            }
            return result;
        }
        public static Element Deserialize(string s)
        {
            Dictionary<string, string> ec = new Dictionary<string, string>();
            string pn = "", pv = "";
            bool isValue = false;
            for (int i = 0; i < s.Length; i++)
            {
                // A backslash, colon, semicolon or bar right after a backslash is kept as ordinary
                // text and that backslash is dropped; any other backslash stays in the name or value.
                bool escaped = s[i] == '\\' && i + 1 < s.Length && "\\:;|".IndexOf(s[i + 1]) >= 0;
                if (escaped)
                {
                    // Steps past the backslash so the character after it is handled below as plain
                    // text.
                    i++;
                }
                if (s[i] == ':' && !escaped)
                {
                    isValue = true;
                }
                else if (s[i] == ';' && !escaped)
                {
                    isValue = false;
                    // Dictionary.Add throws if a key appears twice; text after the last unescaped
                    // semicolon is never added. For example "a\:b:1;" gives key "a:b" with value
                    // "1".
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
            for (int i = 0; i < s.Length; i++)
            {
                // A bar preceded by a backslash is kept as text, matching how Escape marks bars
                // inside keys and values.
                if (s[i] == '|' && (i == 0 || s[i-1] != '\\'))
                {
                    // A piece is only stored when its bar is reached, so text after the last bar
                    // is dropped; SerializeView output always ends with one.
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
