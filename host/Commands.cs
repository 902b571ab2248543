/*
 * Parses typed command lines and acts on the live scene through reflection. Execute splits a line
 * into words, dispatches on the first one, and turns every failure into the text it returns, so no
 * exception escapes a command. Target and Find resolve "Type[i].member[j]" to a component, a
 * member name and an optional element index; Get, Set and Show then read or write that field or
 * property, treating NGUI widgets and GameObjects by their visible value rather than by reference.
 * logRead is the only state kept between calls: it lets "log" print just the entries added since
 * the previous "log".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>The typed commands: tap, set, show, wait, walk, look, prefs, log, quit.</summary>
public static class Commands
{
    /// <summary>
    /// How many Engine.Log entries the previous "log" already printed; NewLog starts over from 0
    /// when the log has become shorter than this.
    /// </summary>
    static int logRead;
    /// <summary>
    /// Fields and properties are found public or not, while Tap only looks among public methods.
    /// </summary>
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public const string Usage = "commands: tap Type[i].Method [args] | set Type.field[i] value | set PlayerPrefs.key value | show Type.field[i] | " +
        "wait seconds | walk x y z | look x y z | prefs [key] | log | scene | quit";

    /// <summary>Runs one command line and returns what it prints (empty when nothing).</summary>
    public static string Execute(string line)
    {
        // Example: set UILabel.text "Hello world" gives the words set, UILabel.text and Hello
        // world.
        List<string> words = Split(line);
        if (words.Count == 0) return "";
        // Every word from the third on, joined by single spaces, so Set takes the rest of the line
        // as its value; runs of unquoted spaces collapse to one.
        string args = string.Join(" ", words.Skip(2));
        try
        {
            // A command with the wrong number of words matches no guarded case and falls through
            // to Usage.
            switch (words[0])
            {
                case "tap" when words.Count >= 2: return Tap(words[1], words.Skip(2).ToArray());
                case "set" when words.Count >= 3: return Set(words[1], args);
                case "show" when words.Count >= 2: return Show(words[1]);
                // The parsed seconds go to Engine.Run; the command itself prints nothing.
                case "wait" when words.Count == 2: Engine.Run(Number(words[1])); return "";
                case "walk" when words.Count == 4: return Walk(Vector(words), false);
                case "look" when words.Count == 4: return Walk(Vector(words), true);
                case "prefs": return Prefs(words.Count > 1 ? words[1] : null);
                case "log": return NewLog();
                case "scene": return UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + " " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
                default: return Usage;
            }
        }
        catch (CommandError e) { return e.Message; }
        catch (Exception e) { return "error: " + e.GetType().Name + ": " + e.Message; }
    }

    sealed class CommandError : Exception { public CommandError(string m) : base(m) { } }

    static List<string> Split(string line)
    {
        var words = new List<string>();
        var word = new StringBuilder();
        bool quoted = false, any = false;
        foreach (char c in line.Trim())
        {
            // A quote toggles quoting and is not kept; setting any here lets "" produce an empty
            // word, while plain runs of whitespace add none. An unclosed quote simply runs to the
            // end of the line.
            if (c == '"') { quoted = !quoted; any = true; }
            else if (char.IsWhiteSpace(c) && !quoted) { if (any) words.Add(word.ToString()); word.Clear(); any = false; }
            else { word.Append(c); any = true; }
        }
        if (any) words.Add(word.ToString());
        return words;
    }

    /// <summary>
    /// Parsed with the invariant culture, so "0.5" reads the same in any locale; a bad number
    /// becomes a CommandError, which Execute prints as it stands.
    /// </summary>
    static float Number(string s) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : throw new CommandError("not a number: " + s);
    static Vector3 Vector(List<string> w) => new Vector3(Number(w[1]), Number(w[2]), Number(w[3]));

    /// <summary>The live component of that type: an active one first.</summary>
    static Component Find(string typeName)
    {
        // "Type[i]": the i-th live one of that type, in the order the scene made them; "Type[Name]": the one on the object so named.
        int open = typeName.IndexOf('['), nth = -1;
        // Example: UIToggle[2] leaves typeName UIToggle and which "2". Since open must be above 0,
        // a name starting with '[' is not split.
        string which = open > 0 ? typeName.Substring(open + 1).TrimEnd(']') : null;
        if (open > 0) typeName = typeName.Substring(0, open);
        Component[] all = Engine.Objects().SelectMany(g => g.GetComponents<Component>())
            .Where(c => c.GetType().Name == typeName || c.GetType().FullName == typeName).ToArray();
        // A numeric index counts inactive objects too, in the order Engine.Objects yields them.
        if (which != null && int.TryParse(which, out nth)) return nth >= 0 && nth < all.Length ? all[nth] : throw new CommandError("no " + typeName + "[" + nth + "] in this scene");
        // A non-numeric bracket picks by GameObject name instead.
        if (which != null) all = all.Where(c => c.gameObject.name == which).ToArray();
        // An object active in the hierarchy is preferred; failing that, the first inactive match
        // is used.
        return all.FirstOrDefault(c => c.gameObject.activeInHierarchy) ?? all.FirstOrDefault()
            ?? throw new CommandError("no " + typeName + (which != null ? "[" + which + "]" : "") + " in this scene");
    }

    static (Component, string, int?) Target(string path)
    {
        // The last dot splits type from member, so a full type name with a namespace still works.
        // Example: Enemy_Pooling.skeleton0[3] gives Find("Enemy_Pooling"), member skeleton0 and
        // index 3.
        int dot = path.LastIndexOf('.');
        if (dot < 0) throw new CommandError("expected Type.member: " + path);
        string member = path.Substring(dot + 1);
        int? index = null;
        int open = member.IndexOf('[');
        if (open >= 0)
        {
            // A non-numeric index makes int.Parse throw, which Execute reports as "error:
            // FormatException: …".
            index = int.Parse(member.Substring(open + 1).TrimEnd(']'), CultureInfo.InvariantCulture);
            member = member.Substring(0, open);
        }
        return (Find(path.Substring(0, dot)), member, index);
    }

    static string Tap(string path, string[] args)
    {
        var (c, name, _) = Target(path);
        // The first public instance method with that name and that many parameters is chosen;
        // another overload with the same count is never reached.
        MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length)
            ?? throw new CommandError("no public " + c.GetType().Name + "." + name + " taking " + args.Length + " argument(s)");
        // Each word is converted to its parameter's type through Convert.
        object[] values = m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
        try
        {
            object result = m.Invoke(c, values);
            // A method that returns an IEnumerator is started as a coroutine on the same component
            // so that its body actually runs; on a component that is not a MonoBehaviour, the
            // routine is dropped.
            if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
        }
        catch (TargetInvocationException e) { return "exception: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message; }
        return "";
    }

    static object Convert(string text, Type type)
    {
        if (type == typeof(string)) return text;
        // Only "1" or "true" (in any case) gives true; every other text gives false.
        if (type == typeof(bool)) return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
        if (type.IsEnum) return Enum.Parse(type, text, true);
        // Every number goes through float first; for an integer type, ChangeType rounds to the
        // nearest whole number, so "2.7" becomes 3.
        if (type == typeof(int) || type == typeof(float) || type == typeof(double) || type == typeof(long))
            return System.Convert.ChangeType(Number(text), type, CultureInfo.InvariantCulture);
        throw new CommandError("can't type a " + type.Name);
    }

    /// <summary>
    /// A field of that name is found before a property of the same name.
    /// </summary>
    static MemberInfo Member(Component c, string name) =>
        (MemberInfo)c.GetType().GetField(name, Members) ?? c.GetType().GetProperty(name, Members)
        ?? throw new CommandError("no " + c.GetType().Name + "." + name);

    static object Get(Component c, string name, int? index)
    {
        MemberInfo m = Member(c, name);
        object value = m is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)m).GetValue(c);
        if (index.HasValue)
        {
            // An index works only on arrays and lists (anything implementing IList); any other
            // value, or an out-of-range index, becomes a CommandError.
            if (!(value is IList list) || index < 0 || index >= list.Count) throw new CommandError(name + " has no element " + index);
            value = list[index.Value];
        }
        return value;
    }

    static string Set(string path, string text)
    {
        if (path.StartsWith("PlayerPrefs.")) return SetPref(path.Substring("PlayerPrefs.".Length), text);
        if (path.StartsWith("Input."))
        {
            // "set Input.<axis> value": the axis (its name may hold a space, "Mouse X") holds the value for the frames that follow.
            string axis = path.Substring("Input.".Length) + " " + text;
            int cut = axis.LastIndexOf(' ');
            Input.Axes[axis.Substring(0, cut)] = Number(axis.Substring(cut + 1));
            return "";
        }
        var (c, name, index) = Target(path);
        // The current value is read first, so a member holding a widget or GameObject has its
        // displayed state changed rather than the reference replaced.
        object current = Get(c, name, index);
        switch (current)
        {
            case UIInput input: input.value = text; return "";
            // A disabled toggle is refused with a message and keeps its value.
            case UIToggle off when !off.enabled: return "that toggle is disabled";
            case UIToggle toggle: toggle.value = (bool)Convert(text, typeof(bool)); return "";
            case UISlider slider: slider.value = Number(text); return "";
            case UILabel label: label.text = text; return "";
            // A list row (an object carrying a UIToggle) is selected as a tap on it would.
            case GameObject row when row && row.GetComponent<UIToggle>() != null: row.GetComponent<UIToggle>().value = (bool)Convert(text, typeof(bool)); return "";
            // Any other GameObject is switched active or inactive.
            case GameObject go: go.SetActive((bool)Convert(text, typeof(bool))); return "";
        }
        // For a plain value, the member's declared type picks the conversion; an indexed write
        // converts to the array's element type or the list's first generic argument.
        MemberInfo m = Member(c, name);
        Type type = m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;
        if (index.HasValue)
        {
            var list = (IList)Get(c, name, null);
            list[index.Value] = Convert(text, type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0]);
        }
        else if (m is FieldInfo field) field.SetValue(c, Convert(text, type));
        else ((PropertyInfo)m).SetValue(c, Convert(text, type));
        return "";
    }

    /// <summary>"set PlayerPrefs.key value": a save keeps its kind; a new one is an int, a float or a string as the value reads.</summary>
    static string SetPref(string key, string text)
    {
        // The key's saved value, or null when the key is not in PlayerPrefs.All.
        object saved = PlayerPrefs.All.FirstOrDefault(kv => kv.Key == key).Value;
        bool isInt = int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i);
        bool isFloat = float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f);
        // Example, for an unsaved key: "12" is stored as an int, "1.5" as a float and "abc" as a
        // string. For a key already saved as an int, "1.5" is refused with "not a whole number".
        if (saved is string || (saved == null && !isInt && !isFloat)) PlayerPrefs.SetString(key, text);
        else if (saved is int || (saved == null && isInt)) PlayerPrefs.SetInt(key, isInt ? i : throw new CommandError("not a whole number: " + text));
        else PlayerPrefs.SetFloat(key, isFloat ? f : throw new CommandError("not a number: " + text));
        return "";
    }

    static string Show(string path)
    {
        // Cursor.visible is answered directly, since it is no component member and Target could
        // not resolve it.
        if (path == "Cursor.visible") return Cursor.visible.ToString();
        var (c, name, index) = Target(path);
        return Describe(Get(c, name, index));
    }

    static string Describe(object value)
    {
        // Order matters: widgets come before the general Component case, and string comes before
        // IEnumerable, since a string would otherwise print as a list of characters.
        switch (value)
        {
            case null: return "null";
            case UILabel label: return label.text;
            case UISlider slider: return Text(slider.value);
            case UIToggle toggle: return toggle.value.ToString();
            case UIInput input: return input.value;
            case UISprite sprite: return sprite.spriteName;
            case UITexture texture: return texture.mainTexture ? texture.mainTexture.name : "no texture";
            case UIButton button: return "isEnabled " + button.isEnabled;
            case GameObject row when row && row.GetComponent<UIToggle>() != null:
                // Example output: "selected: Map1 | 4 players", the row's labels joined, with the
                // prefix only when its toggle is on.
                return (row.GetComponent<UIToggle>().value ? "selected: " : "") + string.Join(" | ", row.GetComponentsInChildren<UILabel>().Select(l => l.text));
            // The truth test catches objects Unity has destroyed but that are still referenced.
            case GameObject go: return go ? (go.activeSelf ? "active" : "inactive") : "destroyed";
            case Component comp: return comp ? (comp.gameObject.activeInHierarchy ? "active" : "inactive") : "destroyed";
            case Material mat: return mat.name + ": " + mat.Describe();
            case string s: return s;
            case float f: return Text(f);
            // Elements are described one by one through this same method.
            case IEnumerable list: return "[" + string.Join(", ", list.Cast<object>().Select(Describe)) + "]";
            default: return System.Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// At most three decimals, with trailing zeros dropped: 2 gives "2" and 1.23456 gives "1.235".
    /// </summary>
    static string Text(float f) => f.ToString("0.###", CultureInfo.InvariantCulture);

    static string Walk(Vector3 point, bool look)
    {
        // Our own player: the room controller's, as the bots carry the "Player" tag too.
        GameObject player = GameSettings.rc && GameSettings.rc.ourPlayer ? GameSettings.rc.ourPlayer.gameObject : null;
        if (player == null) return "no player in this scene";
        // The target point takes the player's own height, so the player only turns about the
        // vertical axis.
        if (look) player.transform.LookAt(new Vector3(point.x, player.transform.position.y, point.z));
        else player.transform.position = point;
        // The move or turn is in place before Engine.Step is called.
        Engine.Step();
        return "";
    }

    static string Prefs(string key)
    {
        // With no key every pref is listed, one "key = value" per line.
        var lines = PlayerPrefs.All.Where(kv => key == null || kv.Key == key)
            .Select(kv => kv.Key + " = " + Describe(kv.Value)).ToList();
        return lines.Count == 0 ? (key == null ? "(no prefs)" : key + " is not set") : string.Join("\n", lines);
    }

    static string NewLog()
    {
        // Entries from logRead on are new; reading them moves logRead to the end, so a second
        // "log" with nothing new returns "".
        if (logRead > Engine.Log.Count) logRead = 0;
        string text = string.Join("\n", Engine.Log.Skip(logRead));
        logRead = Engine.Log.Count;
        return text;
    }
}
