using UnityEngine;
using System.Collections.Generic;

// Makes popups from their template prefabs and shows them one at a time, in order.
// Popups outlive a scene change, so that each one waits for its OK.
public static class Popup3DManager
{
	public static string TemplatePath = "prefab/Popup3D/";

	// where the content box of a popup sits, by scene name
	public static Dictionary<string, Vector3> Popup3DTemplateContentLocalPos = new Dictionary<string, Vector3>();

	private static Popup3D _showing;
	private static List<Popup3D> _waiting = new List<Popup3D>();
	private static bool _isEnabled = true;

	public static Popup3D GetInstance(Popup3DTemplateType type, params string[] contents)
	{
		return GetInstance(type, contents, 0);
	}

	// option 1: asked for by the player (e.g. the company report), so it goes before the popups that are waiting
	public static Popup3D GetInstance(Popup3DTemplateType type, string[] contents, int option)
	{
		GameObject go = (GameObject)Object.Instantiate(Resources.Load(TemplatePath + type));
		Object.DontDestroyOnLoad(go);
		Popup3D p3d = go.GetComponent<Popup3D>();
		if (p3d.template == null) {
			p3d.template = go.GetComponent<Popup3DTemplate>();
		}
		p3d.setContents(contents);
		go.SetActiveRecursively(false);

		removeDestroyed();
		_waiting.Insert(option == 1 ? 0 : _waiting.Count, p3d);
		showNext();
		return p3d;
	}

	public static int GetNumInstance()
	{
		removeDestroyed();
		return _waiting.Count + (_showing != null ? 1 : 0);
	}

	public static bool IsShowingPopup()
	{
		return _showing != null;
	}

	// false holds new popups back (they wait), true shows them
	public static void Enable(bool enable)
	{
		_isEnabled = enable;
		showNext();
	}

	public static void RemoveInstance(Popup3D p3d)
	{
		if (_showing == p3d) {
			_showing = null;
		}
		_waiting.Remove(p3d);
		showNext();
	}

	private static void showNext()
	{
		removeDestroyed();
		if (!_isEnabled || _showing != null || _waiting.Count == 0) return;

		_showing = _waiting[0];
		_waiting.RemoveAt(0);
		_showing.gameObject.SetActiveRecursively(true);

		Vector3 pos;
		if (Popup3DTemplateContentLocalPos.TryGetValue(Application.loadedLevelName, out pos) && _showing.template.content != null) {
			_showing.template.content.localPosition = pos;
		}
	}

	private static void removeDestroyed()
	{
		_waiting.RemoveAll(p3d => p3d == null);
	}
}
