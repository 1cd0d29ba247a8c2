/*
 * Drives timedRolToeter through Program: Run loads one JSON entry, plays a frame at each given
 * time and returns the camera's children as the spawned props. Load replaces the static
 * Camera.main and Frame sets the static Time.time, so each Run starts a fresh scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class timedRolToeterTests {
	static Transform[] Run(string entry, params float[] times) {
		timedRolToeter rolToeter = Program.Load($"[{entry}]");
		foreach(float time in times) {
			Program.Frame(rolToeter, time);
		}
		return Camera.main.transform.Cast<Transform>().ToArray();
	}

	static MeshRenderer Cylinder(Transform prop) => prop.gameObject.GetComponentsInChildren<MeshRenderer>()[0];

	[Fact]
	public void SpawnsOnceAfterItsTime() {
		string entry = """{"nrOfInstances":3,"time":1,"scale":2}""";
		// A frame at exactly the entry's time spawns nothing, and the later frames together add
		// only three props.
		Assert.Empty(Run(entry, 1));
		Assert.Equal(new[] { (2f, 8), (2f, 8), (2f, 8) }, Run(entry, 1, 1.1f, 1.2f).Select(prop => (prop.localScale.x, Cylinder(prop).gameObject.layer)));
	}

	[Theory]
	[InlineData(0, 1, "(-2.00, 0.00, 5.00) (0.00, 0.00, -90.00) 0")]
	[InlineData(1, 0, "(-2.00, 1.00, 5.00) (0.00, 0.00, 180.00) 0")]
	[InlineData(2, 2, "(-1.23, -1.87, 5.00) (33.43, 90.00, 0.00) -90")]
	[InlineData(3, 0, "(-1.00, 2.00, 5.00) (153.43, 90.00, 0.00) 90")]
	public void LaysOutEachMode(int mode, int index, string expected) {
		Transform prop = Run($$"""{"nrOfInstances":3,"positionSize":{"x":2,"y":1},"mode":{{mode}}}""", 1)[index];
		Assert.Equal(expected, $"{prop.localPosition} {prop.localRotation.eulerAngles} {prop.FindChild("roltoeter").localRotation.eulerAngles.y}");
	}

	[Fact]
	public void ColoursFollowTheSeed() {
		Color[] colours = Run("{\"nrOfInstances\":3}", 1).Select(prop => Cylinder(prop).material.color).ToArray();
		Assert.Equal(colours, Run("{\"nrOfInstances\":3}", 1).Select(prop => Cylinder(prop).material.color));
		// Colours repeat from run to run, and each one's channels add up to 2.
		Assert.All(colours, colour => Assert.Equal(2, colour.r + colour.g + colour.b, 4));
	}

	[Fact]
	public void DestroysAfterItsStayTime() {
		string entry = """{"nrOfInstances":2,"stayTime":2}""";
		Assert.Equal(2, Run(entry, 0.1f, 2).Length);
		// Props spawned by the frame at 0.1 remain at 2 but are gone at 2.2.
		Assert.Empty(Run(entry, 0.1f, 2.2f));
	}
}
