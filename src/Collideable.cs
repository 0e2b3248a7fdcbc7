/*
 * Holds an object's collision flags, size and score. Kill turns the object into wreckage: it hides
 * the mesh, stops the volcano, kills the missile, deactivates the listed objects, and activates
 * and launches each debri piece. The alive flag makes Kill run only once. A non-zero xI moves the
 * object sideways every frame.
 */
using UnityEngine;

public class Collideable : MonoBehaviour {
	
	public GameObject[] deactivate;
	public Debri[] debri;
	public bool explodeUpwards;
	public bool fleshy;
	public bool fluffy;
	public bool awesome;
	public bool vegetation;
	public bool firey;
	public bool coolant;
	
	public bool isSeagull;
	public bool gasStationExplosion;
	
	public bool alive = true;
	public float xI;
	
	public string bonusText = string.Empty;
	public int score = 100;
	public float size = 0.2f;
	public float xSize = 0.2f;
	public float ySize = 0.3f;
	
	public int explosionSize;
	
	public Orbital orbital;
	
	void Awake () {
		orbital = gameObject.GetComponent<Orbital>();
	}
	
	public void Kill () {
		if (alive) {
			ParticleEmitter emiter = GetComponent<ParticleEmitter>();
			if (emiter != null) {
				// Toggles emission, so an emitting object stops and a silent one starts.
				if (emiter.emit) {
					emiter.emit = false;
				} else {
					emiter.emit = true;
				}
			} 
			
			//meshrenderer
			MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
			if (meshRenderer != null) {
				meshRenderer.enabled = false;
			}
			
			//volcanoe
			Volcanoe volcanoe = GetComponent<Volcanoe>();
			if (volcanoe != null) {
				volcanoe.enabled = false;
			}
			
			Missile missile = GetComponent<Missile>();
			if (missile != null) {
				missile.Kill();
			}
			
			alive = false;
			for (int i = 0; i < deactivate.Length; i++) {
				deactivate[i].active = false;
			}
			for (int i = 0; i < debri.Length; i++) {
				debri[i].gameObject.SetActiveRecursively(true);
				// explodeUpwards chooses which launch call every debri piece receives.
				if (explodeUpwards) {
					debri[i].ExplodeUpwards();
				} else {
					debri[i].Explode();
				}
			}
		}
	}

	void Start () {
	
	}
	
	void Update () {
		if (xI != 0) {
			transform.Translate(xI * Time.deltaTime, 0, 0);
		}
	}
}
