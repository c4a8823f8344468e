// The host's part that Unity would do: it steps frames, carries out the typed commands of HOST.md
// (clicks, keys, axes, and the physics events a simulation would deliver) and prints what the game
// shows. None of the commands sets a value that a script computes.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

public class Host
{
	/// <summary>Whether frames take their real length (the example) or run at once (the tests).</summary>
	public bool realTime;
	GameObject hovered;

	public Host() { Scenes.Register(); }

	/// <summary>Loads the MainMenu scene, as the player does at launch.</summary>
	public string Start()
	{
		Application.LoadLevel("MainMenu");
		Run(2 * Engine.frameLength);
		return Screen();
	}

	public void Run(float seconds)
	{
		var clock = Stopwatch.StartNew();
		for (int frame = 1; frame * Engine.frameLength < seconds + 1e-4f; frame++)
		{
			Engine.Frame();
			if (realTime) Thread.Sleep(Math.Max(0, (int)(frame * Engine.frameLength * 1000 - clock.ElapsedMilliseconds)));
		}
	}

	/// <summary>A scene object by name; where two share it, the local player's comes first.</summary>
	public static GameObject Find(string name)
	{
		return Engine.Objects.Where(go => go.name == name)
			.OrderBy(go => go.transform.root.gameObject.networkView is NetworkView view && !view.isMine ? 1 : 0).FirstOrDefault();
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	/// <summary>Carries out one command and returns what it says, then the screen of the last frame.</summary>
	public string Do(string line)
	{
		string[] word = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return Screen();
		string rest = line.Trim().Substring(word[0].Length).Trim(), said = string.Empty;
		// hover and inspect take the rest of the line as the name; the other commands, the next word.
		string name = word[0] == "hover" || word[0] == "inspect" ? rest : word.Length > 1 ? word[1] : "";
		GameObject target = Find(name);
		if (target == null && (word[0] == "trigger" || word[0] == "collide" || word[0] == "wheel" || word[0] == "velocity" || word[0] == "hover" || word[0] == "inspect"))
			return "no object " + name + "\n" + Screen();
		switch (word[0])
		{
			case "click":
				GUI.Click(rest);
				Run(Engine.frameLength);
				if (!GUI.clicked) said = "nothing to click: " + rest + "\n";
				break;
			case "set": GUI.SetValue(int.Parse(word[1]), string.Join(" ", word.Skip(2))); Run(Engine.frameLength); break;
			case "key": Input.PressKey(word[1]); Run(Engine.frameLength); break;
			case "axis": Input.SetAxis(word[1], Number(word[2])); break;
			case "wait": Run(Number(word[1])); break;
			case "trigger":
			case "collide":
				GameObject other = Find(word[2]);
				if (other == null) return "no object " + word[2] + "\n" + Screen();
				Collider mine = target.GetComponentInChildren<Collider>(), theirs = other.GetComponentInChildren<Collider>();
				if (word[0] == "trigger")
				{
					target.SendMessage("OnTriggerEnter", theirs);
					other.SendMessage("OnTriggerEnter", mine);
				}
				else
				{
					var speed = new Vector3(0, 0, Number(word[3]));
					target.SendMessage("OnCollisionEnter", new Collision { collider = theirs, relativeVelocity = speed });
					other.SendMessage("OnCollisionEnter", new Collision { collider = mine, relativeVelocity = -speed });
				}
				break;
			case "wheel":
				WheelCollider wheel = target.GetComponent<WheelCollider>();
				for (int i = 2; i + 1 < word.Length; i += 2)
				{
					if (word[i] == "rpm") wheel.rpm = Number(word[i + 1]);
					if (word[i] == "grounded") wheel.isGrounded = bool.Parse(word[i + 1]);
					if (word[i] == "slip") wheel.sidewaysSlip = Number(word[i + 1]);
				}
				break;
			case "velocity": target.rigidbody.velocity = new Vector3(Number(word[2]), Number(word[3]), Number(word[4])); break;
			case "hover":
				Vector3 at = target.transform.position;
				Input.mousePosition = new Vector3(at.x * UnityEngine.Screen.width, at.y * UnityEngine.Screen.height, 0);
				hovered = target;
				target.SendMessage("OnMouseEnter");
				break;
			case "unhover":
				if (hovered) hovered.SendMessage("OnMouseExit");
				hovered = null;
				break;
			case "inspect": return Inspect(target);
			case "quit": Application.Quit(); return "quit";
			default: return "commands: click TEXT, set N VALUE, key NAME, axis NAME VALUE, wait SECONDS, trigger OBJECT OTHER, collide OBJECT OTHER SPEED, wheel OBJECT rpm R grounded true/false, velocity OBJECT X Y Z, hover OBJECT, unhover, inspect OBJECT, quit\n";
		}
		Run(Engine.frameLength);
		return said + Screen();
	}

	/// <summary>The level, the numbered GUI controls with their texts, and the texts and textures shown.</summary>
	public static string Screen()
	{
		var s = new StringBuilder();
		s.AppendLine("[" + Application.loadedLevelName + "] time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + (Time.timeScale == 1 ? "" : " (time scale " + Time.timeScale + ")"));
		foreach (GUIControl c in GUI.controls)
		{
			float angle = (float)Math.Atan2(c.matrix.m10, c.matrix.m00) * Mathf.Rad2Deg;
			s.AppendLine(c.number.ToString().PadLeft(3) + " " + c.kind.PadRight(9) + " " + c.text + (c.kind != "texture" && c.texture ? " [" + c.texture.name + "]" : "") + (Math.Abs(angle) > 0.01f ? " (rotated " + angle.ToString("0.#", CultureInfo.InvariantCulture) + ")" : ""));
		}
		foreach (GameObject go in Engine.Objects.Where(go => go.activeInHierarchy))
		{
			foreach (GUIText text in go.GetComponents<GUIText>()) if (text.enabled && text.text != "") s.AppendLine("text " + go.name + ": " + text.text);
			foreach (TextMesh mesh in go.GetComponents<TextMesh>()) if (mesh.text != "") s.AppendLine("text " + go.name + ": " + mesh.text);
			foreach (GUITexture picture in go.GetComponents<GUITexture>()) if (picture.enabled && picture.texture) s.AppendLine("picture " + go.name + ": " + picture.texture.name);
		}
		return s.ToString();
	}

	static string Format(object value)
	{
		if (value == null || value is UnityEngine.Object o && !o) return "null";
		if (value is Material material) return "material " + material.color;
		if (value is UnityEngine.Object named) return named.name;
		if (value is string text) return "\"" + text + "\"";
		if (value is System.Collections.ICollection a) return "[" + string.Join(", ", a.Cast<object>().Take(12).Select(Format)) + (a.Count > 12 ? ", ... " + a.Count + " items" : "") + "]";
		Type type = value.GetType();
		if (type.IsValueType && !type.IsPrimitive && !type.IsEnum && type.GetMethod("ToString").DeclaringType == typeof(ValueType))
			return "{" + string.Join(", ", type.GetFields().Select(f => f.Name + " " + Format(f.GetValue(value)))) + "}";
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	/// <summary>Position, components and their public fields, as an inspector shows them.</summary>
	public static string Inspect(GameObject go)
	{
		var s = new StringBuilder();
		s.AppendLine(go.name + " (tag " + go.tag + ") position " + go.transform.position + " scale " + go.transform.localScale);
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is Transform) continue;
			s.AppendLine("  " + c.GetType().Name + (c is Behaviour b ? (b.enabled ? "" : " (disabled)") : ""));
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				s.AppendLine("    " + f.Name + " = " + Format(f.GetValue(c)));
		}
		return s.ToString();
	}
}
