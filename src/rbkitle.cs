using UnityEngine;

/// <summary>
/// Steers the object toward a chain of checkpoint targets, moving on when it enters each named
/// trigger.
/// </summary>
public class rbkitle : MonoBehaviour {
	public Transform target,target2,target3,target4,target5,target6,target7,target8,target9,target10;
	public Transform target11,target12,target13,target14,target15,target16,target17,target18,target19;
	bool final;
	Transform[] zincir;
	// Use this for initialization
	void Start () {
		final = false;
		zincir = new Transform[] {target,target2,target3,target4,target5,target6,target7,target8,target9,target10,target11,target12,target13,target14,target15,target16,target17,target18,target19};
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt (target);

		float distance = Vector3.Distance(this.transform.position, target.position);


		// Within 5 units of the current target it faces the next target in the chain instead, until
		// the Final trigger is hit.
		if (distance < 5 && final == false)
		{
			
			transform.LookAt (zincir[Mathf.Min(System.Array.IndexOf(zincir, target) + 1, zincir.Length - 1)]);
		}
	}

	/// <summary>
	/// Each checkpoint trigger name selects the next target, so scene object names must match these
	/// strings exactly.
	/// </summary>
	void OnTriggerEnter(Collider col) {
		Debug.Log ("KAC " + col.gameObject.name);
		// bir
		if (col.gameObject.name == "bir") {
			target=target2;	
		}
		if (col.gameObject.name == "iki") {
			target=target3;	
		}
		// uc
		if (col.gameObject.name == "uc") {
			target=target4;	
		}
		// dort
		if (col.gameObject.name == "dort") {
			target=target5;	
		}
		// bes
		if (col.gameObject.name == "bes") {
			target=target6;	
		}
		// alti
		if (col.gameObject.name == "alti") {
			target=target7;	
		}
		// yedi
		if (col.gameObject.name == "yedi") {
			target=target8;	
		}
		// sekiz
		if (col.gameObject.name == "sekiz") {
			target=target9;	
		}
		// dokuz
		if (col.gameObject.name == "dokuz") {
			target=target10;	
		}
		//on
		if (col.gameObject.name == "on") {
			target=target11;	
		}
		//onbir
		if (col.gameObject.name == "onbir") {
			target=target12;	
		}
		//oniki
		if (col.gameObject.name == "oniki") {
			target=target13;	
		}
		//onuc
		if (col.gameObject.name == "onuc") {
			target=target14;	
		}
		//ondort
		if (col.gameObject.name == "ondort") {
			target=target15;	
		}
		//onbes
		if (col.gameObject.name == "onbes") {
			target=target16;	
		}
		//onalti
		if (col.gameObject.name == "onalti") {
			target=target17;	
		}
		//onyedi
		if (col.gameObject.name == "onyedi") {
			target=target18;	
		}
		//onsekiz
		if (col.gameObject.name == "onsekiz") {
			target=target19;	
		}
		// After Final the near-target switch to the next target stops and the object keeps facing its
		// last target.
		if (col.gameObject.name == "Final") {
			final=true;	
		}
	}

}
