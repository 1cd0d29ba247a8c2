/*
 * Spawns timed groups of prefab copies under a camera and removes them again. Each frame, Update
 * checks every serialized Entry. Once SP.GetCurrentTime() passes an entry's time, the entry is
 * spawned and recorded in spawnedEntries. From then on, the entry's own Update destroys its
 * objects after stayTime has elapsed. Spawn lays the copies out as alternating bars or a ring
 * according to Mode and gives each one a seeded random color.
 */
using UnityEngine;
using Demoscene;
using System.Collections.Generic;

public class timedRolToeter : MonoBehaviour {
	
	[System.Serializable]
	public class Entry {
		public int nrOfInstances;
		public float time;
		public float stayTime=1f;
		public Mode mode;
		public Vector2 positionSize=Vector2.one;
		public float depth=5f;
		public int colorRandomSeed;
		public float scale;
		/// <summary>
		/// Set inside the Spawn loop, so it stays 0 when nrOfInstances is 0.
		/// </summary>
		float spawnTime;
		List<GameObject> spawnedObjs;
		public void Spawn(Transform inParent, GameObject inPrefab, int inLayer) {
			// Seeding with colorRandomSeed makes this entry's colors come out the same on every
			// run.
			Random.seed=colorRandomSeed;
			spawnedObjs = new List<GameObject>();
			for(int i=0;i<nrOfInstances;i++) {
				GameObject go = (GameObject)Instantiate(inPrefab);
				go.layer = inLayer;
				// Child renderers are moved to the layer too, because setting go.layer does not
				// change children.
				foreach(MeshRenderer mr in go.GetComponentsInChildren<MeshRenderer>()) {
					mr.gameObject.layer=inLayer;
				}
				spawnedObjs.Add(go);
				Transform goT = go.transform;
				goT.parent=inParent;
				// Spreads bars evenly from 0 to 1, so the first and last sit at opposite ends, and a
				// ring a step short of 1, a full turn. With 5 bars the ratios are 0, 0.25, 0.5,
				// 0.75, 1; a single instance gets 0, which avoids dividing by zero.
				float ratio = nrOfInstances>1 ? i*1f/(nrOfInstances-(mode<Mode.Circular?1:0)) : 0f;
				switch(mode) {
					case Mode.HorizontalBars: 
						// Odd indices sit on the left edge and even ones on the right, both spread
						// in y from -positionSize.y to +positionSize.y; a ratio of 0.5 gives y 0.
						if(i%2==1) {
							goT.localPosition=new Vector3(-positionSize.x, ratio*positionSize.y*2f-positionSize.y , depth);
							goT.localRotation = Quaternion.Euler(0,0,-90);
						} else {
							goT.localPosition=new Vector3(positionSize.x, ratio*positionSize.y*2f-positionSize.y , depth);
							goT.localRotation = Quaternion.Euler(0,0,90);
						}
					break;
					case Mode.VerticalBars: 
						if(i%2==1) {
							goT.localPosition=new Vector3(ratio*positionSize.x*2f-positionSize.x, -positionSize.y , depth);
							goT.localRotation = Quaternion.Euler(0,0,0);
						} else {
							goT.localPosition=new Vector3(ratio*positionSize.x*2f-positionSize.x, positionSize.y , depth);
							goT.localRotation = Quaternion.Euler(0,0,180);
						}
					break;
					case Mode.Circular:
						// Rotates the positionSize vector by the ratio's angle, so the ring radius
						// is its length; a ratio of 0.25 gives (positionSize.x, positionSize.y).
						// The copy then faces a point depth ahead of the parent and is pitched 90
						// degrees.
						goT.localPosition = new Vector3(Mathf.Sin(ratio*Mathf.PI*2)*positionSize.x-Mathf.Cos(ratio*Mathf.PI*2)*positionSize.y,Mathf.Cos(ratio*Mathf.PI*2)*positionSize.x+Mathf.Sin(ratio*Mathf.PI*2)*positionSize.y, depth);
						goT.LookAt(inParent.position+inParent.forward*depth);
						goT.localRotation = Quaternion.Euler(goT.localRotation.eulerAngles+new Vector3(90,0,0));
						goT.FindChild("roltoeter").localRotation = Quaternion.Euler(0,-90,0);
					break;
					case Mode.FlippedCircular:
						goT.localPosition = new Vector3(Mathf.Sin(ratio*Mathf.PI*2)*positionSize.x-Mathf.Cos(ratio*Mathf.PI*2)*positionSize.y,Mathf.Cos(ratio*Mathf.PI*2)*positionSize.x+Mathf.Sin(ratio*Mathf.PI*2)*positionSize.y, depth);
						goT.LookAt(inParent.position+inParent.forward*depth);
						goT.localRotation = Quaternion.Euler(goT.localRotation.eulerAngles+new Vector3(90,0,0));
						// Same as Circular, except the inner child is yawed the opposite way.
						goT.FindChild("roltoeter").localRotation = Quaternion.Euler(0,90,0);
					break;
				}
				goT.localScale = new Vector3(scale,scale,scale);
				// The three channels always sum to 1 before doubling; for example 0.5, 0.2 and 0.3
				// become 1, 0.4 and 0.6.
				float colR = Random.Range(0f,1f);
				float colG = Random.Range(0f,1f-colR);
				float colB = 1-colR-colG;
				goT.FindChild("roltoeter").FindChild("dont_touch").FindChild("pCylinder1").renderer.material.color=new Color(colR*2f,colG*2,colB*2,1f);
				spawnTime=SP.GetCurrentTime();
			}
		}

		public void Update() {
			if(SP.GetCurrentTime()>spawnTime+stayTime) {
				foreach(GameObject go in spawnedObjs) {
					Destroy(go);
				}
			}
		}
	}

	public enum Mode {
		HorizontalBars,
		VerticalBars,
		Circular,
		FlippedCircular,
	}

	[SerializeField] GameObject prefab;
	[SerializeField] Entry[] entries;
	List<Entry> spawnedEntries = new List<Entry>();
	public Transform cameraToSpawnUnder;
	// Update is called once per frame
	void Update () {
		for(int i=0;i<entries.Length;i++) {
			if(spawnedEntries.Contains(entries[i])) {
				entries[i].Update();
			} else {
				if(SP.GetCurrentTime()>entries[i].time) {
					// Falls back to the main camera when cameraToSpawnUnder is unassigned.
					entries[i].Spawn(cameraToSpawnUnder!=null ? cameraToSpawnUnder : Camera.main.transform, prefab, gameObject.layer);
					spawnedEntries.Add(entries[i]);
				}
			}
		}
	}
}
