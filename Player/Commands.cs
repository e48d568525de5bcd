using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The user's typed commands: what a finger, the device and the eyes do on a phone.
/// </summary>
public static class Commands
{
	const string Help = "Commands: look | tap NAME|#ID | drag NAME|#ID | wait SECONDS | tilt X Y Z | collide NAME OTHER | scene NAME | field LABEL VALUE | press LABEL | quit";

	// Runs one command and then one frame (wait runs its frames); false once the user quits.
	public static bool Run(string line)
	{
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string rest = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0].ToLowerInvariant())
		{
		case "quit":
			return false;
		case "look":
			Look();
			return true;
		case "tap":
			Engine.RunStarts();
			Tap(rest);
			break;
		case "drag":
			Engine.RunStarts();
			Drag(rest);
			break;
		case "wait":
			float seconds;
			if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) { Console.WriteLine("wait takes a number of seconds."); return true; }
			for (float t = 0f; t < seconds; t += Engine.frameStep) Engine.Step();
			return true;
		case "tilt":
			float[] axes = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(a => float.Parse(a, CultureInfo.InvariantCulture)).ToArray();
			if (axes.Length != 3) { Console.WriteLine("tilt takes X Y Z."); return true; }
			Input.acceleration = new Vector3(axes[0], axes[1], axes[2]);
			break;
		case "collide":
			Collide(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			break;
		case "scene":
			SceneManager.LoadScene(rest);
			break;
		case "field":
			int space = rest.LastIndexOf(' ');
			if (space < 0) { Console.WriteLine("field takes LABEL VALUE."); return true; }
			Facebook.Unity.Example.MenuBase.TypeInto(rest.Substring(0, space), rest.Substring(space + 1));
			break;
		case "press":
			Facebook.Unity.Example.MenuBase.Press(rest);
			break;
		default:
			Console.WriteLine(Help);
			return true;
		}
		Engine.Step();
		return true;
	}

	// An active object by its name or by #id.
	static GameObject Resolve(string target)
	{
		GameObject found = null;
		int id;
		if (target.StartsWith("#") && int.TryParse(target.Substring(1), out id))
			found = Engine.ActiveObjects().FirstOrDefault(go => go.GetInstanceID() == id);
		else
			found = GameObject.Find(target);
		if (found == null) Console.WriteLine("There is no '" + target + "' on the screen.");
		return found;
	}

	// The first handler from the object upward; an Image that takes no raycasts lets the finger through.
	static T Handler<T>(GameObject go) where T : class
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			Image image = t.GetComponent<Image>();
			if (image != null && !image.raycastTarget) continue;
			T handler = t.GetComponent<T>();
			if (handler != null) return handler;
		}
		return null;
	}

	static PointerEventData Finger(GameObject go)
	{
		Input.mousePosition = go.transform.position;
		Input.mouseDown = true;
		return new PointerEventData(go.transform.position);
	}

	static void Tap(string target)
	{
		GameObject go = Resolve(target);
		if (go == null) return;
		PointerEventData finger = Finger(go);
		try
		{
			Button button = go.GetComponent<Button>();
			IPointerClickHandler handler;
			if (button != null && button.enabled)
			{
				if (button.interactable) button.onClick.Invoke();
				else Console.WriteLine(go.name + " can't be pressed now.");
			}
			else if ((handler = Handler<IPointerClickHandler>(go)) != null) handler.OnPointerClick(finger);
			else Engine.SendMessage(go, "OnMouseDown");
		}
		catch (Exception e) { Debug.LogException(e); }
	}

	// A finger moved across the object: the drag handlers get it, and no click follows.
	static void Drag(string target)
	{
		GameObject go = Resolve(target);
		if (go == null) return;
		PointerEventData finger = Finger(go);
		try
		{
			IBeginDragHandler begin = Handler<IBeginDragHandler>(go);
			IDragHandler drag = Handler<IDragHandler>(go);
			IEndDragHandler end = Handler<IEndDragHandler>(go);
			if (begin != null) begin.OnBeginDrag(finger);
			if (drag != null) drag.OnDrag(finger);
			if (end != null) end.OnEndDrag(finger);
		}
		catch (Exception e) { Debug.LogException(e); }
	}

	static void Collide(string[] names)
	{
		if (names.Length != 2) { Console.WriteLine("collide takes NAME OTHER."); return; }
		GameObject a = Resolve(names[0]), b = Resolve(names[1]);
		if (a == null || b == null) return;
		Engine.SendMessage(a, "OnCollisionEnter2D", new Collision2D(b));
		Engine.SendMessage(b, "OnCollisionEnter2D", new Collision2D(a));
	}

	static void Look()
	{
		Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
		foreach (GameObject root in Engine.Roots) Show(root, 0);
		if (RevMob.Showing.Count > 0) Console.WriteLine("Ads on screen: " + string.Join(", ", RevMob.Showing));
	}

	static void Show(GameObject go, int depth)
	{
		if (!go.activeSelf) return;
		List<string> seen = new List<string>();
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is Text) seen.Add("\"" + ((Text)c).text + "\"");
			else if (c is Image) seen.Add(Describe((Image)c));
			else if (c is Slider) seen.Add("slider " + ((Slider)c).value.ToString("0.##", CultureInfo.InvariantCulture) + "/" + ((Slider)c).maxValue.ToString("0.##", CultureInfo.InvariantCulture));
			else if (c is Button) seen.Add(((Button)c).interactable ? "button" : "button (can't be pressed)");
			else if (c is AudioSource) seen.Add(Describe((AudioSource)c));
			else if (c is Rigidbody2D && ((Rigidbody2D)c).totalForce.sqrMagnitude > 0f) seen.Add("pushed " + ((Rigidbody2D)c).totalForce);
			else if (c is ConstantForce2D) seen.Add("force " + ((ConstantForce2D)c).force);
			else if (c is Animator && ((Animator)c).playingClip != null) seen.Add("animating " + ((Animator)c).playingClip);
			else if (c is ParticleSystem && ((ParticleSystem)c).isPlaying) seen.Add("particles");
		}
		string indent = new string(' ', depth * 2);
		Console.WriteLine(indent + "#" + go.GetInstanceID() + " " + go.name + (seen.Count > 0 ? "  " + string.Join(", ", seen) : ""));
		Facebook.Unity.Example.MenuBase menu = go.GetComponent<Facebook.Unity.Example.MenuBase>();
		if (menu != null)
			foreach (string line in menu.Describe().Split('\n')) Console.WriteLine(indent + "  | " + line);
		for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, depth + 1);
	}

	static string Describe(Image image)
	{
		Sprite sprite = image.overrideSprite;
		string text = "image " + (sprite == null ? "(none)" : sprite.name != "" ? sprite.name : sprite.rect.width + "x" + sprite.rect.height);
		if (image.color.a < 1f) text += " alpha " + image.color.a.ToString("0.##", CultureInfo.InvariantCulture);
		return text;
	}

	static string Describe(AudioSource audio)
	{
		string text = "sound volume " + audio.volume.ToString("0.##", CultureInfo.InvariantCulture);
		if (audio.clip != null) text += (audio.isPlaying ? ", playing " : ", last played ") + audio.clip.name;
		return text;
	}
}
