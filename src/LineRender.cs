/*
 * Rebuilds a LineRenderer polyline every frame, in edit mode too, as a grid of countLine
 * horizontal and/or countLine vertical segments. Horizontal segments run between x 4.5 and -4.5 at
 * heights distanceCube apart. Vertical segments run from y 0 to 15 at x steps starting at -4.5.
 * Each segment reverses the direction of the one before, so a single continuous line zigzags
 * through the grid.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LineRender : MonoBehaviour {
	public bool horizontal;
	public bool vertical;
	public int countLine;
	public float distanceCube;
	public float distZ;


	LineRenderer line;
	int counter;
	Vector3[] pos;
	int tiktak;
	// Update is called once per frame
	void Update () {
		line = GetComponent<LineRenderer> ();
		line.SetVertexCount (countLine*(horizontal && vertical ? 4 : 2));
		tiktak = 0;
		counter = 0;
		pos = new Vector3[countLine*(horizontal && vertical ? 4 : 2)];
		if (horizontal){
		for (int i = 0; i < countLine; i++) {
				// tiktak keeps counting into the vertical loop, so the alternation carries on
				// there. For example, countLine 2 and distanceCube 1 give (4.5,0), (-4.5,0),
				// (-4.5,1), (4.5,1).
				if (tiktak%2 == 0){
					pos [counter] = new Vector3 (4.5f, distanceCube * i, distZ);
					counter++;
					pos [counter] = new Vector3 (-4.5f, distanceCube * i, distZ);
					counter++;
				} else {
					pos [counter] = new Vector3 (-4.5f, distanceCube * i, distZ);
					counter++;
					pos [counter] = new Vector3 (4.5f, distanceCube * i, distZ);
					counter++;
				}
				tiktak++;
			}
		}
		if (vertical){
			for (int i = 0; i < countLine; i++) {
				if (tiktak%2 == 0){
					pos [counter] = new Vector3 (-4.5f+ distanceCube *i, 0, distZ);
					counter++;
					pos [counter] = new Vector3 (-4.5f+ distanceCube *i, 15, distZ);
					counter++;
				} else {
					pos [counter] = new Vector3 (-4.5f+ distanceCube *i, 15, distZ);
					counter++;
					pos [counter] = new Vector3 (-4.5f+ distanceCube *i, 0, distZ);
					counter++;
				}
				tiktak++;
			}
		}
		line.SetPositions (pos);

	
	
	}
}
