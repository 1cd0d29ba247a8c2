// The engine's part, and no more.
using System;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

public static class Program {
	const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

	/// <summary>
	/// Builds a main camera, the prefab chain blank placeholder, roltoeter, dont_touch, pCylinder1
	/// with a renderer on the last, and the component on layer 8, filling its private fields by
	/// reflection.
	/// </summary>
	public static timedRolToeter Load(string entriesJson) {
		Camera.main = new GameObject("Main Camera").AddComponent<Camera>();
		Transform prefab = new GameObject("blank placeholder").transform, parent = prefab;
		foreach(string name in new[] { "roltoeter", "dont_touch", "pCylinder1" }) {
			new GameObject(name).transform.parent = parent;
			// Descend into the child just made, so each next name nests one level deeper.
			parent = parent.FindChild(name);
		}
		parent.gameObject.AddComponent<MeshRenderer>().material = new Material();
		timedRolToeter rolToeter = new GameObject("timedRolToeter") { layer = 8 }.AddComponent<timedRolToeter>();
		typeof(timedRolToeter).GetField("prefab", Hidden).SetValue(rolToeter, prefab.gameObject);
		// IncludeFields makes the serializer fill fields, which it skips by default.
		typeof(timedRolToeter).GetField("entries", Hidden).SetValue(rolToeter, JsonSerializer.Deserialize<timedRolToeter.Entry[]>(entriesJson, new JsonSerializerOptions { IncludeFields = true }));
		return rolToeter;
	}

	public static void Frame(timedRolToeter rolToeter, float time) {
		Time.time = time;
		// Update is private, so reflection calls it once Time.time holds this frame's time.
		typeof(timedRolToeter).GetMethod("Update", Hidden).Invoke(rolToeter, null);
	}

	public static void Main(string[] args) {
		timedRolToeter rolToeter = Load(Console.In.ReadToEnd());
		string printed = "";
		// Frames run 30 per second up to and including args[0] seconds; 1 gives frames 0 to 30.
		for(int n=0;n/30f<=float.Parse(args[0]);n++) {
			Frame(rolToeter, n/30f);
			string shown = "";
			foreach(Transform prop in Camera.main.transform) {
				MeshRenderer cylinder = prop.gameObject.GetComponentsInChildren<MeshRenderer>()[0];
				Color color = cylinder.material.color;
				shown += $"\t{prop.localPosition} {prop.localRotation.eulerAngles} {prop.FindChild("roltoeter").localRotation.eulerAngles} {prop.localScale.x:0.##} {cylinder.gameObject.layer} {color.r:0.##} {color.g:0.##} {color.b:0.##}\n";
			}
			// Only frames whose prop listing differs from the previous frame's are printed.
			if(shown!=printed) {
				Console.Write($"{n/30f:0.00}s:\n{shown}");
			}
			printed = shown;
		}
	}
}
