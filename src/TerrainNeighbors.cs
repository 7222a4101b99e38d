/*
 * On Start, counts the child Terrain objects and, when setMapDistance is on, sets each child's
 * base map distance to four times its data width. With four or more children it links them as a
 * square grid of neighbors. SetTerrainNeighbors reuses the terrainNo count and reads the children
 * in hierarchy order, so that order must follow the grid row by row.
 */
using UnityEngine;
using System.Collections.Generic;
 
[ExecuteInEditMode]
public class TerrainNeighbors : MonoBehaviour {
private int terrainNo;
public bool setMapDistance = true;
 
 
	void Start () {
	    // An exception ends the count early and is swallowed, so linking then works from a smaller
	    // terrainNo.
	    try {
		    foreach(Transform child in this.transform) {
				if (child.GetComponent<Terrain>() != null) {
					terrainNo++;
					if (setMapDistance && child.GetComponent<Terrain>().terrainData != null) {
					child.GetComponent<Terrain>().basemapDistance = child.GetComponent<Terrain>().terrainData.size.x * 4;
					}		
			  }
			}
		}
			catch {
			}
		if (terrainNo >= 4) {
			SetTerrainNeighbors ();
		}	
	   // This step runs whether or not setMapDistance is set, and it sits outside the try block,
	   // so errors here are not caught.
	   if(this.transform.gameObject.GetComponent<Terrain>() != null) {
			this.transform.GetComponent<Terrain>().basemapDistance = this.transform.GetComponent<Terrain>().terrainData.size.x * 4;		
	   }
		
	}
	
	void SetTerrainNeighbors () {
		int start = 0;
		List<Terrain> terrain = new List<Terrain>();		
		// The square root is rounded down, so five terrains give a side of 2 and only the first
		// four are linked and flushed.
		int side = (int)Mathf.Sqrt(terrainNo);
		
		foreach(Transform child in this.transform) {
			if (child.GetComponent<Terrain>() != null) {
			 	terrain.Add (child.GetComponent<Terrain>());
			}
		}	
		try {		
		for (int x=0; x < side; x ++) {
			for (int y=0; y < side; y++) {
				// start equals x*side+y. With side 3, x=1 and y=1 give start 4, with left 3, up 1,
				// right 5 and down 7.
				int left = start -1;
				int  up = start - side;
				int right = start +1;
				int down = start + side;
				 
				if (x == 0) {
					if (y == 0) {
						terrain[start].SetNeighbors (null, null, terrain[right], terrain[down]);
					}
					else if (y == side -1) {
						terrain[start].SetNeighbors (terrain[left], null, null, terrain[down]);
					}
					else {
						terrain[start].SetNeighbors (terrain[left], null, terrain[right], terrain[down]);
					}
				}
				else if (x == side -1) {
					if (y == 0) {
						terrain[start].SetNeighbors (null, terrain[up], terrain[right],null );
					}
					else if (y == side-1) {
						terrain[start].SetNeighbors (terrain[left], terrain[up], null, null );
					}
					else {	
						terrain[start].SetNeighbors (terrain[left], terrain[up], terrain[right], null );
					}	
				}
				else  {
					if (y == 0) {
						terrain[start].SetNeighbors (null, terrain[up], terrain[right], terrain[down] );
					}
					else if (y == side -1) {
						terrain[start].SetNeighbors (terrain[left], terrain[up], null, terrain[down]);
					}
					else {
						terrain[start].SetNeighbors (terrain[left], terrain[up], terrain[right], terrain[down]);
					}
				}
				start++;
				
			}
		}
		// Flush applies the new links, and it runs only if every SetNeighbors call above
		// succeeded.
		for (int a=0; a < Mathf.Pow (side, 2); a++ ) {
			terrain[a].Flush();	
		}
		}
		catch {
		}
	}
 
}
