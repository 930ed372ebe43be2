// Stand-in for Unity's UI components (UnityEngine.UI): Graphic, Text, Image, InputField.
// Nothing is drawn; they hold their values and describe themselves for the host's object-tree print.

namespace UnityEngine.UI
{
    /// <summary>Base of the visible UI components: something with a colour.</summary>
    public class Graphic : Behaviour
    {
        public virtual Color color { get; set; } = Color.white;

        /// <summary>Puts a text on one line for the print: quotes and line breaks escaped.</summary>
        internal static string Quote(string s)
        {
            if (s == null) return "\"\"";
            return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n") + "\"";
        }
    }

    /// <summary>A UI label.</summary>
    public class Text : Graphic
    {
        private string _text = "";

        /// <summary>The text shown; never null (setting null gives "").</summary>
        public virtual string text
        {
            get { return _text; }
            set { _text = value ?? ""; }
        }

        public int fontSize { get; set; } = 14;

        protected internal override string Describe()
        {
            return "Text " + Quote(text) + " color=" + color.ToString();
        }
    }

    /// <summary>A UI picture showing a sprite.</summary>
    public class Image : Graphic
    {
        public Sprite sprite { get; set; }

        protected internal override string Describe()
        {
            string spriteName = sprite != null ? sprite.name : "none";
            return "Image sprite=" + spriteName + " color=" + color.ToString();
        }
    }

    /// <summary>A UI text box the user types into.</summary>
    public class InputField : Behaviour
    {
        private string _text = "";

        /// <summary>The text typed; never null (setting null gives "").</summary>
        public string text
        {
            get { return _text; }
            set { _text = value ?? ""; }
        }

        protected internal override string Describe()
        {
            return "InputField " + Graphic.Quote(text);
        }
    }
}
