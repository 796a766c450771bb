// The host's part, not the game's code: registers and loads the main scene, then plays the commands
// read from standard input, one a line, and saves PlayerPrefs when input ends. Started with the
// argument "offline", the device has no network.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Host.RegisterScene("Main", () =>
{
	MainScene.Build();
	// The listener is attached on every load of Main, to the controller that load built, and
	// prints each change, such as "state: Idle -> PrepareThings".
	GameObject.Find("GameController").GetComponent<GameController>().onGameStateChanged +=
		(sender, oldState, state) => Console.WriteLine("state: {0} -> {1}", oldState, state);
});
if (args.Contains("offline"))
	Host.SetReachability(NetworkReachability.NotReachable);
SceneManager.LoadScene("Main");
Host.Run(2 * Host.frameTime);
Console.WriteLine("commands: click NAME | key A|D|Space SECONDS | wait SECONDS | pause | show | inspect NAME COMPONENT");
for (string line; (line = Console.ReadLine()) != null;)
{
	// The line splits into a command and the rest at the first space, and a blank line gives no
	// words. For "key Space 0.5", rest is "Space 0.5", last is "0.5" and first is "Space". For
	// "click Start", first stays "".
	var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
	var rest = words.Length > 1 ? words[1] : "";
	var last = rest.Split(' ').Last();
	// first takes everything before the last space, so a name may itself hold spaces, as in
	// "inspect Some Name Comp".
	var first = rest.Contains(' ') ? rest.Substring(0, rest.LastIndexOf(' ')) : "";
	float seconds;
	KeyCode key;
	try
	{
		if (words.Length == 0)
			continue;
		else if (words[0] == "click")
			Click(rest);
		else if (words[0] == "wait" && Number(rest, out seconds))
			Host.Run(seconds);
		else if (words[0] == "key" && Enum.TryParse(first, true, out key) && Number(last, out seconds))
		{
			Host.Hold(key);
			Host.Run(seconds);
			Host.Release(key);
		}
		else if (words[0] == "pause")
		{
			// One frame passes between going to the background and coming back. Game's onPaused
			// fires only for the first of the two calls.
			Host.PauseApplication(true);
			Host.Frame();
			Host.PauseApplication(false);
			Console.WriteLine("(the app went to the background and came back)");
		}
		else if (words[0] == "show")
			Show();
		else if (words[0] == "inspect" && first != "")
			Inspect(first, last);
		else
			Console.WriteLine("unknown command: " + line);
	}
	catch (Exception e)
	{
		Console.WriteLine("exception: " + e);
	}
}
// Values written through PlayerPrefs, such as launch count, diamonds and owned ships, are written
// out only once input ends.
PlayerPrefs.Save();

static bool Number(string text, out float value)
{
	// The invariant culture makes "0.5" parse the same everywhere. Negative values fail, and the
	// command then falls through to "unknown command".
	return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) && value >= 0;
}

static void Click(string name)
{
	// GameObject.Find sees only active objects, so a button on a hidden panel reports "can't
	// click", as does a non-interactable one.
	var target = GameObject.Find(name);
	var button = target == null ? null : target.GetComponent<Button>();
	if (button == null || !button.interactable)
	{
		Console.WriteLine("can't click " + name);
		return;
	}
	button.onClick.Invoke();
	Host.Frame();
}

static string Path(Transform t)
{
	// The path stops below the root, so a Start button under UI/StartPanel prints as
	// "StartPanel/Start". A root object prints only its own name.
	return t.parent == null || t.parent.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;
}

static void Show()
{
	foreach (var b in Host.ActiveComponents<Behaviour>())
	{
		if (b is Text && !string.IsNullOrEmpty(((Text)b).text))
			Console.WriteLine("text {0}: {1}", Path(b.transform), ((Text)b).text);
		else if (b is Button)
			Console.WriteLine("button {0}{1}", Path(b.transform), ((Button)b).interactable ? "" : " (off)");
		else if (b is Image)
			Console.WriteLine("image {0}", Path(b.transform));
	}
	var ship = GameController.Instance.player.transform;
	// The angle is read from Main because the ship's root sits on the axis, where Atan2(0, 0)
	// always gives 0.
	Console.WriteLine("ship {0} at {1:F0} deg, z {2:F1}", ship.gameObject.name, MainScene.Angle(ship.Find("Main").position), ship.position.z);
	foreach (var planet in Host.ActiveComponents<SinglePlanet>())
		Console.WriteLine("planet {0} at {1:F0} deg, z {2:F1}, {3}", planet.transform.Find("Sphere").GetComponent<Renderer>().material.name,
			MainScene.Angle(planet.transform.position), planet.transform.position.z,
			planet.health.isDead ? "dead" : "health " + planet.health.currentHealth);
	foreach (var reward in Host.ActiveComponents<PlanetReward>())
		Console.WriteLine("reward {0} at {1:F0} deg, z {2:F1}", reward.reward > 0 ? reward.reward + " diamonds" : "picked up",
			MainScene.Angle(reward.transform.position), reward.transform.position.z);
}

static void Inspect(string name, string componentName)
{
	var target = GameObject.Find(name);
	// GetComponentsInChildren also returns the target's own components, and the filter keeps only
	// those, matched by short type name such as "PlayerMovement".
	var component = target == null ? null : target.GetComponentsInChildren<Component>().FirstOrDefault(c => c.gameObject == target && c.GetType().Name == componentName);
	if (component == null)
	{
		Console.WriteLine("no {0} on an active object named {1}", componentName, name);
		return;
	}
	// Only public instance fields are listed; properties are not.
	foreach (var field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		Console.WriteLine("  {0} = {1}", field.Name, Format(field.GetValue(component)));
}

static string Format(object value)
{
	// Unity's == treats a destroyed or unassigned object as null, so this check runs before the
	// name is read. Component comes before the general Object case so that a component shows its
	// type. Arrays are formatted item by item, as in "[a, b]".
	if (value is UnityEngine.Object && (UnityEngine.Object)value == null)
		return "None";
	if (value is Component)
		return string.Format("{0} ({1})", ((Component)value).gameObject.name, value.GetType().Name);
	if (value is UnityEngine.Object)
		return ((UnityEngine.Object)value).name;
	if (value is Array)
		return "[" + string.Join(", ", ((Array)value).Cast<object>().Select(Format)) + "]";
	return Convert.ToString(value, CultureInfo.InvariantCulture);
}
