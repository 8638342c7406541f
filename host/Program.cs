// The start: does Unity's part for the scripts in src/. It builds the scene, then reads commands from
// standard input, one a line, until the input ends. README lists the commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Broadcast;
using UnityEngine;

public static class Program
{
	public static void Main ()
	{
		// When GAME_SERVER is unset, the ?? keeps the BaseUrl already in ServerLogic.
		ServerLogic.BaseUrl = Environment.GetEnvironmentVariable ("GAME_SERVER") ?? ServerLogic.BaseUrl;
		// Every girl tip broadcast with a string argument is echoed as "tip: ..." so that a reader
		// of standard output sees it.
		BroadcastMsg.Instance.AddListener<string> (MSG_HUD.SHOW_GIRL_TIP.ToString (), tip => Console.WriteLine ("tip: " + tip));
		Scene.Build ();
		// Printed only after the scene is built, so a driver can wait for it before sending
		// commands.
		Console.WriteLine ("ready");
		string line;
		// ReadLine returns null at the end of input, and that ends the program.
		while ((line = Console.ReadLine ()) != null)
		{
			try
			{
				Run (line);
			} catch (Exception e)
			{
				// Methods run through reflection wrap their exception in
				// TargetInvocationException, so the inner message is printed instead. A failing
				// line reports its error and the loop goes on.
				Console.WriteLine ("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
			}
		}
	}

	public static void Run (string line)
	{
		string[] words = Split (line.Trim ());
		if (words.Length == 0 || words[0].StartsWith ("#"))
		{
			return;
		}
		// The arguments follow the command's fixed words: set has object, component and member,
		// broadcast has only the message, and the rest skip three words. For example, "send Hero
		// Foo 1 2" gives the values 1 and 2.
		string[] values = words.Skip (words[0] == "set" ? 4 : words[0] == "broadcast" ? 2 : 3).ToArray ();
		switch (words[0])
		{
			case "open":
				HudManager.Instance.OpenHud (Enum.Parse<HudType> (words[1]));
				break;
			case "send":
				GameObject target = Object (words[1]);
				// Only the object's own components are tried, and the first one with a method of
				// that name taking exactly that many arguments wins.
				var component = target.GetComponents ().FirstOrDefault (c => Method (c.GetType (), words[2], values.Length, false) != null);
				if (component == null)
				{
					Console.WriteLine ("no method " + words[2] + " on " + words[1]);
					return;
				}
				Invoke (Method (component.GetType (), words[2], values.Length, false), component, values);
				break;
			case "call":
				// The type is found by its full name, and only in the assembly that declares
				// JsonUtil.
				Type type = typeof (JsonUtil).Assembly.GetType (words[1]);
				MethodInfo method = type == null ? null : Method (type, words[2], values.Length, true);
				// A null result prints an empty line.
				Console.WriteLine (method == null ? "no method " + words[1] + "." + words[2] : "" + Invoke (method, null, values));
				break;
			case "broadcast":
				// Enum.Parse throws on an unknown name, and the loop reports that as an error.
				string msg = Enum.Parse<MSG_HUD> (words[1]).ToString ();
				if (values.Length == 0)
				{
					BroadcastMsg.Instance.Broadcast (msg);
				} else
				{
					object value = Value (values[0], typeof (object));
					// Broadcast<T> is built for the parsed value's runtime type, because
					// BroadcastMsg only reaches a stored Action<T> of exactly that T. For example,
					// broadcast SHOW_GIRL_TIP "hi" parses to a string and reaches the tip
					// listener.
					typeof (BroadcastMsg).GetMethods ().First (m => m.Name == "Broadcast" && m.IsGenericMethod)
						.MakeGenericMethod (value.GetType ()).Invoke (BroadcastMsg.Instance, new[] { msg, value });
				}
				break;
			case "set":
				// The component is matched by its simple type name, and First throws when none
				// matches.
				object owner = Object (words[1]).GetComponents ().First (c => c.GetType ().Name == words[2]);
				var field = owner.GetType ().GetField (words[3]);
				var property = owner.GetType ().GetProperty (words[3]);
				// A field wins over a property of the same name.
				if (field != null)
				{
					field.SetValue (owner, Value (values[0], field.FieldType));
				} else
				{
					property.SetValue (owner, Value (values[0], property.PropertyType));
				}
				break;
			case "pref":
				if (words.Length > 2)
				{
					// Given a value, the key is saved as a long. Without one, the stored number is
					// printed, or 0 when the key is unset.
					GameRunningData.SaveData (words[1], long.Parse (words[2]));
				} else
				{
					Console.WriteLine (words[1] + "=" + GameRunningData.LoadData (words[1], 0L));
				}
				break;
			case "touch":
				// The same finger moves: NGUI keeps one MouseOrTouch for it.
				UICamera.currentTouch = UICamera.currentTouch ?? new UICamera.MouseOrTouch ();
				UICamera.currentTouch.pos = new Vector2 (float.Parse (words[1], CultureInfo.InvariantCulture), float.Parse (words[2], CultureInfo.InvariantCulture));
				break;
			case "frames":
				// Each step runs one frame of 1/30 s, so "frames 30" advances one second of game
				// time.
				for (int i = int.Parse (words[1]); i > 0; i--)
				{
					Loop.Frame (1 / 30f);
				}
				break;
			case "show":
				Show (Object (words[1]).transform, "");
				break;
			default:
				Console.WriteLine ("unknown command " + words[0]);
				break;
		}
	}

	private static GameObject Object (string path)
	{
		GameObject go = Scene.Find (path);
		if (go == null)
		{
			throw new ArgumentException ("no object " + path);
		}
		return go;
	}

	private static Component[] GetComponents (this GameObject go)
	{
		// GetComponentsInChildren also returns descendants, so the filter keeps only the object's
		// own components.
		return go.GetComponentsInChildren<Component> ().Where (c => c.gameObject == go).ToArray ();
	}

	private static MethodInfo Method (Type type, string name, int count, bool isStatic)
	{
		// Static lookups see public methods only, while instance lookups also see non-public ones.
		var flags = BindingFlags.Public | BindingFlags.DeclaredOnly | (isStatic ? BindingFlags.Static : BindingFlags.Instance | BindingFlags.NonPublic);
		MethodInfo method = type.GetMethods (flags).FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == count);
		// DeclaredOnly together with the recursion up BaseType makes the most derived declaration
		// win. Only the name and the parameter count are compared, not the parameter types.
		return method != null || type.BaseType == null ? method : Method (type.BaseType, name, count, isStatic);
	}

	private static object Invoke (MethodInfo method, object target, string[] values)
	{
		var parameters = method.GetParameters ();
		// The value count equals the parameter count because Method matched on it, so each text
		// pairs with exactly one parameter.
		return method.Invoke (target, values.Select ((v, i) => Value (v, parameters[i].ParameterType)).ToArray ());
	}

	/// <summary>true/false, a number (a dot makes it a float), "a quoted string", or @path: that object as the type wanted.</summary>
	private static object Value (string text, Type wanted)
	{
		if (text.StartsWith ("@"))
		{
			GameObject go = Object (text.Substring (1));
			// When a GameObject is not wanted, the first own component that is an instance of the
			// wanted type is returned, and First throws if there is none.
			return wanted == typeof (GameObject) ? go : go.GetComponents ().First (c => wanted.IsInstanceOfType (c));
		}
		// The checks run in this order: "a b" in quotes gives a string, true gives a bool, 1.5
		// gives a float and 7 gives an int.
		object value = text.StartsWith ("\"") ? text.Trim ('"')
			: text == "true" || text == "false" ? bool.Parse (text)
			: text.Contains (".") ? float.Parse (text, CultureInfo.InvariantCulture)
			: (object)int.Parse (text);
		// Convert.ChangeType bridges the gap; for example, 3 passed for a float parameter becomes
		// 3f.
		return wanted == typeof (object) || wanted.IsInstanceOfType (value) ? value : Convert.ChangeType (value, wanted, CultureInfo.InvariantCulture);
	}

	private static string[] Split (string line)
	{
		// A quoted run without inner quotes counts as one word, so send Hero Say "a b" splits into
		// four words, the last one still quoted.
		return System.Text.RegularExpressions.Regex.Matches (line, "\"[^\"]*\"|\\S+").Select (m => m.Value).ToArray ();
	}

	private static void Show (Transform t, string indent)
	{
		var label = t.GetComponent<UILabel> ();
		var sprite = t.GetComponent<UI2DSprite> ();
		// One line per object: its name, " off" when it is inactive itself, the label text, the
		// sprite fill, then the local position, scale and z rotation.
		Console.WriteLine (indent + t.name + (t.gameObject.activeSelf ? "" : " off")
			+ (label != null ? " text=\"" + label.text + "\"" : "") + (sprite != null ? " fill=" + Number (sprite.fillAmount) : "")
			+ " pos=" + Vector (t.localPosition) + " scale=" + Vector (t.localScale) + " rot=" + Number (t.localEulerAngles.z));
		for (int i = 0; i < t.childCount; i++)
		{
			// Each level of depth adds two spaces of indent.
			Show (t.GetChild (i), indent + "  ");
		}
	}

	private static string Vector (Vector3 v)
	{
		return "(" + Number (v.x) + "," + Number (v.y) + "," + Number (v.z) + ")";
	}

	private static string Number (float f)
	{
		// The f == 0 test turns -0 into 0, and "0.##" keeps at most two decimals, so 1.234 prints
		// as 1.23 and 2 prints as 2.
		return (f == 0 ? 0 : f).ToString ("0.##", CultureInfo.InvariantCulture);
	}
}
