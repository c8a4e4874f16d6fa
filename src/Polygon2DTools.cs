/*
 * Each frame, rebuilds a four-faced mesh from four transforms offset by Zoffset in z. tp1 is the
 * apex, and tp2 and tp3 are pushed far out along their directions from it. Show and Hide toggle
 * the whole object.
 */
using UnityEngine;

public class Polygon2DTools : MonoBehaviour {

	public float Zoffset;
	private MeshFilter meshFilter;

	public Transform tp1;
	public Transform tp2;
	public Transform tp3;
	public Transform tp4;


	private GameObject m_SelfGameObject;


	private Vector3 p1;
	private Vector3 p2;
	private Vector3 p3;
	private Vector3 p4;

	private Vector3 dirP2;
	private Vector3 dirP3;

	void Awake()
	{
		m_SelfGameObject = this.gameObject;
		meshFilter = GetComponent<MeshFilter>();
		if (meshFilter == null){
			Debug.LogError("MeshFilter not found!");
			return;
		}
		// Gives UpdateMesh a fresh mesh of its own to overwrite each frame.
		meshFilter.sharedMesh = new Mesh();
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		UpdateMesh ();
	}

	public void Show()
	{
		m_SelfGameObject.SetActive (true);
	}

	public void Hide()
	{
		m_SelfGameObject.SetActive (false);
	}

	public void UpdateMesh () {
		p1 = new Vector3 (tp1.position.x,tp1.position.y, tp1.position.z+ Zoffset);
		p2 = new Vector3 (tp2.position.x, tp2.position.y, tp2.position.z + Zoffset);
		p3 = new Vector3 (tp3.position.x, tp3.position.y, tp3.position.z + Zoffset);
		p4 = new Vector3 (tp4.position.x, tp4.position.y, tp4.position.z + Zoffset);
		dirP2 = p2 - p1;
		dirP3 = p3 - p1;
		// Moves p2 and p3 to 31 times their offset from p1; a point 1 unit from p1 ends up 31
		// units away.
		p2 += 30*dirP2;
		p3 += 30*dirP3;

		Mesh mesh = meshFilter.sharedMesh;


		// Twelve vertices for four triangles (p1-p2-p3, p1-p3-p4, p3-p2-p4, p1-p4-p2), each face
		// with its own copies. RecalculateNormals therefore gives every face flat normals.
		mesh.vertices = new Vector3[] { p1, p2, p3, p1, p3, p4, p3, p2, p4 , p1, p4, p2};
		// Vertices are assigned before triangles so indices 0 to 11 are already in range.
		mesh.triangles = new int[] { 0,1,2, 3,4,5, 6,7,8, 9, 10, 11};
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		mesh.Optimize();
	}

}
